/*
 * Builds the eight map node definitions, each at the slot equal to its id. For each node it fills
 * only the fields that node's type uses. Battles get sub type ids, area, sprite and tips; the shop
 * gets its stock lists; the challenge and the minigame get a ticket cost, prizes and score rows.
 * All the work happens in the constructor.
 */
using UnityEngine;

public class MapNodeData
{
	/// <summary>
	/// Indexed by node id (ButtonNode.nodeID, MapInfo.nodeStatus). GameDetails.mapNodePath lists
	/// the nodes in the order the map path runs.
	/// </summary>
	public MapNodeDef[] mapData = new MapNodeDef[8];

	public MapNodeData()
	{
		mapData[0] = new MapNodeDef(0, "Endless Road", E.NodeType.Endless, "nodeEndless");
		mapData[0].desc = "Dash as far as you can! Areas loop forever and the monsters grow stronger each time.";
		// Sub type ids run from 0 to 7 and each is used once. The endless node and both battles
		// pair a subTypeID with a subTypeIDMaster one higher (0/1, 2/3, 4/5). The challenge and
		// the minigame set only 6 and 7.
		mapData[0].subTypeID = 0;
		// The hero mode run.
		mapData[0].subTypeIDMaster = 1;

		mapData[1] = new MapNodeDef(1, "A Hero Sets Out", E.NodeType.Story, "nodeStory");
		mapData[1].desc = "The Goblin King's gobs are raiding the hills. Someone has to stop them...";

		// From here on, the fifth constructor argument is always the id of the node that
		// lockedText asks the player to finish first: 1 for this node, 2 for nodes 3 and 4, and 4
		// for nodes 5 to 7.
		mapData[2] = new MapNodeDef(2, "Goblin Hills", E.NodeType.Battle, "nodeBattle", 1);
		mapData[2].desc = "Clear the hills of goblins.";
		mapData[2].lockedText = new string[] {"Locked", "Read \"A Hero Sets Out\" first."};
		mapData[2].subTypeID = 2;
		mapData[2].subTypeIDMaster = 3;
		mapData[2].areaName = "Goblin Hills";
		mapData[2].areaSprite = 0;
		mapData[2].spriteChanges = true;
		mapData[2].mapNodeTipInfo = new MapNodeTipInfo[] {new MapNodeTipInfo("Tap the left side of the screen to block!", 5f, "popUp_jebTip")};

		mapData[3] = new MapNodeDef(3, "Traveling Merchant", E.NodeType.Shop, "nodeShop", 2);
		mapData[3].desc = "Greetings, hero! Care to see my wares?";
		mapData[3].lockedText = new string[] {"Locked", "Win the battle in the Goblin Hills first."};
		// One entry per E.ShopItemTypes value below COUNT. Categories that sell nothing get an
		// empty array rather than null, so only the Item list holds anything: three E.UseItemTypes
		// ids.
		mapData[3].mapShopInfo = new int[(int)E.ShopItemTypes.COUNT][];
		mapData[3].mapShopInfo[(int)E.ShopItemTypes.Gear] = new int[0];
		mapData[3].mapShopInfo[(int)E.ShopItemTypes.Item] = new int[] {(int)E.UseItemTypes.HPPotion, (int)E.UseItemTypes.ManaPot, (int)E.UseItemTypes.Elixir};
		mapData[3].mapShopInfo[(int)E.ShopItemTypes.Spell] = new int[0];
		mapData[3].mapShopInfo[(int)E.ShopItemTypes.KeyItem] = new int[0];
		mapData[3].mapShopInfo[(int)E.ShopItemTypes.Pet] = new int[0];

		mapData[4] = new MapNodeDef(4, "Goblin King", E.NodeType.Battle, "nodeBoss", 2);
		mapData[4].desc = "The Goblin King waits in his lair.";
		mapData[4].lockedText = new string[] {"Locked", "Win the battle in the Goblin Hills first."};
		mapData[4].subTypeID = 4;
		mapData[4].subTypeIDMaster = 5;
		// Node 4 is the only node marked as a boss battle.
		mapData[4].isBossBattle = true;
		mapData[4].areaName = "Goblin Hills";
		mapData[4].areaSprite = 0;
		mapData[4].spriteChanges = true;
		mapData[4].mapNodeTipInfo = new MapNodeTipInfo[] {new MapNodeTipInfo("Bosses hit hard. Block their big attacks!", 5f, "popUp_jebTip")};

		mapData[5] = new MapNodeDef(5, "Trial of Strength", E.NodeType.Challenge, "nodeChallenge", 4);
		mapData[5].desc = "No blocking, and every hit hurts twice as much. How far can you get?";
		mapData[5].lockedText = new string[] {"Locked", "Defeat the Goblin King first."};
		mapData[5].subTypeID = 6;
		mapData[5].challengeIcon = "challengeIcon_0";
		mapData[5].challengeTicketCost = 1;
		mapData[5].mapNodePrizes = new int[] {4, 5, 6};
		// A 5 by 2 array. The first column rises from 100 to 400 and the last row holds 0. The
		// second column, 11 to 15, is repeated unchanged in the minigame's table below.
		mapData[5].scoreNeeded = new int[,] { {100, 11}, {200, 12}, {300, 13}, {400, 14}, {0, 15} };

		mapData[6] = new MapNodeDef(6, "Target Range", E.NodeType.Minigame, "nodeMinigame", 4);
		mapData[6].desc = "Hit as many targets as you can before time runs out!";
		mapData[6].lockedText = new string[] {"Locked", "Defeat the Goblin King first."};
		mapData[6].subTypeID = 7;
		mapData[6].challengeIcon = "challengeIcon_minigame";
		mapData[6].challengeTicketCost = 1;
		mapData[6].mapNodePrizes = new int[] {8, 9, 10};
		mapData[6].scoreNeeded = new int[,] { {2, 11}, {4, 12}, {6, 13}, {8, 14}, {0, 15} };

		// The daily dungeon, off the map path (GameDetails.mapNodePath).
		mapData[7] = new MapNodeDef(7, "Daily Dungeon", E.NodeType.Dungeon, "nodeDungeon", 4);
		// Unlike every other node, this one sets no desc and no sub type id.
		mapData[7].lockedText = new string[] {"Locked", "Defeat the Goblin King first."};
	}
}
