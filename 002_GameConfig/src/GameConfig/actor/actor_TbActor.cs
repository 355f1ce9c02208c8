/*
 * Loads every Actor row from one buffer into a list that keeps file order and a dictionary keyed
 * by Id, and offers lookups over both.
 */
namespace GameConfig.actor
{
public class TbActor
{
    private readonly System.Collections.Generic.Dictionary<int, GameConfig.Actor> _dataMap;
    private readonly System.Collections.Generic.List<GameConfig.Actor> _dataList;
    
    public TbActor(Luban.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, GameConfig.Actor>();
        _dataList = new System.Collections.Generic.List<GameConfig.Actor>();
        
        // The leading size is the row count, so zero or a negative value leaves both collections
        // empty.
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            GameConfig.Actor _v;
            _v = GameConfig.Actor.DeserializeActor(_buf);
            _dataList.Add(_v);
            // Dictionary.Add throws on a repeated Id, so two rows with Id 5 abort the load instead
            // of one overwriting the other.
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, GameConfig.Actor> DataMap => _dataMap;
    public System.Collections.Generic.List<GameConfig.Actor> DataList => _dataList;

    /// <summary>
    /// Returns null for a missing key, whereas Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public GameConfig.Actor GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public GameConfig.Actor Get(int key) => _dataMap[key];
    public GameConfig.Actor this[int key] => _dataMap[key];

    public void ResolveRef(GameConfig.Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
    
    
}
}
