/*
 * Loads all ParamCfg rows from one buffer into a list in file order and a dictionary keyed by the
 * string Id. It offers lookups by that name and a ResolveRef pass over each row.
 */
namespace GameConfig.param
{
public class TbParamCfg
{
    private readonly System.Collections.Generic.Dictionary<string, GameConfig.ParamCfg> _dataMap;
    private readonly System.Collections.Generic.List<GameConfig.ParamCfg> _dataList;
    
    public TbParamCfg(Luban.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<string, GameConfig.ParamCfg>();
        _dataList = new System.Collections.Generic.List<GameConfig.ParamCfg>();
        
        // The row count is read first, and zero or a negative value leaves the table empty.
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            GameConfig.ParamCfg _v;
            _v = GameConfig.ParamCfg.DeserializeParamCfg(_buf);
            _dataList.Add(_v);
            // Keys are compared case-sensitively. A repeated Id throws ArgumentException and a
            // null Id throws ArgumentNullException, which stops the load.
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<string, GameConfig.ParamCfg> DataMap => _dataMap;
    public System.Collections.Generic.List<GameConfig.ParamCfg> DataList => _dataList;

    /// <summary>
    /// Returns null for a missing name, while Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public GameConfig.ParamCfg GetOrDefault(string key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public GameConfig.ParamCfg Get(string key) => _dataMap[key];
    public GameConfig.ParamCfg this[string key] => _dataMap[key];

    public void ResolveRef(GameConfig.Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
    
    
}
}
