using UnityEngine;

/// <summary>
/// A key item. Its level and status are kept in the player's KeyItemInfo by id: level 0 means not
/// found, and the status is 0 not found, 1 on, 2 off (the E.ItemStatus values). values holds the
/// item's value at each level from 0, so its max level is values.Length - 1; costLevels[n] is the
/// price of going from level n to n + 1.
/// </summary>
[System.Serializable]
public class KeyItemDef : BaseItemDef
{
	public float[] values;
	public int[] costLevels;
	/// <summary>
	/// Shown for the next level; "[value]" becomes that level's value.
	/// </summary>
	public string upgradeText;
	/// <summary>
	/// Where to find it, shown while it is not found.
	/// </summary>
	public string findText;
	/// <summary>
	/// The player can turn it on and off.
	/// </summary>
	public bool canToggle;
	/// <summary>
	/// Pops up its description when first found.
	/// </summary>
	public bool shouldShowTip;
	/// <summary>
	/// Attribute bonuses while on, indexed by E.Attribs; null when it gives none.
	/// </summary>
	public float[] attribs;

	public KeyItemDef(int _id, string _name, string _desc, string _findText, float[] _values, int[] _costLevels, int _costType = 0)
	{
		id = _id;
		name = _name;
		desc = _desc;
		findText = _findText;
		values = _values;
		costLevels = _costLevels;
		costType = _costType;
		// Buying it in a shop pays the price of the first level.
		cost = _costLevels.Length > 0 ? _costLevels[0] : 0;
		itemType = E.ShopItemTypes.KeyItem;
		upgradeText = string.Empty;
		canToggle = false;
		shouldShowTip = true;
	}

	public int GetLevel()
	{
		return Game.KeyItemM.GetKeyItemLevel(id);
	}

	public float GetValue()
	{
		return values[GetLevel()];
	}

	public bool GetIsMaxLevel()
	{
		return GetLevel() >= values.Length - 1;
	}

	public int GetStatus()
	{
		return Game.KeyItemM.GetKeyItemStatus(id);
	}

	public void SetStatus(int status)
	{
		Game.KeyItemM.SetKeyItemStatus(id, status);
		SaveDataManager.SavePlayerData();
	}
}
