using UnityEngine;

/// <summary>
/// A world map node. Its status lives in the current player's MapInfo.nodeStatus[id]: 0 not yet
/// done, 1 done (a story read, a battle won), 2 to 6 the mastery steps of a battle node.
/// </summary>
public class MapNodeDef {

	public int id;
	public string name;
	public string desc;
	public E.NodeType nodeType;
	public bool enabled;
	// Status written over the saved one each time MapInfo initialises; 0 leaves the saved one.
	public int defaultStatus;

	// The node that must be done (status 1 or more) before this one opens; -1 is always open.
	public int unlockNodeID;
	// Title and body of the message shown when a locked node is tapped.
	public string[] lockedText;
	public bool isSecret;
	public bool isHidden;

	// Game mode ids (GameModeData) of the node's normal and master runs; -1 for no master run.
	public int subTypeID;
	public int subTypeIDMaster;
	public bool isBossBattle;
	public string areaName;
	public int areaSprite;

	// Map sprite; with spriteChanges the status is added as "_0" to "_2" ("_6" when mastered).
	public string spriteName;
	public bool spriteChanges;
	// Height above the node where the map arrow bobs.
	public float spriteOffset;

	// Challenge and minigame nodes
	public string challengeIcon;
	public int challengeTicketCost;
	// Prize ids in the order they are earned, each with its PrizeDef.scoreRequired.
	public int[] mapNodePrizes;
	// Consolation chests, one row per tier 0 to 4: {score below which the tier is given, prize id}.
	// A score past every bound earns tier 4, whose bound is unused.
	public int[,] scoreNeeded;

	// Merchant nodes: item ids on sale, one list per E.ShopItemTypes value.
	public int[][] mapShopInfo;

	public MapNodeTipInfo[] mapNodeTipInfo;
	public EventTrigger[] eventTriggers;

	public MapNodeDef(int _id, string _name, E.NodeType _nodeType, string _spriteName, int _unlockNodeID = -1)
	{
		id = _id;
		name = _name;
		nodeType = _nodeType;
		spriteName = _spriteName;
		unlockNodeID = _unlockNodeID;

		desc = string.Empty;
		enabled = true;
		defaultStatus = 0;
		lockedText = new string[] {"Locked", "Finish the nodes before this one to open it."};
		isSecret = false;
		isHidden = false;
		subTypeID = -1;
		subTypeIDMaster = -1;
		isBossBattle = false;
		areaName = string.Empty;
		areaSprite = 0;
		spriteChanges = false;
		spriteOffset = 30f;
		challengeIcon = string.Empty;
		challengeTicketCost = 0;
		mapNodePrizes = null;
		scoreNeeded = null;
		mapShopInfo = null;
		mapNodeTipInfo = null;
		eventTriggers = null;
	}

	public int GetStatus()
	{
		return Game.PlayerM.CurPlayer.MapInfo.nodeStatus[id];
	}

	public bool GetIsUnlocked()
	{
		if (!enabled)
		{
			return false;
		}
		return unlockNodeID == -1 || Game.PlayerM.CurPlayer.MapInfo.nodeStatus[unlockNodeID] >= 1;
	}

	/// <summary>
	/// The first of the node's prizes the player has not collected yet, or null once all are.
	/// </summary>
	public PrizeDef GetNextPrizeDef()
	{
		if (mapNodePrizes != null)
		{
			for (int i = 0; i < mapNodePrizes.Length; i++)
			{
				if (Game.PlayerM.CurPlayer.MapInfo.prizesCollected[mapNodePrizes[i]] == 0)
				{
					return Game.Data.prizeData.data[mapNodePrizes[i]];
				}
			}
		}
		return null;
	}
}
