/*
 * Loads all Attr rows from one buffer into a list in file order and a dictionary keyed by Id, with
 * lookups and a ResolveRef pass on top.
 */
namespace GameConfig.sys
{
public class TbAttr
{
    private readonly System.Collections.Generic.Dictionary<int, GameConfig.Attr> _dataMap;
    private readonly System.Collections.Generic.List<GameConfig.Attr> _dataList;
    
    public TbAttr(Luban.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, GameConfig.Attr>();
        _dataList = new System.Collections.Generic.List<GameConfig.Attr>();
        
        // The row count comes first, and zero or a negative value leaves the table empty.
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            GameConfig.Attr _v;
            _v = GameConfig.Attr.DeserializeAttr(_buf);
            _dataList.Add(_v);
            // A repeated Id makes Dictionary.Add throw, which aborts the load.
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, GameConfig.Attr> DataMap => _dataMap;
    public System.Collections.Generic.List<GameConfig.Attr> DataList => _dataList;

    /// <summary>
    /// Returns null for a missing key, while Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public GameConfig.Attr GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public GameConfig.Attr Get(int key) => _dataMap[key];
    public GameConfig.Attr this[int key] => _dataMap[key];

    public void ResolveRef(GameConfig.Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
    
    
}
}
