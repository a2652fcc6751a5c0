/*
 * Integer rectangle that stores the width, the height and each edge as separate fields, plus a
 * Vector2 center.
 */
using UnityEngine;

namespace UICommon.Common
{
    public struct URect
    {
        public int Width;
        public int Height;
        public int Top;
        public int Bottom;
        public int Left;
        public int Right;
        public Vector2 Center;
    }
}
