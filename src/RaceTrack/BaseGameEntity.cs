/*
 * Holds the shared data of a game entity. Each construction takes the next number from a static
 * counter as its ID, and the chained constructors then set the type, position and radius.
 */
using UnityEngine;
using System;

namespace RaceTrack {
	public class BaseGameEntity {
		public const int DefaultEntityType = -1;

		public BaseGameEntity() {
			ID = NextValidID;
			BoundingRadius = 0.0f;
		}

		public BaseGameEntity(int entity_type) : this() {
			EntityType = entity_type;
		}

		public BaseGameEntity(int entity_type, Vector2 pos, float r) : this(entity_type) {
			Pos = pos;
			BoundingRadius = r;
		}

		public Vector2 Scale {
			get {
				return scale_;
			}
			set {
				// The radius scales by the ratio of the largest scale components. Going from (1,1)
				// to (2,3) multiplies the radius by 3.
				BoundingRadius *= Math.Max(value.x, value.y) / Math.Max(scale_.x, scale_.y);
				scale_ = value;
			}
		}

        protected Vector2 Pos;

        private Vector2 scale_ = Vector2.one;

		public float BoundingRadius;

		public int EntityType;

		public int ID = DefaultEntityType;

		private static int next_id_ = 0;

		private int NextValidID {
			get {
				return next_id_++;
			}
		}
	}
}
