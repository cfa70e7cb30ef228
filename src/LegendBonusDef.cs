using UnityEngine;

/// <summary>
/// One step of the legend bonus ladder: it adds value to attrib once the player's legend level
/// passes its place in LegendBonusData.BonusDefs.
/// </summary>
public class LegendBonusDef
{
	public string desc;
	public E.Attribs attrib;
	public float value;

	public LegendBonusDef(string _desc, E.Attribs _attrib, float _value)
	{
		desc = _desc;
		attrib = _attrib;
		value = _value;
	}
}
