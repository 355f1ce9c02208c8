/*
 * Loads all BtLevelUp rows from one buffer into a list that keeps file order and a dictionary
 * keyed by Id. It also offers lookups and a pass that calls ResolveRef on each row.
 */
namespace GameConfig.battle
{
public class TbLevelUp
{
    private readonly System.Collections.Generic.Dictionary<int, GameConfig.BtLevelUp> _dataMap;
    private readonly System.Collections.Generic.List<GameConfig.BtLevelUp> _dataList;
    
    public TbLevelUp(Luban.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, GameConfig.BtLevelUp>();
        _dataList = new System.Collections.Generic.List<GameConfig.BtLevelUp>();
        
        // The row count comes first. Zero leaves the table empty, and each row reads its fields
        // directly after the previous row's.
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            GameConfig.BtLevelUp _v;
            _v = GameConfig.BtLevelUp.DeserializeBtLevelUp(_buf);
            _dataList.Add(_v);
            // Dictionary.Add rejects a duplicate Id with ArgumentException, so two rows with Id 2
            // abort loading.
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, GameConfig.BtLevelUp> DataMap => _dataMap;
    public System.Collections.Generic.List<GameConfig.BtLevelUp> DataList => _dataList;

    /// <summary>
    /// Returns null when the key is absent, while Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public GameConfig.BtLevelUp GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public GameConfig.BtLevelUp Get(int key) => _dataMap[key];
    public GameConfig.BtLevelUp this[int key] => _dataMap[key];

    public void ResolveRef(GameConfig.Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
    
    
}
}
