using UnityEngine;

/// <summary>
/// Contact sides as bit flags, so one value can mark several sides. NOTTOUCH (0) marks none.
/// </summary>
public enum EnmCollisionSide
{
    NOTTOUCH = 0,
    TOUCHFRONT = 1,
    TOUCHLEFT = 2,
    TOUCHRIGHT = 4,
    TOUCHBOTTOM = 8,
    TOUCHUP = 16,
    TOUCHBACK = 32,
    TOUCHFRONTLEFT = 64,
    TOUCHFRONTRIGHT = 128,
    TOUCHBACKLEFT = 256,
    TOUCHBACKRIGHT = 512,
}
