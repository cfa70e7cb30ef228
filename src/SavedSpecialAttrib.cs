/*
 * Value-type pair of a special attribute index and its value.
 */
using UnityEngine;

public struct SavedSpecialAttrib
{
	public int DefIndex;
	public float Value;
	
	public SavedSpecialAttrib(int index, float value)
	{
		DefIndex = index;
		Value = value;
	}
}
