/*
 * Builds the fixed table of 33 achievement definitions once, in the constructor, so callers read
 * achievementData by achievement id. Each entry goes through NewAchievement, which fills a fresh
 * AchievementDef with a goal triple (type, id, quantity) and a reward triple (type, id, quantity).
 * NewAchievement also derives the icon and platform ids from the numeric id alone. Nothing here
 * changes the table after construction.
 */
using UnityEngine;

public class AchievementData
{
	/// <summary>
	/// Slot index equals the achievement id. Goal types (what AchievementManager.UpdateProgress is
	/// called with): 0 distance, 2 spells cast, 4 monsters defeated (goal id: E.Enemies, -1 any),
	/// 8 monsters defeated in Hero mode, 9 distance in Hero mode, 14 master battles won, 19 epic
	/// shop opened (id 32), and E.AchievementType 20 epic gear bought, 21 gear bought, 22 blocks.
	/// Reward types: 0 gold, 1 use item (id), 2 special unlock (id), 3 pet orbs, 4 epic coins,
	/// 5 challenge tickets, 6 key item (id).
	/// </summary>
	public AchievementDef[] achievementData = new AchievementDef[33];

	/// <summary>
	/// Every slot from 0 to 32 is assigned exactly once, and each call passes its own slot index as
	/// id. The icon and platform names come from that id, so a mismatched id would give an entry
	/// another achievement's icon and store keys. Adding an achievement needs both a new call and a
	/// larger array; otherwise the assignment throws IndexOutOfRangeException.
	/// </summary>
	public AchievementData()
	{
		// The arguments are, in order, id, name, description, goal type, goal id, goal quantity,
		// reward type, reward id and reward quantity. Here that is goal type 0 with id -1 and
		// quantity 500, paying reward type 0 with quantity 500.
		achievementData[0] = NewAchievement(0, "First Steps", "Travel 500m.", 0, -1, 500, 0, -1, 500);
		achievementData[1] = NewAchievement(1, "Traveler", "Travel 2,000m.", 0, -1, 2000, 0, -1, 1000);
		achievementData[2] = NewAchievement(2, "Wanderer", "Travel 10,000m.", 0, -1, 10000, 4, -1, 10);
		achievementData[3] = NewAchievement(3, "Explorer", "Travel 50,000m.", 0, -1, 50000, 4, -1, 25);
		achievementData[4] = NewAchievement(4, "Monster Hunter", "Defeat 50 monsters.", 4, -1, 50, 0, -1, 500);
		achievementData[5] = NewAchievement(5, "Monster Slayer", "Defeat 200 monsters.", 4, -1, 200, 0, -1, 1500);
		// Rewards special unlock 0: Champion's Crest (gear 24).
		achievementData[6] = NewAchievement(6, "Champion", "Defeat 500 monsters.", 4, -1, 500, 2, 0, 1);
		achievementData[7] = NewAchievement(7, "Monster Bane", "Defeat 2,000 monsters.", 4, -1, 2000, 4, -1, 25);
		// The goal id narrows the count to one enemy kind: 25 kills of E.Enemies.Goblin. The
		// reward is type 1, carrying the HPPotion use-item id and quantity 3.
		achievementData[8] = NewAchievement(8, "Goblin Bane", "Defeat 25 goblins.", 4, (int)E.Enemies.Goblin, 25, 1, (int)E.UseItemTypes.HPPotion, 3);
		achievementData[9] = NewAchievement(9, "Bone Breaker", "Defeat 25 skeletons.", 4, (int)E.Enemies.Skeleton, 25, 1, (int)E.UseItemTypes.ManaPot, 3);
		achievementData[10] = NewAchievement(10, "Apprentice", "Cast 20 spells.", 2, -1, 20, 0, -1, 500);
		achievementData[11] = NewAchievement(11, "Mage", "Cast 100 spells.", 2, -1, 100, 0, -1, 2000);
		// Rewards special unlock 1: the Hydra spell (17).
		achievementData[12] = NewAchievement(12, "Sorcerer", "Cast 200 spells.", 2, -1, 200, 2, 1, 1);
		achievementData[13] = NewAchievement(13, "Archmage", "Cast 1,000 spells.", 2, -1, 1000, 4, -1, 25);
		achievementData[14] = NewAchievement(14, "Hero's Road", "Travel 1,000m in Hero mode.", 9, -1, 1000, 0, -1, 1000);
		// Rewards special unlock 2: the Ghost pet (4).
		achievementData[15] = NewAchievement(15, "Hero's Journey", "Travel 5,000m in Hero mode.", 9, -1, 5000, 2, 2, 1);
		achievementData[16] = NewAchievement(16, "Heroic Hunter", "Defeat 100 monsters in Hero mode.", 8, -1, 100, 3, -1, 20);
		achievementData[17] = NewAchievement(17, "Heroic Slayer", "Defeat 1,000 monsters in Hero mode.", 8, -1, 1000, 4, -1, 30);
		achievementData[18] = NewAchievement(18, "Master", "Win a master battle.", 14, -1, 1, 5, -1, 5);
		achievementData[19] = NewAchievement(19, "Grand Master", "Win 10 master battles.", 14, -1, 10, 4, -1, 50);
		// From here on, some goal types are written as cast E.AchievementType members instead of
		// bare numbers; both forms reach SetGoal as a plain int.
		achievementData[20] = NewAchievement(20, "Epic Taste", "Buy gear with epic coins.", (int)E.AchievementType.GetEquipmentEpic, -1, 1, 0, -1, 1000);
		achievementData[21] = NewAchievement(21, "Outfitted", "Buy 5 pieces of gear.", (int)E.AchievementType.EquipmentSets, -1, 5, 0, -1, 1000);
		achievementData[22] = NewAchievement(22, "Collector", "Buy 15 pieces of gear.", (int)E.AchievementType.EquipmentSets, -1, 15, 6, 13, 1);
		achievementData[23] = NewAchievement(23, "Defender", "Block 50 attacks.", (int)E.AchievementType.BlockCount, -1, 50, 0, -1, 500);
		achievementData[24] = NewAchievement(24, "Guardian", "Block 500 attacks.", (int)E.AchievementType.BlockCount, -1, 500, 6, 15, 1);
		achievementData[25] = NewAchievement(25, "Globetrotter", "Travel 100,000m.", 0, -1, 100000, 6, 18, 1);
		achievementData[26] = NewAchievement(26, "Bat Catcher", "Defeat 100 bats.", 4, (int)E.Enemies.Bat, 100, 3, -1, 10);
		achievementData[27] = NewAchievement(27, "Ghost Buster", "Defeat 100 ghosts.", 4, (int)E.Enemies.Ghost, 100, 3, -1, 10);
		achievementData[28] = NewAchievement(28, "Giant Killer", "Defeat 50 ogres.", 4, (int)E.Enemies.Ogre, 50, 5, -1, 5);
		achievementData[29] = NewAchievement(29, "Legendary Road", "Travel 20,000m in Hero mode.", 9, -1, 20000, 6, 17, 1);
		achievementData[30] = NewAchievement(30, "Spell Weaver", "Cast 5,000 spells.", 2, -1, 5000, 6, 16, 1);
		achievementData[31] = NewAchievement(31, "Iron Wall", "Block 2,000 attacks.", (int)E.AchievementType.BlockCount, -1, 2000, 4, -1, 50);
		achievementData[32] = NewAchievement(32, "Big Spender", "Visit the epic shop.", 19, -1, 1, 0, -1, 100);
	}

	/// <summary>
	/// Static and without side effects: it only shapes one definition and leaves storing it in the
	/// array to the constructor.
	/// </summary>
	private static AchievementDef NewAchievement(int id, string name, string desc, int goalType, int goalId, int goalQuantity, int rewardType, int rewardId, int rewardQuantity)
	{
		AchievementDef def = new AchievementDef();
		def.id = id;
		def.name = name;
		def.desc = desc;
		def.SetGoal(goalType, goalId, goalQuantity);
		def.SetReward(rewardType, rewardId, rewardQuantity);
		// All three names are built from the id alone. Id 7 gives the icon "achievementIcon_7" and
		// the same "achievement_7" for both iOS and Android, so the two platform keys never
		// differ.
		def.iconName = "achievementIcon_" + id;
		def.achievementId_IOS = "achievement_" + id;
		def.achievementId_Android = "achievement_" + id;
		return def;
	}
}
