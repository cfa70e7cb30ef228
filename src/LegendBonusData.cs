using UnityEngine;

public static class LegendBonusData
{
	/// <summary>
	/// Legend level n unlocks entries 0 to n - 1; the bonuses add up.
	/// </summary>
	public static LegendBonusDef[] BonusDefs = new LegendBonusDef[]
	{
		new LegendBonusDef("+10 Max HP", E.Attribs.MaxHP, 10),
		new LegendBonusDef("+2 Damage", E.Attribs.Damage, 2),
		new LegendBonusDef("+10 Max Mana", E.Attribs.MaxMana, 10),
		new LegendBonusDef("+5 Luck", E.Attribs.Luck, 5),
		new LegendBonusDef("+5% Defense", E.Attribs.Defense, 0.05f)
	};
}
