/*
 * Loads all SkillCnf rows from one buffer into a list in file order and a dictionary keyed by Id.
 * It provides lookups and a ResolveRef pass over each row.
 */
namespace GameConfig.skillCnf
{
public class TbSkill
{
    private readonly System.Collections.Generic.Dictionary<int, GameConfig.SkillCnf> _dataMap;
    private readonly System.Collections.Generic.List<GameConfig.SkillCnf> _dataList;
    
    public TbSkill(Luban.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, GameConfig.SkillCnf>();
        _dataList = new System.Collections.Generic.List<GameConfig.SkillCnf>();
        
        // The row count is read first, and a count of zero or less leaves the table empty.
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            GameConfig.SkillCnf _v;
            _v = GameConfig.SkillCnf.DeserializeSkillCnf(_buf);
            _dataList.Add(_v);
            // Dictionary.Add throws on a repeated Id, so two skill rows with the same Id abort the
            // whole load.
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, GameConfig.SkillCnf> DataMap => _dataMap;
    public System.Collections.Generic.List<GameConfig.SkillCnf> DataList => _dataList;

    /// <summary>
    /// null for a missing key, whereas Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public GameConfig.SkillCnf GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public GameConfig.SkillCnf Get(int key) => _dataMap[key];
    public GameConfig.SkillCnf this[int key] => _dataMap[key];

    public void ResolveRef(GameConfig.Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
    
    
}
}
