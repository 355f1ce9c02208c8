/*
 * Loads all Equip rows from one buffer into a list in file order and a dictionary keyed by Id.
 * Lookups are built on these, plus a ResolveRef pass over each row.
 */
namespace GameConfig.item
{
public class TbEquip
{
    private readonly System.Collections.Generic.Dictionary<int, GameConfig.Equip> _dataMap;
    private readonly System.Collections.Generic.List<GameConfig.Equip> _dataList;
    
    public TbEquip(Luban.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, GameConfig.Equip>();
        _dataList = new System.Collections.Generic.List<GameConfig.Equip>();
        
        // ReadSize supplies the row count, and zero or a negative count produces an empty table.
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            GameConfig.Equip _v;
            _v = GameConfig.Equip.DeserializeEquip(_buf);
            _dataList.Add(_v);
            // Dictionary.Add throws on a repeated Id, so two rows with Id 10 abort the whole load.
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, GameConfig.Equip> DataMap => _dataMap;
    public System.Collections.Generic.List<GameConfig.Equip> DataList => _dataList;

    /// <summary>
    /// Gives null for a missing key, while Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public GameConfig.Equip GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public GameConfig.Equip Get(int key) => _dataMap[key];
    public GameConfig.Equip this[int key] => _dataMap[key];

    public void ResolveRef(GameConfig.Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
    
    
}
}
