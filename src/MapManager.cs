using UnityEngine;

/// <summary>
/// World map nodes and prizes. Node statuses and collected prizes are kept in the current player's
/// MapInfo; the nodes are MapNodeData rows and the prizes PrizeData rows, both indexed by id.
/// </summary>
public class MapManager
{
    public MapManager()
    {
    }

    private MapInfo CurMapInfo
    {
        get { return Game.PlayerM.CurPlayer.MapInfo; }
    }

    public MapNodeDef GetMapNodeByID(int id)
    {
        return Utils.GetByID(Game.Data.mapNodeData.mapData, id, "map node");
    }

    public int GetNodeStatus(int id)
    {
        return CurMapInfo.nodeStatus[id];
    }

    /// <summary>
    /// Saves at once. MapInfo keeps a mastery status (2 or more) when a plain finish (1) comes in.
    /// </summary>
    public void SetNodeStatus(int id, int status)
    {
        CurMapInfo.SetNodeStatus(id, status);
    }

    /// <summary>
    /// {enabled nodes, enabled nodes done (status 1 or more)}, less the dungeon's node, which no
    /// run on the map finishes.
    /// </summary>
    public int[] GetCompleteCount()
    {
        int total = 0;
        int complete = 0;
        MapNodeDef[] nodes = Game.Data.mapNodeData.mapData;
        for (int i = 0; i < nodes.Length; i++)
        {
            if (nodes[i] == null || !nodes[i].enabled || nodes[i].nodeType == E.NodeType.Dungeon)
            {
                continue;
            }

            total++;
            if (GetNodeStatus(nodes[i].id) >= 1)
            {
                complete++;
            }
        }

        return new int[] { total, complete };
    }

    /// <summary>
    /// The furthest node along the map path that the player has opened, or null when none is open.
    /// </summary>
    public MapNodeDef GetLatestNode()
    {
        MapNodeDef latest = null;
        for (int i = 0; i < GameDetails.mapNodePath.Length; i++)
        {
            MapNodeDef node = GetMapNodeByID(GameDetails.mapNodePath[i]);
            if (node != null && node.GetIsUnlocked())
            {
                latest = node;
            }
        }

        return latest;
    }

    /// <summary>
    /// Opens the popup for the node's type; a dungeon node opens the daily dungeon.
    /// </summary>
    public void DoNodeAction(MapNodeDef node)
    {
        GameObject popup = null;
        switch (node.nodeType)
        {
            case E.NodeType.Battle:
                popup = Game.PopupM.SetActivePopup(E.PopupList.NodeBattle);
                popup.GetComponent<PopupNodeBattle>().SetValue(node);
                break;
            case E.NodeType.Challenge:
                popup = Game.PopupM.SetActivePopup(E.PopupList.NodeChallenge);
                popup.GetComponent<PopupNodeChallenge>().SetValue(node);
                break;
            case E.NodeType.Minigame:
                // The minigame popup is the challenge popup without the rule list.
                popup = Game.PopupM.SetActivePopup(E.PopupList.NodeMinigame);
                popup.GetComponent<PopupNodeChallenge>().SetValue(node);
                break;
            case E.NodeType.Endless:
                popup = Game.PopupM.SetActivePopup(E.PopupList.NodeEndless);
                popup.GetComponent<PopupNodeEndless>().SetValue(node);
                break;
            case E.NodeType.Story:
                popup = Game.PopupM.SetActivePopup(E.PopupList.NodeStory);
                popup.GetComponent<PopupNodeStory>().SetValue(node);
                break;
            case E.NodeType.Shop:
                popup = Game.PopupM.SetActivePopup(E.PopupList.NodeMerchant);
                popup.GetComponent<PopupNodeMerchant>().SetValue(node);
                break;
            case E.NodeType.Gamemode:
                // A game mode node has no popup: its mode starts at once.
                Game.StartGame(Game.Data.gameModes.gameModeData[node.subTypeID], node);
                break;
            case E.NodeType.Dungeon:
                PopupManager.ShowDungeonPopup(DungeonPopupType.Main);
                break;
        }
    }

    /// <summary>
    /// Announces the use items the player has found at this node (its events already picked up).
    /// </summary>
    public void CheckForFoundItem(MapNodeDef node)
    {
        if (node.eventTriggers == null)
        {
            return;
        }

        for (int i = 0; i < node.eventTriggers.Length; i++)
        {
            EventDef eventDef = Game.Data.events.eventData[node.eventTriggers[i].eventId];
            if (eventDef.eventContents == null || !Game.PlayerM.HasEventTriggered(eventDef.id))
            {
                continue;
            }

            for (int j = 0; j < eventDef.eventContents.Length; j++)
            {
                if (eventDef.eventContents[j].eventContent == E.EventContents.Item)
                {
                    Game.UI.ShowItemFound(Game.UseItemM.GetItemById(eventDef.eventContents[j].id));
                }
            }
        }
    }

    public PrizeDef GetPrizeDefByID(int id)
    {
        PrizeDef[] prizes = Game.Data.prizeData.data;
        if (id >= 0 && id < prizes.Length)
        {
            return prizes[id];
        }

        return null;
    }

    public bool GetPrizeCollected(int prizeId)
    {
        return CurMapInfo.prizesCollected[prizeId] > 0;
    }

    /// <summary>
    /// Index in the node's prize list of the first prize not collected yet, or -1 when all are (or
    /// the node has none).
    /// </summary>
    public int GetNextPrizeIndex(int nodeId)
    {
        MapNodeDef node = GetMapNodeByID(nodeId);
        if (node == null || node.mapNodePrizes == null)
        {
            return -1;
        }

        for (int i = 0; i < node.mapNodePrizes.Length; i++)
        {
            if (!GetPrizeCollected(node.mapNodePrizes[i]))
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// After a run on the node: when the score reaches the next prize's scoreRequired, that prize
    /// (one per run) is awarded with its popup. Returns whether one was.
    /// </summary>
    public bool CheckNodePrize(MapNodeDef node)
    {
        PrizeDef prize = node.GetNextPrizeDef();
        if (prize == null || Game.PlayerM.GetScore() < prize.scoreRequired)
        {
            return false;
        }

        return AwardPrize(prize.id);
    }

    /// <summary>
    /// A challenge or minigame run that earned no node prize gets a consolation chest: the tier
    /// is the first row of scoreNeeded whose score the run stayed below, or the last row. The
    /// chest popup awards the prize when it is opened. Returns whether the chest was shown.
    /// </summary>
    public bool CheckForConsolationPrize(MapNodeDef node)
    {
        if (node.scoreNeeded == null)
        {
            return false;
        }

        int score = Game.PlayerM.GetScore();
        int lastTier = node.scoreNeeded.GetLength(0) - 1;
        int tier = 0;
        while (tier < lastTier && score >= node.scoreNeeded[tier, 0])
        {
            tier++;
        }

        PrizeDef prize = GetPrizeDefByID(node.scoreNeeded[tier, 1]);
        if (prize == null)
        {
            return false;
        }

        GameObject popup = Game.PopupM.SetActivePopup(E.PopupList.ConsolationPrize);
        popup.GetComponent<PopupConsolationPrize>().SetValue(prize, tier);
        return true;
    }

    /// <summary>
    /// Gives the prize to the manager that owns its kind, marks it collected and saves. With
    /// fromPresent the prize popup shows it; callers that show their own chest or popup pass
    /// false. Returns false for an unknown prize.
    /// </summary>
    public bool AwardPrize(int prizeId, bool fromPresent = true)
    {
        PrizeDef prize = GetPrizeDefByID(prizeId);
        if (prize == null)
        {
            Game.LogError("[MapManager] That prize doesn't exist .. Id: " + prizeId);
            return false;
        }

        int value = (int)prize.prizeValue;
        switch (prize.prizeType)
        {
            case PrizeTypes.Gold:
                Game.PlayerM.IncreaseCurrency(E.Currency.Gold, value);
                break;
            case PrizeTypes.EpicCoins:
                Game.PlayerM.IncreaseCurrency(E.Currency.Epic, value);
                break;
            case PrizeTypes.PetOrbs:
                Game.PlayerM.IncreaseCurrency(E.Currency.Orbs, value);
                break;
            case PrizeTypes.ChallengeTickets:
                Game.PlayerM.IncreaseCurrency(E.Currency.Tickets, value);
                break;
            case PrizeTypes.XP:
                Game.PlayerM.ModifyXP(value);
                break;
            case PrizeTypes.Gear:
                Game.GearM.BoughtGear(Game.GearM.GetGearByID(value), false);
                break;
            case PrizeTypes.Spell:
                Game.SpellM.AcquiredSpell(Game.SpellM.GetSpellById(value));
                break;
            case PrizeTypes.Item:
                UseItemDef item = Game.UseItemM.GetItemById(value);
                for (int i = 0; i < prize.quantity; i++)
                {
                    Game.UseItemM.BoughtItem(item);
                }
                break;
            case PrizeTypes.KeyItem:
                Game.KeyItemM.AddKeyItemLevel(value, false);
                break;
            case PrizeTypes.Pet:
                // An owned pet goes up a level instead.
                if (Game.PetM.GetPetByID(value).GetLevel() == 0)
                {
                    Game.PetM.BuyPet(value, false);
                }
                else
                {
                    Game.PetM.AddPetLevel(value, false);
                }
                break;
            case PrizeTypes.SpecialUnlock:
                Game.PlayerM.CurPlayer.specialUnlocks[value] = 1;
                break;
            default:
                Game.LogError("[MapManager] Prize type not handed out: " + prize.prizeType);
                break;
        }

        CurMapInfo.prizesCollected[prizeId] = 1;
        SaveDataManager.SavePlayerData();

        if (fromPresent)
        {
            GameObject popup = Game.PopupM.SetActivePopup(E.PopupList.Prize);
            popup.GetComponent<PopupPrize>().SetValue(prize);
        }

        return true;
    }
}
