/*
 * A serializable class wrapping one array of int indexes.
 */
using UnityEngine;
using System;


[Serializable]
public class ArrayIndexes {
	public int[] indexes;
}
