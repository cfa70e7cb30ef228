using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A piece of gear. Weapons carry Damage, AtkRate and Range, armor Defense, MaxHP and MoveSpeedMax,
/// and every item carries its specialAttribs; all of them are keys in attribsD, because the shop
/// reads attribsD[attrib] for each. Gear goes into the slot equal to its gearType (accessories into
/// slot 3 or 4).
/// </summary>
[System.Serializable]
public class GearDef : BaseItemDef
{
	public E.GearTypes gearType;
	public E.GearSubType subType;
	public Dictionary<E.Attribs, GearAttrib> attribsD;
	/// <summary>
	/// Shown in the shop, at most three. Legendary gear needs three: two show once owned, the
	/// third at level 10.
	/// </summary>
	public E.Attribs[] specialAttribs;
	/// <summary>
	/// Damage type of the weapon hits, an E.DamageType value (-1 untyped, 2 magic).
	/// </summary>
	public int damageType;
	/// <summary>
	/// Creature status effect ids rolled on each weapon hit, with the percent chance of each.
	/// </summary>
	public int[] statusEffects;
	public int[] statusEffectChances;
	public E.SoundList weaponHitSound;

	/// <summary>
	/// Legendary gear has levels 1 to legendaryLevelCount; 0 means ordinary gear.
	/// </summary>
	public int legendaryLevelCount;
	/// <summary>
	/// Gain per legendary level above 1: [0] Damage (weapon) or Defense (armor), [1] MaxHP (armor).
	/// </summary>
	public float[] nextLevelIncrements;
	public string nextText;

	public GearDef(int _id, E.GearTypes _gearType, string _name, string _desc, int _cost, int _costType, int _reqLevel, E.Attribs[] _attribs, float[] _values)
	{
		id = _id;
		gearType = _gearType;
		name = _name;
		desc = _desc;
		cost = _cost;
		costType = _costType;
		reqLevel = _reqLevel;
		itemType = E.ShopItemTypes.Gear;

		// _attribs and _values pair up one to one.
		attribsD = new Dictionary<E.Attribs, GearAttrib>();
		for (int i = 0; i < _attribs.Length; i++)
		{
			attribsD[_attribs[i]] = _values[i];
		}

		subType = E.GearSubType.None;
		specialAttribs = new E.Attribs[0];
		damageType = (int)E.DamageType.None;
		statusEffects = new int[0];
		statusEffectChances = new int[0];
		weaponHitSound = E.SoundList.PlayerSharpHit;
		legendaryLevelCount = 0;
		nextLevelIncrements = new float[] {0, 0};
		nextText = string.Empty;
	}

	/// <summary>
	/// The attribute's value on this gear; false and 0 when the gear does not have it.
	/// </summary>
	public bool TryGetValue(E.Attribs attrib, out float value)
	{
		GearAttrib attribValue;
		bool found = attribsD.TryGetValue(attrib, out attribValue);
		value = attribValue;
		return found;
	}
}
