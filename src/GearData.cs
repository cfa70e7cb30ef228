using UnityEngine;
using System.Linq;

public class GearData
{
	/// <summary>
	/// A gear's id is its slot here, and an index into the player's owned gear and legendary
	/// levels. 0-7 weapons, 8-13 armor, 14-20 accessories, 24 an accessory behind special unlock
	/// 0, 120-129 the legendary gear of E.SpecialItems (found in the daily dungeon); the ids
	/// between are disabled placeholders. Costs are in gold (costType 0) or epic coins (costType 1);
	/// legendary gear is Unobtainable (5).
	/// </summary>
	public GearDef[] gearData = new GearDef[130];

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
		gearData[4].damageType = (int)E.DamageType.Magic;
		gearData[4].specialAttribs = new E.Attribs[] {E.Attribs.Int};
		gearData[4].weaponHitSound = E.SoundList.MagicDamage;
		// Each hit has a 20% chance to freeze (creature effect 0).
		gearData[5] = new GearDef(5, E.GearTypes.Weapon, "Frost Wand", "Its hits may freeze foes.", 2500, 0, 7, weapon, new float[] {10, 0.9f, 4.5f});
		gearData[5].subType = E.GearSubType.Wand;
		gearData[5].damageType = (int)E.DamageType.Magic;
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

		// Granted by an achievement (special unlock 0), then bought as usual.
		gearData[24] = new GearDef(24, E.GearTypes.Accessory, "Champion's Crest", "Worn by champions.", 2500, 0, 1,
								 new E.Attribs[] {E.Attribs.Damage, E.Attribs.MaxHP}, new float[] {5, 10});
		gearData[24].specialAttribs = new E.Attribs[] {E.Attribs.Damage, E.Attribs.MaxHP};
		gearData[24].specialUnlockID = 0;

		// Legendary gear: levels 1 to 10 come from the daily dungeon, and it can't be bought.
		// Damage (weapon), Defense and MaxHP (armor) grow by nextLevelIncrements per level; the
		// specials scale with the level (value / 10 * level). The third special shows at level 10.
		gearData[120] = Legendary(E.SpecialItems.RaptorTalon, E.GearTypes.Accessory, "Raptor Talon", "Strike first, strike true.", new E.Attribs[0], new float[0],
								 new E.Attribs[] {E.Attribs.CritChance, E.Attribs.Dodge, E.Attribs.SneakAttack}, new float[] {10, 10, 20});
		gearData[121] = Legendary(E.SpecialItems.CatsEyeBand, E.GearTypes.Accessory, "Cat's Eye Band", "Nothing escapes its gaze.", new E.Attribs[0], new float[0],
								 new E.Attribs[] {E.Attribs.Luck, E.Attribs.Dodge, E.Attribs.TreasureHunt}, new float[] {20, 10, 10});
		gearData[122] = Legendary(E.SpecialItems.DragoonCasque, E.GearTypes.Armor, "Dragoon Casque", "Forged in dragon fire.", armor, new float[] {0.2f, 15, 10},
								 new E.Attribs[] {E.Attribs.ResistAilment, E.Attribs.FireDamage, E.Attribs.ReturnDamage}, new float[] {20, 0.5f, 5});
		gearData[122].nextLevelIncrements = new float[] {0.01f, 3};
		gearData[122].nextText = "+1% Defense, +3 HP";
		gearData[123] = Legendary(E.SpecialItems.BlessedVestments, E.GearTypes.Armor, "Blessed Vestments", "Woven with holy light.", armor, new float[] {0.15f, 20, 10.5f},
								 new E.Attribs[] {E.Attribs.MaxMana, E.Attribs.HolyDamage, E.Attribs.ResistPoison}, new float[] {20, 0.5f, 50});
		gearData[123].nextLevelIncrements = new float[] {0.01f, 4};
		gearData[123].nextText = "+1% Defense, +4 HP";
		gearData[124] = Legendary(E.SpecialItems.GhostKnightsSabre, E.GearTypes.Weapon, "Ghost Knight's Sabre", "Its knight still follows it.", weapon, new float[] {22, 0.9f, 4f},
								 new E.Attribs[] {E.Attribs.SummonDamageBonus, E.Attribs.SummonDuration, E.Attribs.CritChance}, new float[] {0.5f, 0.5f, 10});
		gearData[124].subType = E.GearSubType.Sword;
		gearData[125] = Legendary(E.SpecialItems.HydrasFang, E.GearTypes.Weapon, "Hydra's Fang", "Still drips with venom.", weapon, new float[] {14, 0.6f, 2.8f},
								 new E.Attribs[] {E.Attribs.Poison, E.Attribs.PoisonDamage, E.Attribs.HydraFireSummon}, new float[] {1, 10, 20});
		gearData[125].subType = E.GearSubType.Dagger;
		gearData[126] = Legendary(E.SpecialItems.StaffOfWither, E.GearTypes.Weapon, "Staff of Wither", "All it touches withers.", weapon, new float[] {16, 1f, 4.5f},
								 new E.Attribs[] {E.Attribs.Int, E.Attribs.StaffBonusDamage, E.Attribs.AutoAttackPoison}, new float[] {20, 0.3f, 10});
		gearData[126].subType = E.GearSubType.Staff;
		gearData[126].damageType = (int)E.DamageType.Magic;
		gearData[126].weaponHitSound = E.SoundList.MagicDamage;
		gearData[127] = Legendary(E.SpecialItems.BladeOfSagas, E.GearTypes.Weapon, "Blade of Sagas", "Every hero has carried it.", weapon, new float[] {26, 0.85f, 4.2f},
								 new E.Attribs[] {E.Attribs.SwordBonusDamage, E.Attribs.VsBoss, E.Attribs.CritChance}, new float[] {0.3f, 0.5f, 10});
		gearData[127].subType = E.GearSubType.Sword;
		gearData[128] = Legendary(E.SpecialItems.KnifeOfFates, E.GearTypes.Weapon, "Knife of Fates", "It cuts the thread of fate.", weapon, new float[] {12, 0.5f, 2.5f},
								 new E.Attribs[] {E.Attribs.Luck, E.Attribs.CritChanceDagger, E.Attribs.InstantKillChance}, new float[] {20, 15, 5});
		gearData[128].subType = E.GearSubType.Knife;
		gearData[129] = Legendary(E.SpecialItems.ReckoningWand, E.GearTypes.Weapon, "Reckoning Wand", "Calls down the storm.", weapon, new float[] {15, 0.9f, 5f},
								 new E.Attribs[] {E.Attribs.Int, E.Attribs.LightningDamage, E.Attribs.AutoAttackLightning}, new float[] {20, 0.5f, 10});
		gearData[129].subType = E.GearSubType.Wand;
		gearData[129].damageType = (int)E.DamageType.Magic;
		gearData[129].weaponHitSound = E.SoundList.MagicDamage;

		for (int i = 0; i < gearData.Length; i++)
		{
			GearDef gear = gearData[i];
			// Ids with no gear get a disabled row, so every loop over the table can read them.
			if (gear == null)
			{
				gearData[i] = new GearDef(i, E.GearTypes.None, "Unused", string.Empty, 0, (int)E.CurrencyTypes.Unobtainable, 1, new E.Attribs[0], new float[0]);
				gearData[i].enabled = false;
			}
			// The weapon slot is never empty (a weapon can't be unequipped), so each weapon also
			// carries what no other source gives a fresh player: the critical hit multiplier, the
			// charged blast (twice the weapon's damage), the wait between blocks, the block's
			// strike back and the first spell slot. On legendary weapons GearManager scales these
			// with the level like the specials.
			else if (gear.gearType == E.GearTypes.Weapon)
			{
				gear.attribsD[E.Attribs.CritDamage] = 2;
				gear.attribsD[E.Attribs.ChargeDamage] = gear.attribsD[E.Attribs.Damage] * 2;
				gear.attribsD[E.Attribs.ChargeSize] = 1;
				gear.attribsD[E.Attribs.ChargeTime] = 1.5f;
				gear.attribsD[E.Attribs.BlockRate] = 1;
				gear.attribsD[E.Attribs.BlockDamage] = 1;
				gear.attribsD[E.Attribs.SpellSlots] = 1;
			}
		}
	}

	/// <summary>
	/// A legendary gear row: the base stats (weapon or armor) and its three specials, with 10 levels.
	/// </summary>
	private static GearDef Legendary(E.SpecialItems item, E.GearTypes gearType, string name, string desc, E.Attribs[] stats, float[] statValues, E.Attribs[] specials, float[] specialValues)
	{
		GearDef gear = new GearDef((int)item, gearType, name, desc, 0, (int)E.CurrencyTypes.Unobtainable, 1,
								   stats.Concat(specials).ToArray(), statValues.Concat(specialValues).ToArray());
		gear.specialAttribs = specials;
		gear.legendaryLevelCount = 10;
		gear.nextLevelIncrements = new float[] {gearType == E.GearTypes.Weapon ? 2 : 0, 0};
		gear.nextText = gearType == E.GearTypes.Weapon ? "+2 Damage" : "Stronger specials";
		return gear;
	}
}
