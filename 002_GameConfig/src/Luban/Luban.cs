/*
 * Declares deserialization result codes and an interface that exposes a numeric type id.
 */
namespace Luban
{
    public enum EDeserializeError
    {
        OK,
        NOT_ENOUGH,
        EXCEED_SIZE
    }


    public interface ITypeId
    {
        int GetTypeId();
    }
}
