using UnityEngine;

namespace Misc
{
    /// <summary>
    /// Angle conversion factors.
    /// </summary>
    public static class MathUtil
    {
        public const float DegreeToRadian = Mathf.PI / 180.0f;
    }
}
