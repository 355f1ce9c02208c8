/// <summary>
/// hasID tells whether iD is set; AddID, ReplaceID and RemoveID change it.
/// </summary>
public interface IIDEntity {

    IDComponent iD { get; }
    bool hasID { get; }

    void AddID(int newId);
    void ReplaceID(int newId);
    void RemoveID();
}
