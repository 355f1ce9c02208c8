/*
 * Loads all Perk rows from one buffer into a list in file order and a dictionary keyed by Id. It
 * provides lookups and a ResolveRef pass over each row.
 */
namespace GameConfig.perk
{
public class TbPerk
{
    private readonly System.Collections.Generic.Dictionary<int, GameConfig.Perk> _dataMap;
    private readonly System.Collections.Generic.List<GameConfig.Perk> _dataList;
    
    public TbPerk(Luban.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, GameConfig.Perk>();
        _dataList = new System.Collections.Generic.List<GameConfig.Perk>();
        
        // The row count comes first, and a count of zero or less leaves the table empty.
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            GameConfig.Perk _v;
            _v = GameConfig.Perk.DeserializePerk(_buf);
            _dataList.Add(_v);
            // Dictionary.Add throws on a repeated Id, so a duplicate perk row aborts the load.
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, GameConfig.Perk> DataMap => _dataMap;
    public System.Collections.Generic.List<GameConfig.Perk> DataList => _dataList;

    /// <summary>
    /// null for a missing Id, while Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public GameConfig.Perk GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public GameConfig.Perk Get(int key) => _dataMap[key];
    public GameConfig.Perk this[int key] => _dataMap[key];

    public void ResolveRef(GameConfig.Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
    
    
}
}
