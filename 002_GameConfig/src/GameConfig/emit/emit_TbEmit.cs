namespace GameConfig.emit
{
public class TbEmit
{
    private readonly System.Collections.Generic.Dictionary<int, Emit> _dataMap;
    private readonly System.Collections.Generic.List<Emit> _dataList;
    
    public TbEmit(Luban.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, Emit>();
        _dataList = new System.Collections.Generic.List<Emit>();
        
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            GameConfig.emit.Emit _v;
            _v = GameConfig.emit.Emit.DeserializeEmit(_buf);
            _dataList.Add(_v);
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, Emit> DataMap => _dataMap;
    public System.Collections.Generic.List<Emit> DataList => _dataList;

    public Emit GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public Emit Get(int key) => _dataMap[key];
    public Emit this[int key] => _dataMap[key];

    public void ResolveRef(GameConfig.Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
    
    
}
}
