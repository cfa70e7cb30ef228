using UnityEngine;

public class GearData
{
	/// <summary>
	/// A gear's id is its slot here. 0-7 weapons, 8-13 armor, 14-20 accessories, 21-23 legendary
	/// gear (found in the daily dungeon), 24 an accessory behind special unlock 0. Costs are in
	/// gold (costType 0) or epic coins (costType 1).
	/// </summary>
	public GearDef[] gearData = new GearDef[25];

	/// <summary>
	/// Attack delay (AtkRate) at or below which the character screen reads slow, med, fast and
	/// super (indexes 1 to 4); anything above [1] reads very slow.
	/// </summary>
	public float[] attackRate = new float[] {2f, 1.4f, 1.1f, 0.8f, 0.5f};
	/// <summary>
	/// Range at or above which the character screen reads short, med, long and super (indexes 1
	/// to 4); anything below [1] reads very short.
	/// </summary>
	public float[] range = new float[] {0f, 2.5f, 3.5f, 4.5f, 6f};

	public GearData()
	{
		E.Attribs[] weapon = new E.Attribs[] {E.Attribs.Damage, E.Attribs.AtkRate, E.Attribs.Range};
		E.Attribs[] armor = new E.Attribs[] {E.Attribs.Defense, E.Attribs.MaxHP, E.Attribs.MoveSpeedMax};

		// Weapons: Damage, AtkRate (seconds between swings), Range.
		gearData[0] = new GearDef(0, E.GearTypes.Weapon, "Wooden Sword", "A practice sword.", 0, 0, 1, weapon, new float[] {5, 1f, 3f});
		gearData[0].subType = E.GearSubType.Sword;
		gearData[1] = new GearDef(1, E.GearTypes.Weapon, "Iron Sword", "A plain iron blade.", 500, 0, 2, weapon, new float[] {9, 0.95f, 3.2f});
		gearData[1].subType = E.GearSubType.Sword;
		gearData[2] = new GearDef(2, E.GearTypes.Weapon, "Hunting Dagger", "Quick and sharp.", 800, 0, 3,
								new E.Attribs[] {E.Attribs.Damage, E.Attribs.AtkRate, E.Attribs.Range, E.Attribs.CritChance}, new float[] {7, 0.6f, 2.5f, 5});
		gearData[2].subType = E.GearSubType.Dagger;
		gearData[2].specialAttribs = new E.Attribs[] {E.Attribs.CritChance};
		gearData[3] = new GearDef(3, E.GearTypes.Weapon, "Battle Axe", "Slow, heavy blows.", 1500, 0, 5, weapon, new float[] {16, 1.3f, 3.5f});
		gearData[3].subType = E.GearSubType.Axe;
		gearData[3].weaponHitSound = E.SoundList.PlayerBluntHit;
		gearData[4] = new GearDef(4, E.GearTypes.Weapon, "Oak Staff", "Strikes with magic.", 1200, 0, 4,
								new E.Attribs[] {E.Attribs.Damage, E.Attribs.AtkRate, E.Attribs.Range, E.Attribs.Int}, new float[] {8, 1.1f, 4f, 5});
		gearData[4].subType = E.GearSubType.Staff;
		gearData[4].damageType = 2;
		gearData[4].specialAttribs = new E.Attribs[] {E.Attribs.Int};
		gearData[4].weaponHitSound = E.SoundList.MagicDamage;
		// Each hit has a 20% chance to freeze (creature effect 0).
		gearData[5] = new GearDef(5, E.GearTypes.Weapon, "Frost Wand", "Its hits may freeze foes.", 2500, 0, 7, weapon, new float[] {10, 0.9f, 4.5f});
		gearData[5].subType = E.GearSubType.Wand;
		gearData[5].damageType = 2;
		gearData[5].statusEffects = new int[] {0};
		gearData[5].statusEffectChances = new int[] {20};
		gearData[5].weaponHitSound = E.SoundList.MagicDamage;
		gearData[6] = new GearDef(6, E.GearTypes.Weapon, "War Hammer", "Crushes anything.", 4000, 0, 10, weapon, new float[] {24, 1.5f, 3.5f});
		gearData[6].subType = E.GearSubType.Hammer;
		gearData[6].weaponHitSound = E.SoundList.PlayerBluntHit;
		gearData[7] = new GearDef(7, E.GearTypes.Weapon, "Knight's Blade", "A blade for the worthy.", 150, 1, 1,
								new E.Attribs[] {E.Attribs.Damage, E.Attribs.AtkRate, E.Attribs.Range, E.Attribs.Luck}, new float[] {20, 0.8f, 4f, 5});
		gearData[7].subType = E.GearSubType.Sword;
		gearData[7].specialAttribs = new E.Attribs[] {E.Attribs.Luck};

		// Armor: Defense (fraction of damage blocked), MaxHP, MoveSpeedMax.
		gearData[8] = new GearDef(8, E.GearTypes.Armor, "Cloth Tunic", "Better than nothing.", 0, 0, 1, armor, new float[] {0.05f, 0, 10});
		gearData[9] = new GearDef(9, E.GearTypes.Armor, "Leather Armor", "Light and tough.", 600, 0, 2, armor, new float[] {0.1f, 5, 10});
		gearData[10] = new GearDef(10, E.GearTypes.Armor, "Chain Mail", "Rings of steel.", 1800, 0, 5, armor, new float[] {0.2f, 10, 9.5f});
		gearData[11] = new GearDef(11, E.GearTypes.Armor, "Plate Armor", "Heavy but strong.", 4500, 0, 10, armor, new float[] {0.35f, 20, 9});
		gearData[12] = new GearDef(12, E.GearTypes.Armor, "Mage Robe", "Woven with mana.", 2000, 0, 6,
								 new E.Attribs[] {E.Attribs.Defense, E.Attribs.MaxHP, E.Attribs.MoveSpeedMax, E.Attribs.MaxMana}, new float[] {0.1f, 5, 10.5f, 10});
		gearData[12].specialAttribs = new E.Attribs[] {E.Attribs.MaxMana};
		gearData[13] = new GearDef(13, E.GearTypes.Armor, "Dragon Scale", "Shrugs off ailments.", 200, 1, 1,
								 new E.Attribs[] {E.Attribs.Defense, E.Attribs.MaxHP, E.Attribs.MoveSpeedMax, E.Attribs.ResistAilment}, new float[] {0.3f, 25, 10.5f, 10});
		gearData[13].specialAttribs = new E.Attribs[] {E.Attribs.ResistAilment};

		// Accessories: only their special attributes.
		gearData[14] = new GearDef(14, E.GearTypes.Accessory, "Lucky Charm", "Raises luck.", 400, 0, 2, new E.Attribs[] {E.Attribs.Luck}, new float[] {10});
		gearData[14].specialAttribs = new E.Attribs[] {E.Attribs.Luck};
		gearData[15] = new GearDef(15, E.GearTypes.Accessory, "Ring of Vigor", "Raises max HP.", 900, 0, 4, new E.Attribs[] {E.Attribs.MaxHP}, new float[] {10});
		gearData[15].specialAttribs = new E.Attribs[] {E.Attribs.MaxHP};
		gearData[16] = new GearDef(16, E.GearTypes.Accessory, "Mana Amulet", "Raises max mana.", 1000, 0, 4, new E.Attribs[] {E.Attribs.MaxMana}, new float[] {10});
		gearData[16].specialAttribs = new E.Attribs[] {E.Attribs.MaxMana};
		gearData[17] = new GearDef(17, E.GearTypes.Accessory, "Feather Boots", "Helps you dodge.", 1500, 0, 6, new E.Attribs[] {E.Attribs.Dodge}, new float[] {5});
		gearData[17].specialAttribs = new E.Attribs[] {E.Attribs.Dodge};
		gearData[18] = new GearDef(18, E.GearTypes.Accessory, "Hawk Eye Band", "More critical hits.", 2000, 0, 8, new E.Attribs[] {E.Attribs.CritChance}, new float[] {5});
		gearData[18].specialAttribs = new E.Attribs[] {E.Attribs.CritChance};
		gearData[19] = new GearDef(19, E.GearTypes.Accessory, "Antidote Charm", "Resists poison.", 1200, 0, 5, new E.Attribs[] {E.Attribs.ResistPoison}, new float[] {25});
		gearData[19].specialAttribs = new E.Attribs[] {E.Attribs.ResistPoison};
		gearData[20] = new GearDef(20, E.GearTypes.Accessory, "Sorcerer's Ring", "Sharpens the mind.", 120, 1, 1,
								 new E.Attribs[] {E.Attribs.Int, E.Attribs.MaxMana}, new float[] {10, 5});
		gearData[20].specialAttribs = new E.Attribs[] {E.Attribs.Int, E.Attribs.MaxMana};

		// Legendary gear: levels 1 to 10 come from the daily dungeon; buying it again raises the
		// level. Specials scale with the level (value / 10 * level).
		gearData[21] = new GearDef(21, E.GearTypes.Weapon, "Blade of Ages", "A legendary sword.", 5000, 0, 1,
								 new E.Attribs[] {E.Attribs.Damage, E.Attribs.AtkRate, E.Attribs.Range, E.Attribs.CritChance, E.Attribs.Luck, E.Attribs.FireDamage},
								 new float[] {20, 0.8f, 4f, 10, 10, 0.5f});
		gearData[21].subType = E.GearSubType.Sword;
		gearData[21].specialAttribs = new E.Attribs[] {E.Attribs.CritChance, E.Attribs.Luck, E.Attribs.FireDamage};
		gearData[21].legendaryLevelCount = 10;
		gearData[21].nextLevelIncrements = new float[] {3, 0};
		gearData[21].nextText = "+3 Damage";
		gearData[22] = new GearDef(22, E.GearTypes.Armor, "Aegis of Ages", "Legendary armor.", 5000, 0, 1,
								 new E.Attribs[] {E.Attribs.Defense, E.Attribs.MaxHP, E.Attribs.MoveSpeedMax, E.Attribs.ResistAilment, E.Attribs.Dodge, E.Attribs.Luck},
								 new float[] {0.25f, 20, 10, 20, 10, 10});
		gearData[22].specialAttribs = new E.Attribs[] {E.Attribs.ResistAilment, E.Attribs.Dodge, E.Attribs.Luck};
		gearData[22].legendaryLevelCount = 10;
		gearData[22].nextLevelIncrements = new float[] {0.02f, 5};
		gearData[22].nextText = "+2% Defense, +5 HP";
		gearData[23] = new GearDef(23, E.GearTypes.Accessory, "Crown of Ages", "A legendary crown.", 5000, 0, 1,
								 new E.Attribs[] {E.Attribs.Int, E.Attribs.MaxMana, E.Attribs.Luck}, new float[] {10, 20, 10});
		gearData[23].specialAttribs = new E.Attribs[] {E.Attribs.Int, E.Attribs.MaxMana, E.Attribs.Luck};
		gearData[23].legendaryLevelCount = 10;
		gearData[23].nextText = "Stronger specials";

		// Granted by an achievement (special unlock 0), then bought as usual.
		gearData[24] = new GearDef(24, E.GearTypes.Accessory, "Champion's Crest", "Worn by champions.", 2500, 0, 1,
								 new E.Attribs[] {E.Attribs.Damage, E.Attribs.MaxHP}, new float[] {5, 10});
		gearData[24].specialAttribs = new E.Attribs[] {E.Attribs.Damage, E.Attribs.MaxHP};
		gearData[24].specialUnlockID = 0;
	}
}
