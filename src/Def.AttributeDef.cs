using UnityEngine;

/// <summary>
/// The clamp arrays may be null when not passed; readers must check before indexing.
/// </summary>
public class AttributeDef {
	
	public string name, desc;
	public E.Attribs attrib;
	public bool showInAttributes;

    /// <summary>
    /// [float for mini/max]
    /// </summary>
	public float[] valueClamp;
    /// <summary>
    /// [int for mini/max]
    /// </summary>
	public int[] displayClamp;
	public bool isLowerBetter;
    /// <summary>
    /// This value is used to multiply CURRENT value, so at times it can go over 100%.
    /// ex. 100 def is 2.5x dmg reduction ONLY IF it can go past 100% Def.
    /// </summary>
    public float displayValueModifier;

    /// <summary>
    /// A displayValueModifier of 1 shows the value unchanged.
    /// </summary>
    public AttributeDef(E.Attribs _attrib, string _name, string _desc, bool _showInAttributes = true, float[] _valueClamp = null, int[] _displayClamp = null, bool _isLowerBetter = false, float _displayValueModifier = 1)
	{
		attrib = _attrib;
		name = _name;
		desc = _desc;
		showInAttributes = _showInAttributes;
		valueClamp = _valueClamp;
		displayClamp = _displayClamp;
		isLowerBetter = _isLowerBetter;
		displayValueModifier = _displayValueModifier;
	}
}
