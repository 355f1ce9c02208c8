/*
 * Plain data for one colored line segment between two 3D points.
 */
using UnityEngine;

namespace Mellenex.Game
{
    public struct GH_LineInfo
    {
        public Vector3 start;
        public Vector3 end;
        public Color color;
    }
}
