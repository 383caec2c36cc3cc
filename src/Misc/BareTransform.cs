/*
 * Copies a transform's world position and rotation into a plain value that does not change when
 * the source transform moves later.
 */
using UnityEngine;

namespace Misc
{
    public struct BareTransform
    {
        public Vector3 Position;
        public Quaternion Rotation;

        public BareTransform(Vector3 position, Quaternion rotation)
        {
            Position = position;
            Rotation = rotation;
        }

        public static BareTransform FromTransform(Transform transform)
        {
            // World-space values are taken, not local ones.
            return new BareTransform(transform.position, transform.rotation);
        }

        public static BareTransform FromGameObject(GameObject gameObject)
        {
            return FromTransform(gameObject.transform);
        }
    }
}
