// Stand-in for YooAsset: the game only imports the namespace.
namespace YooAsset
{
    public static class YooAssets
    {
    }
}
