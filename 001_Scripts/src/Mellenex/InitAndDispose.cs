/*
 * Contract for objects with paired Init and Dispose lifecycle calls.
 */
namespace Mellenex
{
    public interface IInitAndDispose
    {
        void Init();
        void Dispose();
    }
}
