// Stand-in for UniTask: the game only imports the namespace Cysharp.Threading.Tasks.
namespace Cysharp.Threading.Tasks
{
    public readonly struct UniTask
    {
    }
}
