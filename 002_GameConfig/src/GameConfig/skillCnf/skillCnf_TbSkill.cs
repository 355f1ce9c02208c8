namespace GameConfig.skillCnf
{
public class TbSkill
{
    private readonly System.Collections.Generic.Dictionary<int, SkillCnf> _dataMap;
    private readonly System.Collections.Generic.List<SkillCnf> _dataList;
    
    public TbSkill(Luban.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, SkillCnf>();
        _dataList = new System.Collections.Generic.List<SkillCnf>();
        
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            GameConfig.skillCnf.SkillCnf _v;
            _v = GameConfig.skillCnf.SkillCnf.DeserializeSkillCnf(_buf);
            _dataList.Add(_v);
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, SkillCnf> DataMap => _dataMap;
    public System.Collections.Generic.List<SkillCnf> DataList => _dataList;

    public SkillCnf GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public SkillCnf Get(int key) => _dataMap[key];
    public SkillCnf this[int key] => _dataMap[key];

    public void ResolveRef(GameConfig.Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
    
    
}
}
