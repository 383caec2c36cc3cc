/*
 * Kinds of collision body, numbered 0 to 4 in declaration order.
 */
using UnityEngine;

public enum CollisionBodyType
{
    CBT_STATIC      = 0,
    CBT_RAMP        = 1,
    CBT_COLLIABLE   = 2,
    CBT_SIDESTEP    = 3,
    CBT_DYNAMIC     = 4,
}
