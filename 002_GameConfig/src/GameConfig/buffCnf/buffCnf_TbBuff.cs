/*
 * Loads all BuffCnf rows from one buffer, using BuffCnf.DeserializeBuffCnf, into a list in file
 * order and a dictionary keyed by Id. It provides lookups over both and a ResolveRef pass over
 * each row.
 */
namespace GameConfig.buffCnf
{
public class TbBuff
{
    private readonly System.Collections.Generic.Dictionary<int, GameConfig.BuffCnf> _dataMap;
    private readonly System.Collections.Generic.List<GameConfig.BuffCnf> _dataList;
    
    public TbBuff(Luban.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, GameConfig.BuffCnf>();
        _dataList = new System.Collections.Generic.List<GameConfig.BuffCnf>();
        
        // The row count is read once up front, and a count of zero or less leaves the table empty.
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            GameConfig.BuffCnf _v;
            _v = GameConfig.BuffCnf.DeserializeBuffCnf(_buf);
            _dataList.Add(_v);
            // Dictionary.Add throws when an Id repeats, which aborts the load rather than keeping
            // only one of the rows.
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, GameConfig.BuffCnf> DataMap => _dataMap;
    public System.Collections.Generic.List<GameConfig.BuffCnf> DataList => _dataList;

    /// <summary>
    /// Missing keys give null here, while Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public GameConfig.BuffCnf GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public GameConfig.BuffCnf Get(int key) => _dataMap[key];
    public GameConfig.BuffCnf this[int key] => _dataMap[key];

    public void ResolveRef(GameConfig.Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
    
    
}
}
