/*
 * Loads all Item rows, via Item.DeserializeItem, from one buffer into a list in file order and a
 * dictionary keyed by Id, and provides lookups over them.
 */
namespace GameConfig.item
{
public class TbItem
{
    private readonly System.Collections.Generic.Dictionary<int, Item> _dataMap;
    private readonly System.Collections.Generic.List<Item> _dataList;
    
    public TbItem(Luban.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, Item>();
        _dataList = new System.Collections.Generic.List<Item>();
        
        // The row count is read first, and a count of zero or less leaves the table empty.
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            GameConfig.Item _v;
            _v = GameConfig.Item.DeserializeItem(_buf);
            _dataList.Add(_v);
            // A repeated Id throws from Dictionary.Add and stops the load.
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, Item> DataMap => _dataMap;
    public System.Collections.Generic.List<Item> DataList => _dataList;

    /// <summary>
    /// null when the key is absent, while Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public Item GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public Item Get(int key) => _dataMap[key];
    public Item this[int key] => _dataMap[key];

    public void ResolveRef(GameConfig.Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
    
    
}
}
