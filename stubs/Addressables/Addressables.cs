// Stand-in for Unity Addressables: the game only imports the namespace UnityEngine.AddressableAssets.
namespace UnityEngine.AddressableAssets
{
    /// <summary>
    /// Empty here; Unity's Addressables offers loading methods such as LoadAssetAsync.
    /// </summary>
    public static class Addressables
    {
    }
}
