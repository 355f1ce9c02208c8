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
                var found = child.FindAllChild(name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        //按 AnchorPresets 的顺序：anchorMin.x, anchorMin.y, anchorMax.x, anchorMax.y
        private static readonly float[,] mAnchorPresets =
        {
            { 0, 1, 0, 1 }, { 0.5f, 1, 0.5f, 1 }, { 1, 1, 1, 1 },
            { 0, 0.5f, 0, 0.5f }, { 0.5f, 0.5f, 0.5f, 0.5f }, { 1, 0.5f, 1, 0.5f },
            { 0, 0, 0, 0 }, { 0.5f, 0, 0.5f, 0 }, { 1, 0, 1, 0 },
            { 0, 0, 1, 0 }, { 0, 0, 0, 1 }, { 1, 0, 1, 1 }, { 0.5f, 0, 0.5f, 1 },
            { 0, 1, 1, 1 }, { 0, 0.5f, 1, 0.5f }, { 0, 0, 1, 0 }, { 0, 0, 1, 1 },
        };

        //设置锚点预设，拉伸时边距清零
        public static void SetAnchor(this RectTransform rect, AnchorPresets preset)
        {
            int i = (int)preset;
            rect.anchorMin = new Vector2(mAnchorPresets[i, 0], mAnchorPresets[i, 1]);
            rect.anchorMax = new Vector2(mAnchorPresets[i, 2], mAnchorPresets[i, 3]);
            if (preset == AnchorPresets.StretchAll)
            {
                rect.offsetMin = Vector2.zero;
                rect.offsetMax = Vector2.zero;
            }
        }
    }
}
