/*
 * Kinds of avatar change. AvatarChangeMax, value 4, counts the entries before it.
 */
using UnityEngine;

public enum AvatarChangeType
{
	UnKnown,
	RelaceModel,
	ReplaceTexture,
	Mount,
	AvatarChangeMax
}
