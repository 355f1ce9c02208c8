/*
 * Loads all BtDataRecord rows from one buffer into a list in file order and a dictionary keyed by
 * Id. It provides lookups and passes ResolveRef on to each row.
 */
namespace GameConfig.sys
{
public class TbDataRecord
{
    private readonly System.Collections.Generic.Dictionary<int, GameConfig.BtDataRecord> _dataMap;
    private readonly System.Collections.Generic.List<GameConfig.BtDataRecord> _dataList;
    
    public TbDataRecord(Luban.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, GameConfig.BtDataRecord>();
        _dataList = new System.Collections.Generic.List<GameConfig.BtDataRecord>();
        
        // The row count is read first, and a count of zero or less leaves the table empty. Each
        // record's byte payload must be fully consumed before the next record begins.
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            GameConfig.BtDataRecord _v;
            _v = GameConfig.BtDataRecord.DeserializeBtDataRecord(_buf);
            _dataList.Add(_v);
            // A repeated Id throws from Dictionary.Add and stops the load.
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, GameConfig.BtDataRecord> DataMap => _dataMap;
    public System.Collections.Generic.List<GameConfig.BtDataRecord> DataList => _dataList;

    /// <summary>
    /// null for an absent key, while Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public GameConfig.BtDataRecord GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public GameConfig.BtDataRecord Get(int key) => _dataMap[key];
    public GameConfig.BtDataRecord this[int key] => _dataMap[key];

    public void ResolveRef(GameConfig.Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
    
    
}
}
