namespace GameConfig.param
{
public class TbParamCfg
{
    private readonly System.Collections.Generic.Dictionary<string, ParamCfg> _dataMap;
    private readonly System.Collections.Generic.List<ParamCfg> _dataList;
    
    public TbParamCfg(Luban.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<string, ParamCfg>();
        _dataList = new System.Collections.Generic.List<ParamCfg>();
        
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            GameConfig.param.ParamCfg _v;
            _v = GameConfig.param.ParamCfg.DeserializeParamCfg(_buf);
            _dataList.Add(_v);
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<string, ParamCfg> DataMap => _dataMap;
    public System.Collections.Generic.List<ParamCfg> DataList => _dataList;

    public ParamCfg GetOrDefault(string key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public ParamCfg Get(string key) => _dataMap[key];
    public ParamCfg this[string key] => _dataMap[key];

    public void ResolveRef(GameConfig.Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
    
    
}
}
