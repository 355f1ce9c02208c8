namespace GameConfig.orbit
{
public class TbOrbit
{
    private readonly System.Collections.Generic.Dictionary<string, OrbitCnf> _dataMap;
    private readonly System.Collections.Generic.List<OrbitCnf> _dataList;
    
    public TbOrbit(Luban.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<string, OrbitCnf>();
        _dataList = new System.Collections.Generic.List<OrbitCnf>();
        
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            GameConfig.orbit.OrbitCnf _v;
            _v = GameConfig.orbit.OrbitCnf.DeserializeOrbitCnf(_buf);
            _dataList.Add(_v);
            _dataMap.Add(_v.Key, _v);
        }
    }

    public System.Collections.Generic.Dictionary<string, OrbitCnf> DataMap => _dataMap;
    public System.Collections.Generic.List<OrbitCnf> DataList => _dataList;

    public OrbitCnf GetOrDefault(string key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public OrbitCnf Get(string key) => _dataMap[key];
    public OrbitCnf this[string key] => _dataMap[key];

    public void ResolveRef(GameConfig.Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
    
    
}
}
