using UnityEngine;

/// <summary>
/// A pet. It is bought with gold at level 0 and leveled with pet orbs once it has the xp. The
/// per-level arrays are read at level - 1, so its max level is effectTimes.Length.
/// </summary>
[System.Serializable]
public class PetDef : BaseItemDef
{
	/// <summary>
	/// Seconds between actions.
	/// </summary>
	public float[] effectTimes;
	/// <summary>
	/// The four action values each pet reads through GetPetValue / GetModifiedValue (valueIndex 0
	/// to 3).
	/// </summary>
	public float[] values0;
	public float[] values1;
	public float[] values2;
	public float[] values3;
	/// <summary>
	/// Pet orbs to go from level n to n + 1, read at n - 1; BaseItemDef.GetCost reads it at n, so
	/// it holds one entry per level.
	/// </summary>
	public int[] upgradeCost;
	/// <summary>
	/// What the next level gives, read at level - 1.
	/// </summary>
	public string[] upgradeText;
	/// <summary>
	/// Xp needed at each level to level up, read at level - 1.
	/// </summary>
	public int[] xpLevels;
	/// <summary>
	/// The five charms shown for this pet.
	/// </summary>
	public int[] charmIds;
	/// <summary>
	/// Attribute bonuses of the equipped pet, indexed by E.Attribs; null when it gives none.
	/// </summary>
	public float[] attribs;

	public PetDef()
	{
		itemType = E.ShopItemTypes.Pet;
	}

	public int GetLevel()
	{
		return Game.PlayerM.CurPlayer.PetInfo.petLevels[id];
	}

	public bool GetIsMaxLevel()
	{
		return GetLevel() >= effectTimes.Length;
	}

	/// <summary>
	/// [xp so far, xp needed at this level]. An unowned pet reads the level 1 need and a maxed pet
	/// the last one.
	/// </summary>
	public int[] GetXP()
	{
		int index = Mathf.Clamp(GetLevel() - 1, 0, xpLevels.Length - 1);
		return new int[] {Game.PlayerM.CurPlayer.PetInfo.petXP[id], xpLevels[index]};
	}
}
