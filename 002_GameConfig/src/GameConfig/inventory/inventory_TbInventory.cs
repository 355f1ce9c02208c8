/*
 * Loads all Inventory rows from one buffer into a list in file order and a dictionary keyed by Id.
 * Null-returning and throwing lookups are provided, and ResolveRef is passed on to each row.
 */
namespace GameConfig.inventory
{
public class TbInventory
{
    private readonly System.Collections.Generic.Dictionary<int, GameConfig.Inventory> _dataMap;
    private readonly System.Collections.Generic.List<GameConfig.Inventory> _dataList;
    
    public TbInventory(Luban.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, GameConfig.Inventory>();
        _dataList = new System.Collections.Generic.List<GameConfig.Inventory>();
        
        // The row count comes first. A count of zero or less leaves both collections empty, and
        // otherwise each row is read directly after the last.
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            GameConfig.Inventory _v;
            _v = GameConfig.Inventory.DeserializeInventory(_buf);
            _dataList.Add(_v);
            // A duplicate Id makes Dictionary.Add throw ArgumentException, so the load stops
            // instead of keeping one of the rows.
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, GameConfig.Inventory> DataMap => _dataMap;
    public System.Collections.Generic.List<GameConfig.Inventory> DataList => _dataList;

    /// <summary>
    /// null for an unknown key, whereas Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public GameConfig.Inventory GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public GameConfig.Inventory Get(int key) => _dataMap[key];
    public GameConfig.Inventory this[int key] => _dataMap[key];

    public void ResolveRef(GameConfig.Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
    
    
}
}
