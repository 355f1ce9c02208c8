namespace GameConfig.actor
{
public class TbActor
{
    private readonly System.Collections.Generic.Dictionary<int, Actor> _dataMap;
    private readonly System.Collections.Generic.List<Actor> _dataList;
    
    public TbActor(Luban.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, Actor>();
        _dataList = new System.Collections.Generic.List<Actor>();
        
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            GameConfig.actor.Actor _v;
            _v = GameConfig.actor.Actor.DeserializeActor(_buf);
            _dataList.Add(_v);
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, Actor> DataMap => _dataMap;
    public System.Collections.Generic.List<Actor> DataList => _dataList;

    public Actor GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public Actor Get(int key) => _dataMap[key];
    public Actor this[int key] => _dataMap[key];

    public void ResolveRef(GameConfig.Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
    
    
}
}
