/*
 * Input command bits. NONE is ~0 (-1, all bits set), not zero.
 */
using UnityEngine;

public enum CMD_TYPE : int
{
    NONE = ~0,
    STEER_LEFT = (1 << 0),
    STEER_RIGHT = (1 << 1),
    SHIFT_LEFT = (1 << 2),
    SHIFT_RIGHT = (1 << 3),
    HANDBREAK = (1 << 4),
    SLIDE_BOOST = (1 << 5),
};
