namespace GameConfig.buffCnf
{
public class TbBuff
{
    private readonly System.Collections.Generic.Dictionary<int, BuffCnf> _dataMap;
    private readonly System.Collections.Generic.List<BuffCnf> _dataList;
    
    public TbBuff(Luban.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, BuffCnf>();
        _dataList = new System.Collections.Generic.List<BuffCnf>();
        
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            GameConfig.buffCnf.BuffCnf _v;
            _v = GameConfig.buffCnf.BuffCnf.DeserializeBuffCnf(_buf);
            _dataList.Add(_v);
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, BuffCnf> DataMap => _dataMap;
    public System.Collections.Generic.List<BuffCnf> DataList => _dataList;

    public BuffCnf GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public BuffCnf Get(int key) => _dataMap[key];
    public BuffCnf this[int key] => _dataMap[key];

    public void ResolveRef(GameConfig.Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
    
    
}
}
