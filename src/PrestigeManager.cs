using UnityEngine;

/// <summary>
/// Becoming a Legend: from GameDetails.legendMinLevel the player can start over for perk points
/// and the next legend level bonus. Perks are PerkData rows; the saved state is the current
/// player's LegendInfo.
/// </summary>
public class PrestigeManager
{
    /// <summary>
    /// Player levels per perk point earned by a Legend.
    /// </summary>
    private const int kLevelsPerPerkPoint = 10;

    public PrestigeManager()
    {
    }

    /// <summary>
    /// Sum of the legend level bonuses the player has unlocked for this attribute: legend level n
    /// unlocks LegendBonusData entries 0 to n - 1.
    /// </summary>
    public static float GetBonusValue(E.Attribs attrib)
    {
        float value = 0f;
        int unlocked = Mathf.Min(Game.PlayerM.CurPlayer.LegendInfo.legendLevel, LegendBonusData.BonusDefs.Length);
        for (int i = 0; i < unlocked; i++)
        {
            if (LegendBonusData.BonusDefs[i].attrib == attrib)
            {
                value += LegendBonusData.BonusDefs[i].value;
            }
        }

        return value;
    }

    public PerkDef GetPerkByID(int id)
    {
        return Utils.GetByID(Game.Data.perkData.data, id, "perk");
    }

    /// <summary>
    /// Buys the next level of an unlocked perk that isn't maxed, when the player has the points.
    /// </summary>
    public void AddPerkLevel(int id)
    {
        PerkDef perk = GetPerkByID(id);
        if (!perk.IsUnlocked || perk.IsMaxed || !Game.PlayerM.HasCurrency(E.Currency.Perks, perk.GetCost()))
        {
            return;
        }

        Game.PlayerM.DecreaseCurrency(E.Currency.Perks, perk.GetCost());
        Game.PlayerM.CurPlayer.LegendInfo.perkLevels[id]++;
        SaveDataManager.SavePlayerData();
    }

    /// <summary>
    /// What the player's perk levels add to the attribute.
    /// </summary>
    public float GetAttribValue(E.Attribs attrib)
    {
        float value = 0f;
        PerkDef[] perks = Game.Data.perkData.data;
        for (int i = 0; i < perks.Length; i++)
        {
            int level = perks[i].GetLevel();
            if (level == 0)
            {
                continue;
            }

            for (int j = 0; j < perks[i].attribs.Length; j++)
            {
                if (perks[i].attribs[j] == attrib)
                {
                    value += perks[i].values[j, level];
                }
            }
        }

        return value;
    }

    /// <summary>
    /// Perk points a Legend now would give: none below legendMinLevel, then one for every
    /// kLevelsPerPerkPoint player levels (level 50 gives 5).
    /// </summary>
    public int GetPotentialPerkPoints()
    {
        int level = Game.PlayerM.CurPlayer.level;
        if (level < GameDetails.legendMinLevel)
        {
            return 0;
        }

        return level / kLevelsPerPerkPoint;
    }

    /// <summary>
    /// Becomes the next Legend: the perk points and legend level are added, then the character
    /// starts over (level, xp, skills, gold, tickets, gear, spells, items, pets and orbs, the map
    /// and the quest) keeping its key items, epic coins, perks and its records (stats, best
    /// scores, achievements, tips, story events, purchases).
    /// </summary>
    public void Prestige()
    {
        int points = GetPotentialPerkPoints();
        PlayerDef player = Game.PlayerM.CurPlayer;
        LegendInfo legendInfo = player.LegendInfo;

        ServerManager.ReportMetric(E.MetricType.PlayerLegendLevel, legendInfo.legendLevel + 1);
        ServerManager.ReportMetric(E.MetricType.PlayerLegendAtLevel, player.level);

        legendInfo.legendLevel++;
        Game.PlayerM.IncreaseCurrency(E.Currency.Perks, points);

        // A new character supplies the starting values.
        PlayerDef fresh = new PlayerDef();
        player.level = fresh.level;
        player.xp = fresh.xp;
        player.skillPoints = fresh.skillPoints;
        player.skillPointsBonus = fresh.skillPointsBonus;
        player.Internal_SetCurrencyGold(fresh.CurrencyGold);
        player.Internal_SetCurrencyChallengeTickets(fresh.CurrencyChallengeTickets);
        player.curQuest = null;
        player.curGear = fresh.curGear;
        player.ownedGear = fresh.ownedGear;
        player.legendaryGearLevels = fresh.legendaryGearLevels;
        player.staticAttribs = fresh.staticAttribs;
        player.ownedSkills = fresh.ownedSkills;
        player.curUseItems = fresh.curUseItems;
        player.ownedUseItems = fresh.ownedUseItems;
        player.curSpells = fresh.curSpells;
        player.ownedSpells = fresh.ownedSpells;
        player.PetInfo = fresh.PetInfo;
        player.MapInfo = fresh.MapInfo;

        SaveDataManager.SavePlayerData();
        Game.UI.UpdatePlayerHeader();

        GameObject popup = Game.PopupM.SetActivePopup(E.PopupList.LegendComplete);
        popup.GetComponent<PopupLegendComplete>().SetContents(legendInfo.legendLevel, points);
    }

    /// <summary>
    /// Debug: back to no legend level, perk points or perk levels.
    /// </summary>
    public void ResetPrestige()
    {
        LegendInfo legendInfo = Game.PlayerM.CurPlayer.LegendInfo;
        legendInfo.legendLevel = 0;
        legendInfo.legendXP = 0;
        legendInfo.perkPoints = 0;
        for (int i = 0; i < legendInfo.perkLevels.Count; i++)
        {
            legendInfo.perkLevels[i] = 0;
        }

        SaveDataManager.SavePlayerData();
    }
}
