/*
 * Converts between 3D world vectors and 2D ground vectors: a Vector2's y maps to a Vector3's z,
 * and the Vector3's height y passes through unchanged.
 */
using UnityEngine;

namespace Misc{
	public static class Vector3Ex{
		public static float SqrDistance(this Vector3 from, Vector3 to){
			return (to - from).sqrMagnitude;
		}
		public static Vector3 Add(this Vector3 v1, Vector2 v2){
			return new Vector3 (v1.x + v2.x, v1.y, v1.z + v2.y);
		}
		public static Vector3 Add(Vector2 v1, Vector3 v2){
			return new Vector3 (v1.x + v2.x, v2.y, v1.y + v2.z);
		}
		public static Vector2 To2D(this Vector3 v){
			return new Vector2 (v.x, v.z);
		}
	}
}
