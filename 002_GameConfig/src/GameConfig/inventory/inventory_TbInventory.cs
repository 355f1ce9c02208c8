namespace GameConfig.inventory
{
public class TbInventory
{
    private readonly System.Collections.Generic.Dictionary<int, Inventory> _dataMap;
    private readonly System.Collections.Generic.List<Inventory> _dataList;
    
    public TbInventory(Luban.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, Inventory>();
        _dataList = new System.Collections.Generic.List<Inventory>();
        
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            GameConfig.inventory.Inventory _v;
            _v = GameConfig.inventory.Inventory.DeserializeInventory(_buf);
            _dataList.Add(_v);
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, Inventory> DataMap => _dataMap;
    public System.Collections.Generic.List<Inventory> DataList => _dataList;

    public Inventory GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public Inventory Get(int key) => _dataMap[key];
    public Inventory this[int key] => _dataMap[key];

    public void ResolveRef(GameConfig.Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
    
    
}
}
