/*
 * Defines a special attribute with its attribute type, a ValueMin to ValueMax range, and prefix
 * and postfix names.
 */
using UnityEngine;

public class SpecialAttribDef
{
	
	public int Id;
	E.Attribs Type;
	public string PreFixName;
	public string PostFixName;
	public float ValueMin;
	public float ValueMax;
	
	public SpecialAttribDef(int id, E.Attribs type, float valueMin, float valueMax, string prefix, string postfix)
	{
		Id = id;
		Type = type;
		ValueMin = valueMin;
		ValueMax = valueMax;
		PreFixName = prefix;
		PostFixName = postfix;
	}
}
