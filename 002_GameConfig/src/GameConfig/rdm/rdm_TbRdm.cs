/*
 * Loads all Rdm rows from one buffer into a list in file order and a dictionary keyed by Id, with
 * lookups on top.
 */
namespace GameConfig.rdm
{
public class TbRdm
{
    private readonly System.Collections.Generic.Dictionary<int, GameConfig.Rdm> _dataMap;
    private readonly System.Collections.Generic.List<GameConfig.Rdm> _dataList;
    
    public TbRdm(Luban.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, GameConfig.Rdm>();
        _dataList = new System.Collections.Generic.List<GameConfig.Rdm>();
        
        // The row count is read first, and zero or a negative value means no rows are read.
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            GameConfig.Rdm _v;
            _v = GameConfig.Rdm.DeserializeRdm(_buf);
            _dataList.Add(_v);
            // A repeated Id throws from Dictionary.Add and aborts the load.
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, GameConfig.Rdm> DataMap => _dataMap;
    public System.Collections.Generic.List<GameConfig.Rdm> DataList => _dataList;

    /// <summary>
    /// Returns null for a missing key, while Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public GameConfig.Rdm GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public GameConfig.Rdm Get(int key) => _dataMap[key];
    public GameConfig.Rdm this[int key] => _dataMap[key];

    public void ResolveRef(GameConfig.Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
    
    
}
}
