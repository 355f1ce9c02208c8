/*
 * Loads all Nodes rows from one buffer into a list in file order and a dictionary keyed by the
 * string Id. It provides lookups and a ResolveRef pass over each row.
 */
namespace GameConfig.nodes
{
public class TbNodes
{
    private readonly System.Collections.Generic.Dictionary<string, GameConfig.Nodes> _dataMap;
    private readonly System.Collections.Generic.List<GameConfig.Nodes> _dataList;
    
    public TbNodes(Luban.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<string, GameConfig.Nodes>();
        _dataList = new System.Collections.Generic.List<GameConfig.Nodes>();
        
        // The row count is read first, and zero or a negative value leaves the table empty.
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            GameConfig.Nodes _v;
            _v = GameConfig.Nodes.DeserializeNodes(_buf);
            _dataList.Add(_v);
            // The default string comparer is case-sensitive, so "A" and "a" are separate keys. An
            // exact repeat throws ArgumentException, and a null Id throws ArgumentNullException.
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<string, GameConfig.Nodes> DataMap => _dataMap;
    public System.Collections.Generic.List<GameConfig.Nodes> DataList => _dataList;

    /// <summary>
    /// Returns null for a missing key, while Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public GameConfig.Nodes GetOrDefault(string key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public GameConfig.Nodes Get(string key) => _dataMap[key];
    public GameConfig.Nodes this[string key] => _dataMap[key];

    public void ResolveRef(GameConfig.Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
    
    
}
}
