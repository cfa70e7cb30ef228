using UnityEngine;

/// <summary>
/// One attribute value of a gear item, kept in GearDef.attribsD. It converts to and from float, so
/// the default (a missing attribute) reads as 0.
/// </summary>
[System.Serializable]
public struct GearAttrib
{
	public float Value;

	public GearAttrib(float value)
	{
		Value = value;
	}

	public static implicit operator float(GearAttrib attrib)
	{
		return attrib.Value;
	}

	public static implicit operator GearAttrib(float value)
	{
		return new GearAttrib(value);
	}
}
