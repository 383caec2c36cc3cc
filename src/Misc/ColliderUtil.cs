/*
 * Small collider helpers: a rough radius for box and capsule colliders, and a search for the first
 * non-trigger collider at or under a root.
 */
using UnityEngine;

namespace Misc
{
    public class ColliderUtil
    {
        public static float Radius(Collider collider)
        {
            if (collider is BoxCollider)
            {
                var box = collider as BoxCollider;
                // The length of the extents vector; for example, extents (1,2,2) give 3.
                return box.extents.magnitude;
            }
            if (collider is CapsuleCollider)
            {
                var cap = collider as CapsuleCollider;
                // The capsule's radius plus a fixed 0.2, with its height ignored.
                return cap.radius + 0.2f;
            }
            // Any other collider type logs an error and returns 0.
            Debug.LogError("ColliderUtil.Radius: Unknown collider type.");
            return 0;
        }

        public static Collider GetNonTriggerColliderInChildren(GameObject root)
        {
            return GetNonTriggerColliderInChildren(root.transform);
        }

        public static Collider GetNonTriggerColliderInChildren(Transform root)
        {
            // The search includes the root's own colliders and returns the first one in the order
            // given whose isTrigger is false. It returns null when every collider is a trigger or
            // there are none.
            var colliders = root.GetComponentsInChildren<Collider>();
            if (colliders == null)
            {
                return null;
            }
            foreach (var collider in colliders)
            {
                if (!collider.isTrigger)
                {
                    return collider;
                }
            }
            return null;
        }
    }
}
