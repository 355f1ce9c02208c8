/*
 * Loads all UicfgMain rows from one buffer into a list in file order and a dictionary keyed by Id,
 * with lookups and a ResolveRef pass.
 */
namespace GameConfig.uicfg
{
public class TbUicfgMain
{
    private readonly System.Collections.Generic.Dictionary<int, UicfgMain> _dataMap;
    private readonly System.Collections.Generic.List<UicfgMain> _dataList;
    
    public TbUicfgMain(Luban.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, UicfgMain>();
        _dataList = new System.Collections.Generic.List<UicfgMain>();
        
        // The row count comes first, and zero or a negative value leaves the table empty.
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            GameConfig.UicfgMain _v;
            _v = GameConfig.UicfgMain.DeserializeUicfgMain(_buf);
            _dataList.Add(_v);
            // Dictionary.Add throws on a repeated Id, which aborts the load.
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, UicfgMain> DataMap => _dataMap;
    public System.Collections.Generic.List<UicfgMain> DataList => _dataList;

    /// <summary>
    /// Returns null for a missing key, while Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public UicfgMain GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public UicfgMain Get(int key) => _dataMap[key];
    public UicfgMain this[int key] => _dataMap[key];

    public void ResolveRef(GameConfig.Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
    
    
}
}
