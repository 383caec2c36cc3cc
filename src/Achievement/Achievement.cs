/*
 * Declares the achievement identifiers; the only value listed is 1000.
 */
using UnityEngine;

namespace Achievement
{
    public enum ACHIEVEMENT
    {
        ACHIEVEMENT_COMMENT = 1000,
    }
}
