using UnityEngine;

public class LevelData
{
	/// <summary>
	/// Indexed by level id (GameModeDef.levelIds). Levels 0 to 5 are the endless areas in order,
	/// each ending with its boss wave (WaveData 1 to 6); 6 and 7 are the world map battle and boss
	/// levels.
	/// </summary>
	public LevelDef[] levelData = new LevelDef[8];

	public LevelData()
	{
		levelData[0] = new LevelDef(0, "Goblin Hills", (int)E.LevelEnviro.GoblinHills, E.MusicList.Adv1, new int[] {10, 11, 12, 13, 1});
		levelData[0].ratingTimes = new float[] {0, 40, 60, 80};
		levelData[0].charScreenIconID = 0;
		levelData[0].bossIcon = "icon_bossOgre";
		// Event ids index EventData; the distance is measured from the start of the level.
		levelData[0].eventTriggers = new EventTrigger[] {new EventTrigger(0, 20), new EventTrigger(7, 50), new EventTrigger(15, 80)};

		levelData[1] = new LevelDef(1, "Dark Forest", (int)E.LevelEnviro.DarkForest, E.MusicList.Adv1, new int[] {14, 15, 16, 17, 2});
		levelData[1].ratingTimes = new float[] {0, 45, 70, 95};
		levelData[1].charScreenIconID = 1;
		levelData[1].bossIcon = "icon_bossBat";
		levelData[1].eventTriggers = new EventTrigger[] {new EventTrigger(1, 20), new EventTrigger(2, 50), new EventTrigger(8, 80), new EventTrigger(16, 110)};

		levelData[2] = new LevelDef(2, "Gloom Caverns", (int)E.LevelEnviro.GloomCaverns, E.MusicList.Adv2, new int[] {18, 19, 20, 21, 3});
		levelData[2].ratingTimes = new float[] {0, 55, 80, 110};
		levelData[2].charScreenIconID = 2;
		levelData[2].bossIcon = "icon_bossOoze";
		levelData[2].eventTriggers = new EventTrigger[] {new EventTrigger(3, 20), new EventTrigger(4, 50), new EventTrigger(9, 80), new EventTrigger(18, 110)};

		levelData[3] = new LevelDef(3, "Deadly Marsh", (int)E.LevelEnviro.DeadlyMarsh, E.MusicList.Adv2, new int[] {22, 23, 24, 25, 4});
		levelData[3].ratingTimes = new float[] {0, 60, 90, 120};
		levelData[3].charScreenIconID = 3;
		levelData[3].bossIcon = "icon_bossSwamp";
		levelData[3].eventTriggers = new EventTrigger[] {new EventTrigger(5, 20), new EventTrigger(11, 50), new EventTrigger(12, 80), new EventTrigger(19, 110)};

		levelData[4] = new LevelDef(4, "Castle", (int)E.LevelEnviro.Castle, E.MusicList.Adv3, new int[] {26, 27, 28, 29, 5});
		levelData[4].ratingTimes = new float[] {0, 60, 90, 120};
		levelData[4].charScreenIconID = 4;
		levelData[4].bossIcon = "icon_bossKnight";
		levelData[4].eventTriggers = new EventTrigger[] {new EventTrigger(6, 20), new EventTrigger(10, 50), new EventTrigger(13, 80), new EventTrigger(14, 110), new EventTrigger(20, 140)};

		// Reached only after the first loop of the endless mode.
		levelData[5] = new LevelDef(5, "Dark Castle", (int)E.LevelEnviro.DarkCastle, E.MusicList.DarkCastle, new int[] {30, 6});
		levelData[5].ratingTimes = new float[] {0, 30, 45, 60};
		levelData[5].charScreenIconID = 5;
		levelData[5].bossIcon = "icon_bossLich";
		levelData[5].eventTriggers = new EventTrigger[] {new EventTrigger(17, 20), new EventTrigger(21, 40)};

		/// World map levels
		// A short battle that ends at the exit (end wave 9).
		levelData[6] = new LevelDef(6, "Goblin Hills Battle", (int)E.LevelEnviro.GoblinHills, E.MusicList.Adv1, new int[] {33, 35, 9});
		levelData[6].ratingTimes = new float[] {0, 25, 35, 50};

		// A short run up to the Goblin King.
		levelData[7] = new LevelDef(7, "Goblin King's Lair", (int)E.LevelEnviro.GoblinHills, E.MusicList.Adv1, new int[] {36, 37, 1});
		levelData[7].ratingTimes = new float[] {0, 25, 35, 50};
		levelData[7].bossIcon = "icon_bossOgre";

		// Every level rolls loot table 0 for its drops (Game.HandleLootDrop).
		for (int i = 0; i < levelData.Length; i++)
		{
			levelData[i].lootTableIds = new int[] {0};
		}
	}
}
