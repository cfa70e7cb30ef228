using UnityEngine;

public class UseItemData
{
	/// <summary>
	/// Indexed by item id, so useItemData[id].id == id (loot drops and the hub shop index it
	/// directly). Ids with no item stay null. props hold {lootlevel, cost, cooldown, value,
	/// duration}; "[value]" and "[duration]" in desc show props[3] and props[4]. values feed the
	/// item's battle effect (useFXPrefab, named without the "BattleEffect" prefix) or launcher.
	/// 49 to 65 are the daily dungeon hub items (DailyDungeonShop pools).
	/// </summary>
	public UseItemDef[] useItemData = new UseItemDef[66];

	public UseItemData()
	{
		/// Restores and buffs
		useItemData[0] = NewItem(0, "Health Potion", "Restores [value] health.", 50, 0, 10, 20);
		useItemData[1] = NewItem(1, "Warrior's Drink", "Damage +[value] for [duration] seconds.", 100, 0, 20, 5, 15);
		useItemData[2] = NewItem(2, "Mana Potion", "Restores [value] magic.", 50, 0, 10, 10);
		useItemData[3] = NewItem(3, "Mage's Juice", "Int +[value] for [duration] seconds.", 100, 0, 20, 10, 15);
		useItemData[4] = NewItem(4, "Elixir", "Restores [value] health and magic.", 150, 0, 15, 30);
		useItemData[8] = NewItem(8, "Smoke Bomb", "Nothing can hurt you for [duration] seconds.", 120, 0, 20, 1, 3);
		useItemData[16] = NewItem(16, "Antidote", "Cures your ailments.", 40, 0, 5, 0);
		useItemData[17] = NewItem(17, "Health Vial", "Restores [value] health.", 20, 0, 5, 8);
		useItemData[18] = NewItem(18, "Mana Vial", "Restores [value] magic.", 20, 0, 5, 4);
		// The daily login and dungeon Skill Point Potion prize (its icon is "itemIcon_21").
		useItemData[21] = NewItem(21, "Skill Point Potion", "Gives [value] skill point.", 25, 1, 1, 1);
		useItemData[22] = NewItem(22, "Magical Apple", "Max health +[value] for [duration] seconds.", 80, 0, 20, 10, 30);
		useItemData[26] = NewItem(26, "Pet Treat", "Gives your pet [value] xp.", 50, 0, 1, 25);
		useItemData[27] = NewItem(27, "Knight's Draught", "Defense +[value] for [duration] seconds.", 100, 0, 20, 0.1f, 15);
		useItemData[28] = NewItem(28, "Warlock's Tonic", "Magic regen +[value] for [duration] seconds.", 100, 0, 20, 0.5f, 15);
		useItemData[33] = NewItem(33, "Magic Ticket", "Gives [value] challenge ticket.", 10, 1, 1, 1);
		useItemData[40] = NewItem(40, "Megalixir", "Fully restores health and magic and cures your ailments.", 500, 0, 30, 0);

		/// Thrown and launched
		// Star Chunk: values {stars}; every star hits for item 11's value (BattleEffectMeteor).
		useItemData[11] = NewItem(11, "Star Chunk", "Calls down a shower of stars, [value] damage each.", 200, 0, 25, 15, 0, new float[] {8}, "Meteor");
		useItemData[12] = NewItem(12, "Comet Chunk", "Calls down a great shower of stars.", 400, 0, 25, 15, 0, new float[] {16}, "Meteor");
		// Thrown projectiles: values {speed, count}.
		useItemData[19] = NewItem(19, "Shuriken", "Throws a shuriken for [value] damage.", 60, 0, 3, 10, 0, new float[] {12, 1});
		useItemData[24] = NewItem(24, "Doom Skull", "Sends a skull that destroys whatever it hits.", 300, 0, 30, 9999, 0, new float[] {6, 1});
		useItemData[48] = NewItem(48, "Dagger Fan", "Throws a fan of daggers, [value] damage each.", 120, 0, 6, 8, 0, new float[] {10, 5});
		// Bombs (ObjectLauncher reads the value as damage).
		useItemData[20] = NewItem(20, "Bomb", "Throws a bomb for [value] damage.", 80, 0, 8, 25);
		useItemData[23] = NewItem(23, "Mega Bomb", "Throws a mega bomb for [value] damage.", 200, 0, 12, 60);
		useItemData[29] = NewItem(29, "Holy Bomb", "Throws a holy bomb for [value] damage.", 150, 0, 10, 40);
		// Bomb Brigade: values {bombs, explosion size}.
		useItemData[44] = NewItem(44, "Bomb Brigade", "Rains bombs down, [value] damage each.", 250, 0, 20, 20, 0, new float[] {5, 2});
		// Snowball: values {speed, damage} (as the auto snowball).
		useItemData[25] = NewItem(25, "Snowball", "Throws a freezing snowball for [value] damage.", 60, 0, 4, 8, 0, new float[] {3, 8}, "Snowball");
		// Throwing Axes: values {axes, min damage, max damage}.
		useItemData[34] = NewItem(34, "Throwing Axes", "Throws [value] axes.", 90, 0, 8, 3, 0, new float[] {3, 8, 12}, "ThrowingAxe");

		/// Scrolls: values {spell id, spell level}
		useItemData[30] = NewItem(30, "Haste Scroll", "Casts Haste.", 150, 0, 20, 0, 0, new float[] {4, 1});
		useItemData[31] = NewItem(31, "Magic Missile Scroll", "Casts Magic Missiles.", 150, 0, 15, 0, 0, new float[] {1, 1});
		useItemData[32] = NewItem(32, "Barrier Scroll", "Casts Barrier.", 150, 0, 20, 0, 0, new float[] {0, 1});
		useItemData[35] = NewItem(35, "Recover Scroll", "Casts Recover.", 150, 0, 20, 0, 0, new float[] {2, 1});
		useItemData[36] = NewItem(36, "Fireball Scroll", "Casts Fireball.", 150, 0, 15, 0, 0, new float[] {3, 1});
		useItemData[41] = NewItem(41, "Lightning Scroll", "Casts Lightning.", 200, 0, 20, 0, 0, new float[] {9, 1});
		useItemData[42] = NewItem(42, "Enchant Scroll", "Casts Enchant.", 200, 0, 20, 0, 0, new float[] {10, 1});
		useItemData[45] = NewItem(45, "Knight's Soul Shard", "Summons a Ghost Knight.", 300, 0, 30, 0, 0, new float[] {12, 1});

		/// Daily dungeon hub: ammo 49 to 51, health 52 to 54, weapons 55 to 57, accessories 58 to
		/// 60, and the climate items 61 to 65.
		useItemData[49] = NewItem(49, "Shuriken Pouch", "Throws three shuriken, [value] damage each.", 150, 0, 4, 10, 0, new float[] {12, 3});
		useItemData[50] = NewItem(50, "Snowball Sack", "Throws a freezing snowball for [value] damage.", 150, 0, 3, 10, 0, new float[] {3, 10}, "Snowball");
		// Boomerangs: BoomerangLauncher rolls its damage between values[1] and values[2].
		useItemData[51] = NewItem(51, "Boomerang", "Throws a boomerang that comes back.", 200, 0, 5, 0, 0, new float[] {0, 10, 15});
		useItemData[52] = NewItem(52, "Small Heal", "Restores [value] health.", 100, 0, 1, 25);
		useItemData[53] = NewItem(53, "Heal", "Restores [value] health.", 200, 0, 1, 50);
		useItemData[54] = NewItem(54, "Big Heal", "Restores [value] health.", 350, 0, 1, 100);
		useItemData[55] = NewItem(55, "Flame Staff", "Shoots a fan of fireballs.", 300, 0, 1, 0, 0, null, "FlameStaff");
		useItemData[56] = NewItem(56, "Hero's Bow", "Shoots a volley of arrows.", 300, 0, 1, 0, 0, null, "HerosBow");
		useItemData[57] = NewItem(57, "Slingshot", "Shoots an exploding shot.", 300, 0, 1, 0, 0, null, "SlingShot");
		useItemData[58] = NewItem(58, "Hero's Bow+", "Shoots a volley of holy arrows.", 30, 1, 6, 0, 0, null, "HerosBowEpic");
		useItemData[59] = NewItem(59, "Slingshot+", "Shoots three exploding shots.", 30, 1, 6, 0, 0, null, "SlingShotEpic");
		useItemData[60] = NewItem(60, "Boomerang+", "Throws a great boomerang that comes back.", 30, 1, 5, 0, 0, new float[] {0, 20, 30});
		// Climate items lower the freeze or thirst meter by their value.
		useItemData[61] = NewItem(61, "Water Skin", "Quenches [value] thirst.", 100, 0, 5, 30);
		useItemData[62] = NewItem(62, "Water Barrel", "Quenches [value] thirst.", 30, 1, 10, 60);
		useItemData[63] = NewItem(63, "Sun Stone", "Warms you by [value].", 100, 0, 5, 30);
		useItemData[64] = NewItem(64, "Sun Stone Pouch", "Warms you by [value].", 150, 0, 10, 60);
		useItemData[65] = NewItem(65, "Hero's Flame Staff", "Shoots fireballs that warm you.", 30, 1, 6, 0, 0, null, "FlameStaffHero");
	}

	private static UseItemDef NewItem(int id, string name, string desc, int cost, int costType, float cooldown, float value, float duration = 0, float[] values = null, string fx = "")
	{
		UseItemDef item = new UseItemDef();
		item.id = id;
		item.name = name;
		item.desc = desc;
		item.costType = costType;
		item.SetProps(0, cost, cooldown, value, duration);
		item.values = values;
		item.useFXPrefab = fx;
		return item;
	}
}
