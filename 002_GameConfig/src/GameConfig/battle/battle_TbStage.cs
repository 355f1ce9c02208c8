/*
 * Loads all BtStage rows from one buffer into a list in file order and a dictionary keyed by Id.
 * Lookups and a forwarding ResolveRef pass sit on top of these.
 */
namespace GameConfig.battle
{
public class TbStage
{
    private readonly System.Collections.Generic.Dictionary<int, GameConfig.BtStage> _dataMap;
    private readonly System.Collections.Generic.List<GameConfig.BtStage> _dataList;
    
    public TbStage(Luban.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, GameConfig.BtStage>();
        _dataList = new System.Collections.Generic.List<GameConfig.BtStage>();
        
        // The size read first is the number of rows, and a value of zero or less means no rows are
        // read at all.
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            GameConfig.BtStage _v;
            _v = GameConfig.BtStage.DeserializeBtStage(_buf);
            _dataList.Add(_v);
            // A duplicate Id throws from Dictionary.Add, so the table is never built with a
            // silently replaced row.
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, GameConfig.BtStage> DataMap => _dataMap;
    public System.Collections.Generic.List<GameConfig.BtStage> DataList => _dataList;

    /// <summary>
    /// null for an absent key, whereas Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public GameConfig.BtStage GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public GameConfig.BtStage Get(int key) => _dataMap[key];
    public GameConfig.BtStage this[int key] => _dataMap[key];

    public void ResolveRef(GameConfig.Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
    
    
}
}
