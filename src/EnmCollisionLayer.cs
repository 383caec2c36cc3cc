using UnityEngine;

/// <summary>
/// Collision layer numbers from 8 upward, with CL_UNDEFINE as -1.
/// </summary>
public enum EnmCollisionLayer
{
	CL_UNDEFINE = -1,
	CL_GROUND = 8,
	CL_GARDBAR = 9,
	CL_PLAYER = 10,
	CL_NPC = 12,
	CL_BUDDY_SPHERE = 13,
	CL_TREE = 14,
	CL_DEEPWATER = 15,
	CL_SHALLOWWATER = 16,
	CL_OBSTACLE = 17,
	CL_WHEEL = 18,
	CL_HEAD = 19,
	UI = 20,
	Loading = 21,
	MUSHROOM = 22,
	CL_BOARD = 23,
	CL_HEAD_NONPC = 24,
	CL_PLAYER_NONPC = 25,
	CL_PROP_BOX = 26,
	CL_NPC_ALWAYS = 27,
	CL_CAR_TRIGGER = 28,
	/// <summary>
	/// ENUM_LENGTH is 29, so an array of that size covers indexes 0 to 28.
	/// </summary>
	ENUM_LENGTH = 29
}
