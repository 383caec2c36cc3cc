/*
 * Avatar body slots and callback delegates taking zero to three generic arguments.
 */
using UnityEngine;

public enum AvatarSlotType
{
    Head,
    Eye,
    Mouth,
    Face,
    Neck,
    Body,
    Chest,
    Back,
    Hands,
    RightHand,
    LeftHand,
    Feet,
    TopEffect,
    BodyEffect,
    BottomEffect,
    /// <summary>
    /// AvatarSlotMax is 15, the count of slots before it, so it fits an array size.
    /// </summary>
    AvatarSlotMax
};

public delegate void Callback();

public delegate void Callback<T>(T arg1);

public delegate void Callback<T, U>(T arg1, U arg2);

public delegate void Callback<T, U, V>(T arg1, U arg2, V arg3);
