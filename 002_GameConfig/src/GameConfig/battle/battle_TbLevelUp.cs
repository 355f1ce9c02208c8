namespace GameConfig.battle
{
public class TbLevelUp
{
    private readonly System.Collections.Generic.Dictionary<int, BtLevelUp> _dataMap;
    private readonly System.Collections.Generic.List<BtLevelUp> _dataList;
    
    public TbLevelUp(Luban.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, BtLevelUp>();
        _dataList = new System.Collections.Generic.List<BtLevelUp>();
        
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            GameConfig.battle.BtLevelUp _v;
            _v = GameConfig.battle.BtLevelUp.DeserializeBtLevelUp(_buf);
            _dataList.Add(_v);
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, BtLevelUp> DataMap => _dataMap;
    public System.Collections.Generic.List<BtLevelUp> DataList => _dataList;

    public BtLevelUp GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public BtLevelUp Get(int key) => _dataMap[key];
    public BtLevelUp this[int key] => _dataMap[key];

    public void ResolveRef(GameConfig.Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
    
    
}
}
