namespace GameConfig.sys
{
public class TbAttr
{
    private readonly System.Collections.Generic.Dictionary<int, Attr> _dataMap;
    private readonly System.Collections.Generic.List<Attr> _dataList;
    
    public TbAttr(Luban.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, Attr>();
        _dataList = new System.Collections.Generic.List<Attr>();
        
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            GameConfig.sys.Attr _v;
            _v = GameConfig.sys.Attr.DeserializeAttr(_buf);
            _dataList.Add(_v);
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, Attr> DataMap => _dataMap;
    public System.Collections.Generic.List<Attr> DataList => _dataList;

    public Attr GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public Attr Get(int key) => _dataMap[key];
    public Attr this[int key] => _dataMap[key];

    public void ResolveRef(GameConfig.Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
    
    
}
}
