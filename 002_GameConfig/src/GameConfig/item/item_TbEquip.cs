namespace GameConfig.item
{
public class TbEquip
{
    private readonly System.Collections.Generic.Dictionary<int, Equip> _dataMap;
    private readonly System.Collections.Generic.List<Equip> _dataList;
    
    public TbEquip(Luban.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, Equip>();
        _dataList = new System.Collections.Generic.List<Equip>();
        
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            GameConfig.item.Equip _v;
            _v = GameConfig.item.Equip.DeserializeEquip(_buf);
            _dataList.Add(_v);
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, Equip> DataMap => _dataMap;
    public System.Collections.Generic.List<Equip> DataList => _dataList;

    public Equip GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public Equip Get(int key) => _dataMap[key];
    public Equip this[int key] => _dataMap[key];

    public void ResolveRef(GameConfig.Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
    
    
}
}
