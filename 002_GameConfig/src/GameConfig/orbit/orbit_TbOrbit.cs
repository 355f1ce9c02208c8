/*
 * Loads all OrbitCnf rows from one buffer into a list in file order and a dictionary keyed by each
 * row's string Key rather than an Id. Lookups and a ResolveRef pass are built on top.
 */
namespace GameConfig.orbit
{
public class TbOrbit
{
    private readonly System.Collections.Generic.Dictionary<string, GameConfig.OrbitCnf> _dataMap;
    private readonly System.Collections.Generic.List<GameConfig.OrbitCnf> _dataList;
    
    public TbOrbit(Luban.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<string, GameConfig.OrbitCnf>();
        _dataList = new System.Collections.Generic.List<GameConfig.OrbitCnf>();
        
        // The row count comes first, and a count of zero or less yields an empty table.
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            GameConfig.OrbitCnf _v;
            _v = GameConfig.OrbitCnf.DeserializeOrbitCnf(_buf);
            _dataList.Add(_v);
            // Key is case-sensitive here. A repeated Key throws ArgumentException, and a null Key
            // throws ArgumentNullException, aborting the load.
            _dataMap.Add(_v.Key, _v);
        }
    }

    public System.Collections.Generic.Dictionary<string, GameConfig.OrbitCnf> DataMap => _dataMap;
    public System.Collections.Generic.List<GameConfig.OrbitCnf> DataList => _dataList;

    /// <summary>
    /// null for a missing key, while Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public GameConfig.OrbitCnf GetOrDefault(string key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public GameConfig.OrbitCnf Get(string key) => _dataMap[key];
    public GameConfig.OrbitCnf this[string key] => _dataMap[key];

    public void ResolveRef(GameConfig.Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
    
    
}
}
