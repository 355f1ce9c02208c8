namespace GameConfig.battle
{
public class TbStage
{
    private readonly System.Collections.Generic.Dictionary<int, BtStage> _dataMap;
    private readonly System.Collections.Generic.List<BtStage> _dataList;
    
    public TbStage(Luban.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, BtStage>();
        _dataList = new System.Collections.Generic.List<BtStage>();
        
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            GameConfig.battle.BtStage _v;
            _v = GameConfig.battle.BtStage.DeserializeBtStage(_buf);
            _dataList.Add(_v);
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, BtStage> DataMap => _dataMap;
    public System.Collections.Generic.List<BtStage> DataList => _dataList;

    public BtStage GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public BtStage Get(int key) => _dataMap[key];
    public BtStage this[int key] => _dataMap[key];

    public void ResolveRef(GameConfig.Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
    
    
}
}
