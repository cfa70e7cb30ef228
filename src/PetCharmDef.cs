using UnityEngine;

/// <summary>
/// A charm for one pet, bought with gold once the pet reaches reqLevel. Its status is kept in the
/// player's PetInfo.petCharms by charm id: 0 locked, 1 bought and on, 2 bought but off (the
/// E.ItemStatus values). Only a charm that is on adds effectTimeModifier and values.
/// </summary>
public class PetCharmDef
{
	public int id;
	public string name;
	public string desc;
	public int cost;
	/// <summary>
	/// Pet level needed to buy it.
	/// </summary>
	public int reqLevel;
	/// <summary>
	/// Seconds added to the pet's time between actions; negative is faster.
	/// </summary>
	public float effectTimeModifier;
	/// <summary>
	/// Added to the pet's values0 to values3, by valueIndex.
	/// </summary>
	public float[] values;

	public PetCharmDef(int _id, string _name, string _desc, int _cost, int _reqLevel, float _effectTimeModifier, float[] _values)
	{
		id = _id;
		name = _name;
		desc = _desc;
		cost = _cost;
		reqLevel = _reqLevel;
		effectTimeModifier = _effectTimeModifier;
		values = _values;
	}

	public int GetStatus()
	{
		return Game.PlayerM.CurPlayer.PetInfo.petCharms[id];
	}

	public void SetStatus(int status)
	{
		Game.PlayerM.CurPlayer.PetInfo.petCharms[id] = status;
		SaveDataManager.SavePlayerData();
	}
}
