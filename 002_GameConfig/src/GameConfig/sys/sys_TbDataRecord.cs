namespace GameConfig.sys
{
public class TbDataRecord
{
    private readonly System.Collections.Generic.Dictionary<int, BtDataRecord> _dataMap;
    private readonly System.Collections.Generic.List<BtDataRecord> _dataList;
    
    public TbDataRecord(Luban.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, BtDataRecord>();
        _dataList = new System.Collections.Generic.List<BtDataRecord>();
        
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            GameConfig.sys.BtDataRecord _v;
            _v = GameConfig.sys.BtDataRecord.DeserializeBtDataRecord(_buf);
            _dataList.Add(_v);
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, BtDataRecord> DataMap => _dataMap;
    public System.Collections.Generic.List<BtDataRecord> DataList => _dataList;

    public BtDataRecord GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public BtDataRecord Get(int key) => _dataMap[key];
    public BtDataRecord this[int key] => _dataMap[key];

    public void ResolveRef(GameConfig.Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
    
    
}
}
