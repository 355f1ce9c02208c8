namespace GameConfig.battle
{
public class TbChapter
{
    private readonly System.Collections.Generic.Dictionary<int, BtChapter> _dataMap;
    private readonly System.Collections.Generic.List<BtChapter> _dataList;
    
    public TbChapter(Luban.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, BtChapter>();
        _dataList = new System.Collections.Generic.List<BtChapter>();
        
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            GameConfig.battle.BtChapter _v;
            _v = GameConfig.battle.BtChapter.DeserializeBtChapter(_buf);
            _dataList.Add(_v);
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, BtChapter> DataMap => _dataMap;
    public System.Collections.Generic.List<BtChapter> DataList => _dataList;

    public BtChapter GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public BtChapter Get(int key) => _dataMap[key];
    public BtChapter this[int key] => _dataMap[key];

    public void ResolveRef(GameConfig.Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
    
    
}
}
