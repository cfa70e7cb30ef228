using UnityEngine;

/// <summary>
/// Game-wide constants, tuning values and small lookups.
/// </summary>
public static class GameDetails
{
	#region Build

	public static string CurrentVersion = "1.0.0";
	public static bool isDebug = false;
	// Daily dungeon loaded by the debug reset (Resources/DailyDungeonDefs/TestDungeon_N).
	public static int DailyDungeonTestNum = 0;

	public static bool isAndroid()
	{
		return Application.platform == RuntimePlatform.Android;
	}

	public static bool isIOS()
	{
		return Application.platform == RuntimePlatform.IPhonePlayer;
	}

	#endregion

	#region Switches

	// Metrics are reported only when the server settings ask for them.
	public static bool ShouldReportMetrics
	{
		get { return Game.Server.Settings.Misc.ReportMetrics; }
	}
	// Damage numbers on the hero are gathered and shown together.
	public static bool UseAccumDamage = true;
	// Hits on enemies are queued and applied on the enemy's next tick.
	public static bool UseEnemyDamageStack = true;
	public static bool UsingLootDrops = true;
	public static bool EnviroEventsEnabled = true;
	public static bool deathAdForHeal = true;
	public static bool watchAdForGold = true;

	#endregion

	#region Links

	public static string GetAppStoreLink(bool shortLink = true)
	{
		if (shortLink)
		{
			return "https://example.com/get";
		}
		return isIOS() ? "https://example.com/appstore" : "https://example.com/playstore";
	}

	public static string GetTinyForums()
	{
		return "https://example.com/forums";
	}

	// The like page, or with false the page of the studio's other apps.
	public static string GetZalriRelApps(bool likeUs = true)
	{
		return likeUs ? "https://example.com/like" : "https://example.com/apps";
	}

	public static string GetZalriRelTwitter()
	{
		return "https://example.com/twitter";
	}

	#endregion

	#region Player

	public const int GearSlots = 5;
	// Gear ids equipped in slots 0 to 3 of a new character; -1 leaves the slot empty.
	public static int[] startingGear = new int[] {0, -1, 8, -1};

	public static int maxLevel = 50;
	// Xp needed to leave level L is xpLevels[L - 1].
	public static int[] xpLevels = new int[] {100, 168, 252, 352, 468, 600, 748, 912, 1092, 1288,
		1500, 1728, 1972, 2232, 2508, 2800, 3108, 3432, 3772, 4128,
		4500, 4888, 5292, 5712, 6148, 6600, 7068, 7552, 8052, 8568,
		9100, 9648, 10212, 10792, 11388, 12000, 12628, 13272, 13932, 14608,
		15300, 16008, 16732, 17472, 18228, 19000, 19788, 20592, 21412, 22248};

	// One slot per E.Attribs value, None included.
	public const int attribCount = (int)E.Attribs.None + 1;
	// One slot per E.StatusEffects value, None included.
	public const int statusEffectCount = (int)E.StatusEffects.None + 1;
	// Slots of the player's metric counters: E.Metrics plus the raw ids 2 and 4.
	public static int metricTrackers = 5;
	public static int buttonClickCounter = 10;

	// Gold per skill point bought.
	public static int respecCost = 100;
	// Levels at which the gear, item and spell shops open (tips 0 to 2).
	public static int[] shopUnlockLevels = new int[] {1, 3, 5};
	public static int questAvailableAtLevel = 3;
	public static int dailyDungeonAvailableAtLevel = 10;
	public static int legendMinLevel = 50;
	// Pet xp per meter run.
	public static float petXPDistanceModifier = 0.1f;

	#endregion

	#region Battle

	// Boss damage rises by this fraction of itself per completed loop.
	public static float loopDamageGrowth = 0.25f;
	// Every this many completed areas an interstitial may show; -1 never.
	public static int adAreaCompleteRate = 3;
	// Level from which interstitials show; also the server's default ad rate.
	public static int adPlayerLevelThreshold = 3;

	// Area ratings, best first; ratings 0 and 1 show green, 2 orange, 3 red.
	public static string[] areaRatings = new string[] {"Excellent!", "Great!", "Good", "Slow"};
	// Names of the endless areas, by level id.
	public static string[] areaText = new string[] {"Goblin Hills", "Dark Forest", "Gloom Caverns", "Deadly Marsh", "Castle", "Dark Castle"};

	// Text of each mode rule, indexed by ModeRules.
	public static string[] conditionsText = new string[] {
		"No blocking",
		"No charge attacks",
		"No attacking",
		"No armor",
		"You take double damage",
		"You deal half damage",
		"Spells cost health",
		"The climate hurts more",
		"Your pet stays put"};

	// Labels of the overall stats, in the order of E.StatsOverall.
	public static string[] statsOverallText = new string[] {
		"Best Gold",
		"Best Distance",
		"Total Gold",
		"Total Distance",
		"Total Dash Time",
		"Damage Taken",
		"Spells Used",
		"Items Used",
		"Loops Completed",
		"Furthest Area",
		"Monsters Slain",
		"Bosses Slain",
		"Highest Combo",
		"Areas Completed",
		"Quests Completed",
		"Most Loops",
		"Pet Actions"};

	#endregion

	#region World map, dungeon and shop

	// Map node ids in the order the map path runs.
	public static int[] mapNodePath = new int[] {0, 1, 2, 3, 4, 5, 6};

	// Chance in percent that the fountain shows in the dungeon hub.
	public static int fountainShowChance = 50;
	// Epic coin prices of the second and third fountain chest.
	public static int firstChestCost = 10;
	public static int secondChestCost = 25;
	// Chance in percent that the tier 2 chest may hold legendary gear.
	public static int firstLegendaryChance = 10;
	// The six orders in which the fountain hands out the chest tiers, with their weights.
	public static int[] fountainChance1 = new int[] {0, 1, 2};
	public static int[] fountainChance2 = new int[] {0, 2, 1};
	public static int[] fountainChance3 = new int[] {1, 0, 2};
	public static int[] fountainChance4 = new int[] {1, 2, 0};
	public static int[] fountainChance5 = new int[] {2, 0, 1};
	public static int[] fountainChance6 = new int[] {2, 1, 0};
	public static int[] fountainChoices = new int[] {0, 1, 2, 3, 4, 5};
	public static int[] fountainChances = new int[] {35, 25, 15, 10, 10, 5};

	// Store item ids of the premium shop tabs: currency bundles, orbs and tickets, permanent boosts.
	public static int[] shopTab0IDs = new int[] {0, 1, 2, 3, 10, 11};
	public static int[] shopTab1IDs = new int[] {6, 7, 8};
	public static int[] shopTab2IDs = new int[] {4, 5, 9};

	#endregion

	#region Look

	public const string PATH_SOUNDS = "Sounds/sfx/";

	// Indices into UIColors.
	public enum ButtonColor
	{
		Red = 2,
		Yellow = 3,
		Green = 6
	}

	// Hex colours (RRGGBB) by ButtonColor; the first six follow E.UIColors.
	public static string[] UIColors = new string[] {"FFFFFF", "4C9BFF", "FF5454", "F9E019", "38D6C4", "B45CFF", "4CFF4C"};

	public static Color GetColor(E.Colors color)
	{
		switch (color)
		{
			case E.Colors.DamageRed: return new Color(1f, 0.33f, 0.33f);
			case E.Colors.HealGreen: return new Color(0.3f, 1f, 0.3f);
			case E.Colors.ManaBlue: return new Color(0.3f, 0.6f, 1f);
			case E.Colors.CautionYellow: return new Color(1f, 0.85f, 0.1f);
			case E.Colors.Pink: return new Color(1f, 0.5f, 0.8f);
			case E.Colors.Green: return new Color(0f, 0.8f, 0f);
			case E.Colors.Red: return new Color(0.9f, 0f, 0f);
			case E.Colors.DarkPurple: return new Color(0.55f, 0.2f, 0.75f);
			case E.Colors.Brown: return new Color(0.55f, 0.35f, 0.15f);
			case E.Colors.Grey: return new Color(0.5f, 0.5f, 0.5f);
			default: return Color.white;
		}
	}

	// Damage numbers turn yellow from 20 and red from 100.
	public static Color GetDamageColor(float damage)
	{
		if (damage >= 100f)
		{
			return GetColor(E.Colors.DamageRed);
		}
		if (damage >= 20f)
		{
			return GetColor(E.Colors.CautionYellow);
		}
		return Color.white;
	}

	public static string GetAttribText(E.Attribs attrib)
	{
		return Game.Data.attributes.attributeData[(int)attrib].name;
	}

	// The UI is laid out for a 640x960 screen; narrower screens scale it down to fit.
	public static float GetAutoScale()
	{
		float aspect = (float)Screen.width / (float)Screen.height;
		return Mathf.Min(1f, aspect / (640f / 960f));
	}

	#endregion
}
