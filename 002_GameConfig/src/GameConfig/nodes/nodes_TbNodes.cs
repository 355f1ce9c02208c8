namespace GameConfig.nodes
{
public class TbNodes
{
    private readonly System.Collections.Generic.Dictionary<string, Nodes> _dataMap;
    private readonly System.Collections.Generic.List<Nodes> _dataList;
    
    public TbNodes(Luban.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<string, Nodes>();
        _dataList = new System.Collections.Generic.List<Nodes>();
        
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            GameConfig.nodes.Nodes _v;
            _v = GameConfig.nodes.Nodes.DeserializeNodes(_buf);
            _dataList.Add(_v);
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<string, Nodes> DataMap => _dataMap;
    public System.Collections.Generic.List<Nodes> DataList => _dataList;

    public Nodes GetOrDefault(string key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public Nodes Get(string key) => _dataMap[key];
    public Nodes this[string key] => _dataMap[key];

    public void ResolveRef(GameConfig.Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
    
    
}
}
