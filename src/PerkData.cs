using UnityEngine;

public class PerkData
{
	/// <summary>
	/// Slot index equals the perk id. Rows of values follow attribs, columns follow the perk level
	/// from 0 (which gives nothing).
	/// </summary>
	public PerkDef[] data = new PerkDef[4];

	public PerkData()
	{
		data[0] = new PerkDef(0, "Toughness", "Max HP +[value0].", 1, 1,
							  new E.Attribs[] {E.Attribs.MaxHP}, new float[,] { {0, 5, 10, 15, 20, 25} });
		data[1] = new PerkDef(1, "Might", "Damage +[value0].", 1, 1,
							  new E.Attribs[] {E.Attribs.Damage}, new float[,] { {0, 1, 2, 3, 4, 5} });
		data[2] = new PerkDef(2, "Fortune", "Luck +[value0].", 2, 2,
							  new E.Attribs[] {E.Attribs.Luck}, new float[,] { {0, 2, 4, 6, 8, 10} });
		data[3] = new PerkDef(3, "Arcana", "Max mana +[value0] and Int +[value1].", 2, 3,
							  new E.Attribs[] {E.Attribs.MaxMana, E.Attribs.Int}, new float[,] { {0, 5, 10, 15}, {0, 2, 4, 6} });
	}
}
