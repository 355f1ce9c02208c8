/*
 * Loads sprites by name through the resource module and caches the result per name, including
 * failed loads.
 */
using TEngine;
using UnityEngine;

namespace Mellenex.Api
{
    public partial class ApiSource
    {
        //图片资源，带缓存
        protected bool GetSpriteAsset(string spriteName, out Sprite sprite)
        {
            sprite = null;
            if (string.IsNullOrEmpty(spriteName))
            {
                return false;
            }

            // A failed load is cached as null, so later calls for that name return false without
            // retrying the load.
            if (!mSpriteCache.TryGetValue(spriteName, out sprite))
            {
                sprite = GameModule.Resource.LoadAsset<Sprite>(spriteName);
                mSpriteCache.Add(spriteName, sprite);
            }

            return sprite != null;
        }
    }
}
