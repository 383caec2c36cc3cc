/*
 * Finds the car behind a hit collider from the hierarchy's shape. The collider must sit directly
 * under an object named "collision"; that object's parent is treated as the car, and its Car or
 * NPCCar component is returned.
 */
using UnityEngine;

namespace Misc
{
    public class CarUtil
    {
        public static Car FindCarInCollision(Collider other)
        {
            Transform transform = FindTransformOfCarInCollision(other);
            return transform == null ? null : transform.GetComponent<Car>();
        }

        public static NPCCar FindNpcCarInCollision(Collider other)
        {
            Transform transform = FindTransformOfCarInCollision(other);
            return transform == null ? null : transform.GetComponent<NPCCar>();
        }

        private static Transform FindTransformOfCarInCollision(Collider other)
        {
            Transform thisTransform = other.transform;
            Transform parentTransform = thisTransform.parent;
            // Any other layout, such as a collider with no parent or a parent with a different
            // name, yields null.
            if (parentTransform == null 
                || parentTransform.name != "collision")
            {
                return null;
            }
            return parentTransform.parent;
        }
    }
}
