/*
 * Builds the lookup table of battle object definitions, one per id, in the constructor. Each kind
 * of object (obstacle, blocker, breakable, monster, rare, boss, pickup) has a private helper. The
 * helper calls Add to create a definition, derive its prefab name and store it in its slot, then
 * applies that kind's fixed conditions, attributes, growth rates and loot. Helpers write straight
 * into battleObjectData, so a later call with the same id replaces the earlier entry, and slots no
 * helper touches stay null.
 */
using UnityEngine;

public class BattleObjectData
{
	/// <summary>
	/// Indexed by battle object id, the shared id space of E.StaticEnemies, E.Enemies,
	/// E.RareEnemies, E.Boss and E.Misc (0 to 90). Id 83 names nothing and stays null.
	/// </summary>
	public BattleObjectDef[] battleObjectData = new BattleObjectDef[91];

	/// <summary>
	/// The order of calls matters only where a line edits a stored entry directly, as with the boss
	/// projectile below, which must come after the helper that creates that entry.
	/// </summary>
	public BattleObjectData()
	{
		/// Static objects, spawned by distance (WaveDef.staticIDS)
		// Plants and clutter the hero dashes through; they slow the hero and break.
		Obstacle((int)E.StaticEnemies.Bush, "Bush", 0.3f);
		Obstacle((int)E.StaticEnemies.DarkBush, "Dark Bush", 0.3f);
		Obstacle((int)E.StaticEnemies.Weed, "Weed", 0.2f);
		Obstacle((int)E.StaticEnemies.Vines, "Vines", 0.4f);
		Obstacle((int)E.StaticEnemies.Bones, "Bones", 0.2f);
		Obstacle((int)E.StaticEnemies.Chain, "Chain", 0.3f);
		Obstacle((int)E.StaticEnemies.SpiderWeb, "Spider Web", 0.5f);
		Obstacle((int)E.StaticEnemies.Chain2, "Chain 2", 0.3f);
		Obstacle((int)E.StaticEnemies.Grass, "Grass", 0.2f);
		Obstacle((int)E.StaticEnemies.IceBones, "Ice Bones", 0.2f);

		// Blockers stop the hero until they are smashed.
		Blocker((int)E.StaticEnemies.Stump, "Stump", 3);
		Blocker((int)E.StaticEnemies.Rock, "Rock", 6);
		Blocker((int)E.StaticEnemies.Barrier, "Barrier", 8);
		Blocker((int)E.StaticEnemies.ArmorSuit, "Armor Suit", 8);
		Blocker((int)E.StaticEnemies.MetalGate, "Metal Gate", 12);
		Blocker((int)E.StaticEnemies.LongPipe, "Long Pipe", 10);
		Blocker((int)E.StaticEnemies.Pyramid, "Pyramid", 10);
		Blocker((int)E.StaticEnemies.IceRock, "Ice Rock", 8);
		Blocker((int)E.StaticEnemies.IceBlock, "Ice Block", 10);

		// Breakables that spill pickups when smashed.
		Breakable((int)E.StaticEnemies.Gem, "Gem", 4, new CollectItemDef[] {new CollectItemDef(E.CollectItemTypes.Gold, 20, 5)}, new int[] {1}, 3);
		// The items and chances arrays pair by index and must have the same length. The {3, 1}
		// here goes with the gold entry and then the HP entry. The final 3 is stored as
		// collectItemTimes.
		Breakable((int)E.StaticEnemies.BeigePot, "Beige Pot", 2, new CollectItemDef[] {new CollectItemDef(E.CollectItemTypes.Gold, 3, 10), new CollectItemDef(E.CollectItemTypes.HP, 5, 0)}, new int[] {3, 1}, 3);
		Breakable((int)E.StaticEnemies.PurplePot, "Purple Pot", 2, new CollectItemDef[] {new CollectItemDef(E.CollectItemTypes.Gold, 3, 10), new CollectItemDef(E.CollectItemTypes.MP, 5, 0)}, new int[] {3, 1}, 3);
		Breakable((int)E.StaticEnemies.Urn, "Urn", 3, new CollectItemDef[] {new CollectItemDef(E.CollectItemTypes.Gold, 5, 10), new CollectItemDef(E.CollectItemTypes.XP, 5, 0)}, new int[] {3, 1}, 3);
		Breakable((int)E.StaticEnemies.DesertUrn, "Desert Urn", 3, new CollectItemDef[] {new CollectItemDef(E.CollectItemTypes.Gold, 5, 10), new CollectItemDef(E.CollectItemTypes.XP, 5, 0)}, new int[] {3, 1}, 3);

		/// Monsters: hp, damage, speed, xp, gold at level 1
		Monster((int)E.Enemies.Shroom, "Shroom", 3, 1, 1.5f, 1, 1);
		Monster((int)E.Enemies.GoblinKnight, "Goblin Knight", 6, 2, 1.8f, 3, 3);
		Monster((int)E.Enemies.Snake, "Snake", 3, 1, 2.5f, 1, 1);
		Monster((int)E.Enemies.Goblin, "Goblin", 4, 1, 2, 2, 2);
		Monster((int)E.Enemies.Ghost, "Ghost", 5, 2, 2.2f, 3, 2);
		Monster((int)E.Enemies.Spider, "Spider", 5, 2, 2.8f, 3, 3);
		Monster((int)E.Enemies.Thief, "Thief", 5, 1, 3.2f, 4, 6);
		Monster((int)E.Enemies.DarkElves, "Dark Elves", 7, 3, 2.2f, 5, 4);
		Monster((int)E.Enemies.Bat, "Bat", 4, 2, 3, 3, 2);
		Monster((int)E.Enemies.MudGolem, "Mud Golem", 14, 4, 1.4f, 8, 6);
		Monster((int)E.Enemies.Ooze, "Ooze", 8, 2, 1.6f, 4, 3);
		Monster((int)E.Enemies.Scorpion, "Scorpion", 8, 3, 2.4f, 5, 4);
		Monster((int)E.Enemies.Skeleton, "Skeleton", 10, 3, 2, 6, 5);
		Monster((int)E.Enemies.Skulls, "Skulls", 8, 3, 2.6f, 6, 5);
		Monster((int)E.Enemies.Wizards, "Wizards", 10, 4, 2, 7, 6);
		Monster((int)E.Enemies.Ogre, "Ogre", 18, 5, 1.4f, 10, 8);
		Monster((int)E.Enemies.DarkKnight, "Dark Knight", 16, 5, 1.8f, 10, 8);
		Monster((int)E.Enemies.Dragon, "Dragon", 22, 6, 2, 14, 12);
		Monster((int)E.Enemies.BabyBat, "Baby Bat", 2, 1, 3.2f, 1, 1);
		Monster((int)E.Enemies.RedOoze, "Red Ooze", 10, 3, 1.6f, 5, 4);
		Monster((int)E.Enemies.GoldOoze, "Gold Ooze", 10, 2, 1.6f, 5, 15);
		Monster((int)E.Enemies.GoblinKing, "Goblin King", 12, 3, 1.8f, 8, 8);
		Monster((int)E.Enemies.RedGoblin, "Red Goblin", 6, 2, 2.2f, 3, 3);
		Monster((int)E.Enemies.AcidBat, "Acid Bat", 5, 2, 3, 4, 3);
		Monster((int)E.Enemies.BabyBat2, "Baby Bat 2", 3, 1, 3.2f, 2, 1);
		Monster((int)E.Enemies.BlackWidow, "Black Widow", 8, 3, 2.8f, 5, 4);
		Monster((int)E.Enemies.MagmaGolem, "Magma Golem", 18, 5, 1.4f, 10, 8);
		Monster((int)E.Enemies.SkeletonKnight, "Skeleton Knight", 14, 4, 1.8f, 8, 7);
		Monster((int)E.Enemies.IceSkulls, "Ice Skulls", 9, 3, 2.6f, 7, 5);
		Monster((int)E.Enemies.Rat, "Rat", 3, 1, 3, 1, 1);
		Monster((int)E.Enemies.FlyingEye, "Flying Eye", 6, 2, 2.6f, 4, 3);
		Monster((int)E.Enemies.Mummy, "Mummy", 12, 3, 1.5f, 7, 6);
		Monster((int)E.Enemies.Werewolf, "Werewolf", 14, 4, 2.8f, 9, 7);
		Monster((int)E.Enemies.Cyclops, "Cyclops", 20, 6, 1.4f, 12, 10);
		Monster((int)E.Enemies.MermanWarrior, "Merman Warrior", 10, 3, 2, 6, 5);
		Monster((int)E.Enemies.MermanKnight, "Merman Knight", 14, 4, 1.8f, 8, 7);
		Monster((int)E.Enemies.Anubis, "Anubis", 16, 5, 1.8f, 10, 9);
		Monster((int)E.Enemies.JackalWarrior, "Jackal Warrior", 10, 3, 2.4f, 6, 5);
		Monster((int)E.Enemies.ScarabBeetle, "Scarab Beetle", 5, 2, 2.8f, 3, 2);
		Monster((int)E.Enemies.PharaohsGhost, "Pharaoh's Ghost", 12, 4, 2.2f, 8, 7);
		Monster((int)E.Enemies.DesertScorpion, "Desert Scorpion", 9, 3, 2.4f, 5, 4);
		Monster((int)E.Enemies.IceChunk, "Ice Chunk", 8, 2, 1.6f, 4, 3);
		Monster((int)E.Enemies.AbominableSnowman, "Abominable Snowman", 20, 6, 1.6f, 12, 10);
		Monster((int)E.Enemies.IceOgre, "Ice Ogre", 18, 5, 1.4f, 10, 8);
		Monster((int)E.Enemies.EskimoThief, "Eskimo Thief", 6, 2, 3.2f, 5, 8);

		/// Rare monsters: quick, and they spill pickups when beaten
		Rare((int)E.RareEnemies.GoldenPigeon, "Golden Pigeon", 6, 3.5f, new CollectItemDef(E.CollectItemTypes.Gold, 10, 10));
		Rare((int)E.RareEnemies.WereRabbit, "Were Rabbit", 10, 3.5f, new CollectItemDef(E.CollectItemTypes.Gold, 15, 10));
		Rare((int)E.RareEnemies.WhiteSasquatch, "White Sasquatch", 20, 2.5f, new CollectItemDef(E.CollectItemTypes.Gold, 25, 10));
		Rare((int)E.RareEnemies.MutantFrog, "Mutant Frog", 12, 3, new CollectItemDef(E.CollectItemTypes.XP, 15, 10));
		Rare((int)E.RareEnemies.FlyingBooks, "Flying Books", 10, 3, new CollectItemDef(E.CollectItemTypes.XP, 20, 10));
		Rare((int)E.RareEnemies.DemonCherub, "Demon Cherub", 15, 3.5f, new CollectItemDef(E.CollectItemTypes.EpicCoins, 1, 0));

		/// Bosses: hp, damage, xp, gold at level 1; each leaves a gold chest when beaten
		BossMonster((int)E.Boss.GoblinKing, "Goblin King Boss", 60, 3, 50, 100);
		BossMonster((int)E.Boss.MoBat, "Mo Bat", 90, 4, 80, 150);
		// BossBat's spit (RangedAttack with its own damage) fires the definition's projectile.
		battleObjectData[(int)E.Boss.MoBat].projPrefab = "Proj_BatSpit";
		BossMonster((int)E.Boss.OozeQueen, "Ooze Queen", 120, 5, 120, 200);
		BossMonster((int)E.Boss.SwampMonster, "Swamp Monster", 160, 6, 160, 300);
		BossMonster((int)E.Boss.DemonKnight, "Demon Knight", 200, 8, 220, 400);
		// Lich's 260 hp and 10 damage give growth rates of 26 and 0.5, much smaller shares than a
		// monster's quarter and fifth.
		BossMonster((int)E.Boss.Lich, "Lich", 260, 10, 300, 500);

		/// Pickups, collected when the hero reaches them
		Pickup((int)E.Misc.GoldPouch, "Gold Pouch", new CollectItemDef[] {new CollectItemDef(E.CollectItemTypes.Gold, 5, 10)}, new int[] {1}, 3, E.SoundList.PlayerPickUpPouch);
		Pickup((int)E.Misc.GoldBag, "Gold Bag", new CollectItemDef[] {new CollectItemDef(E.CollectItemTypes.Gold, 10, 10)}, new int[] {1}, 5, E.SoundList.PlayerPickUpPouch);
		Pickup((int)E.Misc.XPPouch, "XP Pouch", new CollectItemDef[] {new CollectItemDef(E.CollectItemTypes.XP, 5, 10)}, new int[] {1}, 3, E.SoundList.PlayerPickUpXP);
		Pickup((int)E.Misc.XPBag, "XP Bag", new CollectItemDef[] {new CollectItemDef(E.CollectItemTypes.XP, 10, 10)}, new int[] {1}, 5, E.SoundList.PlayerPickUpXP);
		// Bronze Chest pairs gold, HP and an item with chances 6, 3 and 1. For Item entries the
		// second CollectItemDef argument is an E.UseItemTypes id.
		Pickup((int)E.Misc.BronzeChest, "Bronze Chest", new CollectItemDef[] {new CollectItemDef(E.CollectItemTypes.Gold, 10, 10), new CollectItemDef(E.CollectItemTypes.HP, 5, 0), new CollectItemDef(E.CollectItemTypes.Item, (int)E.UseItemTypes.HPPotion, 0)}, new int[] {6, 3, 1}, 4, E.SoundList.PlayerPickUpChest);
		Pickup((int)E.Misc.SilverChest, "Silver Chest", new CollectItemDef[] {new CollectItemDef(E.CollectItemTypes.Gold, 20, 10), new CollectItemDef(E.CollectItemTypes.Item, (int)E.UseItemTypes.HPPotion, 0), new CollectItemDef(E.CollectItemTypes.Item, (int)E.UseItemTypes.ManaPot, 0)}, new int[] {6, 2, 2}, 5, E.SoundList.PlayerPickUpChest);
		Pickup((int)E.Misc.GoldChest, "Gold Chest", new CollectItemDef[] {new CollectItemDef(E.CollectItemTypes.Gold, 50, 10), new CollectItemDef(E.CollectItemTypes.Item, (int)E.UseItemTypes.Elixir, 0)}, new int[] {5, 1}, 6, E.SoundList.PlayerPickUpChest);
		Pickup((int)E.Misc.EpicChest, "Epic Chest", new CollectItemDef[] {new CollectItemDef(E.CollectItemTypes.EpicCoins, 1, 0), new CollectItemDef(E.CollectItemTypes.Gold, 100, 10)}, new int[] {1, 1}, 6, E.SoundList.PlayerPickUpChest);
		Pickup((int)E.Misc.ItemPouch, "Item Pouch", new CollectItemDef[] {new CollectItemDef(E.CollectItemTypes.Item, (int)E.UseItemTypes.HPPotion, 0), new CollectItemDef(E.CollectItemTypes.Item, (int)E.UseItemTypes.ManaPot, 0), new CollectItemDef(E.CollectItemTypes.Item, (int)E.UseItemTypes.Bomb, 0)}, new int[] {2, 2, 1}, 1, E.SoundList.PlayerPickUpPouch);
	}

	/// <summary>
	/// Creates a fresh definition on each call and stores it at the id. A duplicate id silently
	/// replaces the earlier entry, and an id outside 0 to 90 throws IndexOutOfRangeException. It
	/// returns the stored definition so the caller can keep configuring it.
	/// </summary>
	private BattleObjectDef Add(int id, string name, E.SpawnTypes type)
	{
		BattleObjectDef def = new BattleObjectDef();
		// Prefab names follow the display name without spaces or apostrophes, e.g. "Enemy_DarkElves".
		def.SetGeneral(id, name, type, "Enemy_" + name.Replace(" ", "").Replace("'", ""));
		battleObjectData[id] = def;
		return def;
	}

	private void Monster(int id, string name, float hp, float damage, float speed, float xp, float gold)
	{
		// Monster never calls SetConditions, so monsters and rares keep whatever conditions a new
		// BattleObjectDef starts with.
		BattleObjectDef def = Add(id, name, E.SpawnTypes.Enemy);
		// Attacks every 2 seconds and slows the hero by 10% each frame it holds on.
		def.SetAttribs(hp, damage, 2, 0, speed, 0.1f);
		// Per level above 1: a quarter of the base hp, a fifth of the base damage, and a slightly
		// quicker attack.
		def.SetGrowthRates(hp * 0.25f, damage * 0.2f, -0.01f);
		def.SetLoot(xp, gold);
	}

	private void Rare(int id, string name, float hp, float speed, CollectItemDef item)
	{
		// Unlike Monster, base damage here is always 1, and the loot values are a fixed 10 and 10
		// whatever the rare.
		BattleObjectDef def = Add(id, name, E.SpawnTypes.Enemy);
		def.SetAttribs(hp, 1, 2, 0, speed, 0.1f);
		// Damage growth is a fixed 0.2 rather than a share of base damage; hp growth is still a
		// quarter of hp.
		def.SetGrowthRates(hp * 0.25f, 0.2f, -0.01f);
		def.SetLoot(10, 10);
		def.rarity = (int)E.EnemyRarity.Rare;
		def.collectItems = new CollectItemDef[] {item};
		def.collectItemChances = new int[] {1};
		def.collectItemTimes = 5;
	}

	private void BossMonster(int id, string name, float hp, float damage, float xp, float gold)
	{
		BattleObjectDef def = Add(id, name, E.SpawnTypes.Enemy);
		// Bosses are the only objects whose condition flags are true, true, true, false. Every
		// obstacle, blocker, breakable and pickup ends with true.
		def.SetConditions(true, true, true, false);
		// Bosses pass 3 where monsters pass 2 as the third attribute, a fixed 2 in the position
		// Monster uses for speed, and 0 as the last attribute.
		def.SetAttribs(hp, damage, 3, 0, 2, 0);
		def.SetGrowthRates(hp * 0.1f, damage * 0.05f, 0);
		def.SetLoot(xp, gold);
		def.collectItems = new CollectItemDef[] {new CollectItemDef(E.CollectItemTypes.Gold, 20, 10)};
		def.collectItemChances = new int[] {1};
		def.collectItemTimes = 5;
		// LevelManager.EndBossSequence spawns one of these where the boss fell.
		def.spawnOnDeathIDs = new int[] {(int)E.Misc.GoldChest};
		def.spawnOnDeathChances = new int[] {1};
		def.spawnOnDeathAmount = 0;
	}

	private void Obstacle(int id, string name, float slowDown)
	{
		BattleObjectDef def = Add(id, name, E.SpawnTypes.Enemy);
		// Obstacles never call SetLoot, so they keep the loot of a new definition, unlike blockers
		// and breakables, which set 1 and 1.
		def.SetConditions(false, false, false, true);
		def.SetAttribs(1, 0, 0, 0, 0, slowDown);
		def.SetGrowthRates(0, 0, 0);
	}

	private void Blocker(int id, string name, float hp)
	{
		BattleObjectDef def = Add(id, name, E.SpawnTypes.Enemy);
		// Blocker and Breakable share identical conditions, attributes, growth and loot; Breakable
		// only adds the collect item fields.
		def.SetConditions(true, false, false, true);
		def.SetAttribs(hp, 0, 0, 0, 0, 0);
		def.SetGrowthRates(hp * 0.1f, 0, 0);
		def.SetLoot(1, 1);
	}

	private void Breakable(int id, string name, float hp, CollectItemDef[] items, int[] chances, int times)
	{
		BattleObjectDef def = Add(id, name, E.SpawnTypes.Enemy);
		def.SetConditions(true, false, false, true);
		def.SetAttribs(hp, 0, 0, 0, 0, 0);
		def.SetGrowthRates(hp * 0.1f, 0, 0);
		def.SetLoot(1, 1);
		def.collectItems = items;
		def.collectItemChances = chances;
		def.collectItemTimes = times;
	}

	private void Pickup(int id, string name, CollectItemDef[] items, int[] chances, int times, E.SoundList sound)
	{
		BattleObjectDef def = Add(id, name, E.SpawnTypes.Item);
		// Pickups have 1 hp and no growth. Their condition flags differ from an obstacle's only in
		// the second flag.
		def.SetConditions(false, true, false, true);
		def.SetAttribs(1, 0, 0, 0, 0, 0);
		def.SetGrowthRates(0, 0, 0);
		def.collectItems = items;
		def.collectItemChances = chances;
		def.collectItemTimes = times;
		def.soundDeath = sound;
	}
}
