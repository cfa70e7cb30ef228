using System;
using UnityEngine;

/// <summary>
/// The player's single quest (PlayerDef.curQuest), made from a QuestData template. Its target
/// grows by the template's growth for every quest already completed.
/// </summary>
public class QuestManager
{
    public QuestManager()
    {
    }

    /// <summary>
    /// Null when the player has no quest.
    /// </summary>
    public QuestDef GetQuest()
    {
        return Game.PlayerM.CurPlayer.curQuest;
    }

    /// <summary>
    /// Gives the player a new quest at random when none is held, or always with forceNew.
    /// </summary>
    public void CreateQuest(bool forceNew = false)
    {
        PlayerDef player = Game.PlayerM.CurPlayer;
        if (player.curQuest != null && !forceNew)
        {
            return;
        }

        QuestDef[] quests = Game.Data.quests.questData;
        QuestDef template = quests[UnityEngine.Random.Range(0, quests.Length)];
        // Example: target 500 with growth 100 after 3 completed quests gives 800.
        int completed = (int)player.statsOverall[(int)E.StatsOverall.QuestsComplete];
        float target = template.questValue + template.questValueGrowth * completed;

        QuestDef quest = new QuestDef(template.name, template.desc, template.questType, target, template.questValueGrowth);
        quest.SetReward(template.rewardType, (int)template.rewardValue);
        player.curQuest = quest;

        SaveDataManager.SavePlayerData();
    }

    /// <summary>
    /// The description with "[value]" replaced by the quest's target.
    /// </summary>
    public string GetQuestDesc()
    {
        QuestDef quest = GetQuest();
        if (quest == null)
        {
            return string.Empty;
        }

        return quest.desc.Replace("[value]", "[4CFF4C]" + quest.questValue.ToString() + "[-]");
    }

    /// <summary>
    /// Progress as a fraction of the target, 0 to 1; 1 means complete. 0 without a quest.
    /// </summary>
    public float GetQuestProgress()
    {
        QuestDef quest = GetQuest();
        if (quest == null || quest.questValue <= 0)
        {
            return 0f;
        }

        return Mathf.Clamp01(quest.questProgress / quest.questValue);
    }

    /// <summary>
    /// Counts value toward the quest when it is of questType. Distance quests are for a single
    /// run, so they keep the best run; the others add up.
    /// </summary>
    public void UpdateQuestProgress(float value, int questType)
    {
        QuestDef quest = GetQuest();
        if (quest == null || quest.questType != questType)
        {
            return;
        }

        if (questType == (int)E.QuestType.Distance)
        {
            quest.questProgress = Mathf.Max(quest.questProgress, value);
        }
        else
        {
            quest.questProgress += value;
        }
        quest.questProgress = Mathf.Min(quest.questProgress, quest.questValue);
    }

    public string GetRewardText()
    {
        QuestDef quest = GetQuest();
        if (quest == null)
        {
            return string.Empty;
        }

        string currency;
        switch ((E.Currency)quest.rewardType)
        {
            case E.Currency.Epic:
                currency = "Epic Coins";
                break;
            case E.Currency.Tickets:
                currency = "Challenge Tickets";
                break;
            case E.Currency.Orbs:
                currency = "Pet Orbs";
                break;
            case E.Currency.Perks:
                currency = "Perk Points";
                break;
            default:
                currency = "Gold";
                break;
        }

        return "You earned [4CFF4C]" + quest.rewardValue.ToString() + "[-] " + currency + "!";
    }

    /// <summary>
    /// Pays a completed quest's reward and clears it, so the next CreateQuest gives a new one.
    /// </summary>
    public void Reward()
    {
        QuestDef quest = GetQuest();
        if (quest == null || GetQuestProgress() < 1f)
        {
            return;
        }

        PlayerDef player = Game.PlayerM.CurPlayer;
        Game.PlayerM.IncreaseCurrency((E.Currency)quest.rewardType, (int)quest.rewardValue);
        player.statsOverall[(int)E.StatsOverall.QuestsComplete]++;
        player.curQuest = null;

        SaveDataManager.SavePlayerData();
    }

    /// <summary>
    /// Opens the quest popup, which fills itself in; callback runs when it closes.
    /// </summary>
    public void ShowQuestPopup(Action callback)
    {
        Game.PopupM.SetActivePopup(E.PopupList.Quest, true, false, callback);
    }
}
