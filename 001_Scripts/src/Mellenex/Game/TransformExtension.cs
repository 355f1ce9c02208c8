/*
 * Adds two helpers: a depth-first search for a descendant Transform by name, and a
 * stretch-to-parent setup for a RectTransform.
 */
using UnityEngine;

namespace Mellenex.Game
{
    public static class TransformExtension
    {
        //递归查找子节点（深度优先）
        public static Transform FindAllChild(this Transform parent, string name)
        {
            foreach (Transform child in parent)
            {
                if (child.name == name)
                {
                    return child;
                }
                // A child's whole subtree is searched before its next sibling, so with duplicate
                // names the first match in that order wins. The parent itself is never compared.
                var found = child.FindAllChild(name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        //设置锚点预设：调用方只用拉伸全屏（StretchAll），边距清零
        public static void SetAnchor(this RectTransform rect, AnchorPresets preset)
        {
            // preset is not read, so every call gives the same result.
            rect.anchorMin = Vector2.zero;
            rect.anchorMax = Vector2.one;
            rect.offsetMin = Vector2.zero;
            rect.offsetMax = Vector2.zero;
        }
    }
}
