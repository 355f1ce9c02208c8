/*
 * Loads all Emit rows from one buffer into a list in file order and a dictionary keyed by Id. It
 * offers lookups and a ResolveRef pass over each row.
 */
namespace GameConfig.emit
{
public class TbEmit
{
    private readonly System.Collections.Generic.Dictionary<int, GameConfig.Emit> _dataMap;
    private readonly System.Collections.Generic.List<GameConfig.Emit> _dataList;
    
    public TbEmit(Luban.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, GameConfig.Emit>();
        _dataList = new System.Collections.Generic.List<GameConfig.Emit>();
        
        // The size read first is the row count, and zero or a negative value yields an empty
        // table.
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            GameConfig.Emit _v;
            _v = GameConfig.Emit.DeserializeEmit(_buf);
            _dataList.Add(_v);
            // Dictionary.Add throws on a repeated Id, so a second row with the same Id aborts
            // loading.
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, GameConfig.Emit> DataMap => _dataMap;
    public System.Collections.Generic.List<GameConfig.Emit> DataList => _dataList;

    /// <summary>
    /// Returns null for a missing key, while Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public GameConfig.Emit GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public GameConfig.Emit Get(int key) => _dataMap[key];
    public GameConfig.Emit this[int key] => _dataMap[key];

    public void ResolveRef(GameConfig.Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
    
    
}
}
