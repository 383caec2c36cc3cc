/*
 * Bundles a 2D position with a left width and a right width; NewLookAheadPos copies the widths
 * onto a new position.
 */
using UnityEngine;

namespace Misc
{
    public struct LookAheadInfo
    {
        public Vector2 LookAheadPos;
        public float LeftWidth;
        public float RightWidth;

        public LookAheadInfo(Vector2 lookAheadPos, float leftWidth, float rightWidth)
        {
            LookAheadPos = lookAheadPos;
            LeftWidth = leftWidth;
            RightWidth = rightWidth;
        }

        public static LookAheadInfo Default
        {
            // All zeros, the same as default(LookAheadInfo).
            get { return new LookAheadInfo(Vector2.zero, 0, 0); }
        }

        public LookAheadInfo NewLookAheadPos(Vector2 lookAheadPos)
        {
            return new LookAheadInfo(lookAheadPos, LeftWidth, RightWidth);
        }
    }
}
