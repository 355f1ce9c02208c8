/*
 * Controls a line-based effect by adjusting all LineRenderers under it as a group: SetSize sets
 * their width and ClearPoints empties their points.
 */
using Mellenex.Game.Controller;
using UnityEngine;

namespace GameLogic
{
    /// <summary>
    /// 线型特效（激光），由 LineRenderer 的点描述
    /// </summary>
    public class LineEffectController : EffectController
    {
        private LineRenderer[] mLines;

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // SetSize and ClearPoints loop over this cache, so they need OnLoaded to have run
            // first.
            mLines = GetComponentsInChildren<LineRenderer>();
        }

        public void SetSize(float size)
        {
            foreach (var line in mLines)
            {
                line.widthMultiplier = size;
            }
        }

        public void ClearPoints()
        {
            foreach (var line in mLines)
            {
                line.positionCount = 0;
            }
        }
    }
}
