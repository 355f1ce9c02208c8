/*
 * Loads all BtChapter rows from one buffer into a list in file order and a dictionary keyed by Id.
 * It provides null-returning and throwing lookups, and passes ResolveRef on to every row.
 */
namespace GameConfig.battle
{
public class TbChapter
{
    private readonly System.Collections.Generic.Dictionary<int, GameConfig.BtChapter> _dataMap;
    private readonly System.Collections.Generic.List<GameConfig.BtChapter> _dataList;
    
    public TbChapter(Luban.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, GameConfig.BtChapter>();
        _dataList = new System.Collections.Generic.List<GameConfig.BtChapter>();
        
        // ReadSize gives the row count, and a count of zero or less yields an empty table. Each
        // row must consume exactly its own bytes so that the next one starts in the right place.
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            GameConfig.BtChapter _v;
            _v = GameConfig.BtChapter.DeserializeBtChapter(_buf);
            _dataList.Add(_v);
            // A repeated Id makes Dictionary.Add throw ArgumentException, which stops the whole
            // load.
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, GameConfig.BtChapter> DataMap => _dataMap;
    public System.Collections.Generic.List<GameConfig.BtChapter> DataList => _dataList;

    /// <summary>
    /// A missing key gives null here, while Get and this[key] throw KeyNotFoundException.
    /// </summary>
    public GameConfig.BtChapter GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public GameConfig.BtChapter Get(int key) => _dataMap[key];
    public GameConfig.BtChapter this[int key] => _dataMap[key];

    public void ResolveRef(GameConfig.Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
    
    
}
}
