using UnityEngine;

/// <summary>
/// A legend perk, bought with perk points once the player's legend level reaches reqLegendLevel.
/// Its level is kept in the player's LegendInfo.perkLevels by id. values has one row per attrib
/// and one column per level from 0, so MaxLevel is the column count less one.
/// </summary>
public class PerkDef
{
	public int id;
	public string name;
	/// <summary>
	/// "[valueN]" becomes the value of attribs[N].
	/// </summary>
	public string desc;
	/// <summary>
	/// Perk points per level.
	/// </summary>
	public int cost;
	public int reqLegendLevel;
	public E.Attribs[] attribs;
	public float[,] values;

	public PerkDef(int _id, string _name, string _desc, int _cost, int _reqLegendLevel, E.Attribs[] _attribs, float[,] _values)
	{
		id = _id;
		name = _name;
		desc = _desc;
		cost = _cost;
		reqLegendLevel = _reqLegendLevel;
		attribs = _attribs;
		values = _values;
	}

	public int MaxLevel
	{
		get { return values.GetLength(1) - 1; }
	}

	public bool IsMaxed
	{
		get { return GetLevel() >= MaxLevel; }
	}

	public bool IsUnlocked
	{
		get { return Game.PlayerM.CurPlayer.LegendInfo.legendLevel >= reqLegendLevel; }
	}

	public int GetLevel()
	{
		return Game.PlayerM.CurPlayer.LegendInfo.perkLevels[id];
	}

	public int GetCost()
	{
		return cost;
	}
}
