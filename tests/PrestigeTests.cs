using System;
using UnityEngine;
using Xunit;
using static TestGame;

public class PrestigeTests
{
    // Boots, sets the player up and opens the player panel on the prestige tab.
    static CmpPrestige OpenPrestigeTab(Action<PlayerDef> player)
    {
        Boot();
        player(Player);
        ShowTab(E.PlayerTabs.Prestige);
        return Game.UI.panelPlayer.GetComponentInChildren<CmpPrestige>();
    }

    // From the legend level, the legend button opens the legend popup; its yes asks again,
    // and the second yes makes the player the next Legend: the perk points (a tenth of the level)
    // are added and the character starts over, keeping key items, epic coins and perks; the
    // complete popup shows the new level. Below the legend level the button isn't shown.
    [Fact]
    public void LegendButtonConfirmsTwiceAndStartsTheCharacterOver()
    {
        CmpPrestige tab = OpenPrestigeTab(p =>
        {
            p.level = GameDetails.legendMinLevel;
            PM.IncreaseCurrency(E.Currency.Gold, 900);
            PM.IncreaseCurrency(E.Currency.Epic, 7);
            p.KeyItemInfo.keyItemLevels[13] = p.KeyItemInfo.keyItems[13] = 1;
            p.LegendInfo.perkLevels[0] = 1;
            p.ownedGear[9] = true;
            p.ownedSkills[0] = 3;
            p.ownedSpells[1] = 2;
            p.PetInfo.petLevels[0] = 2;
        });
        Assert.Contains("5", Text(tab, "containerLegend/buttonLegend/labelLegend"));

        Click(tab, "containerLegend/buttonLegend");
        GameObject legend = Game.PopupM.GetActivePopup();
        Step();
        Assert.Equal("1:5", Text(legend, "containerBG/labelDesc"));
        Click(legend, "containerBG/buttonYes");
        Assert.Equal(0, Player.LegendInfo.legendLevel);
        Confirm();

        Assert.Equal(1, Player.LegendInfo.legendLevel);
        Assert.Equal(5, Player.LegendInfo.perkPoints);
        Assert.Equal(1, Player.level);
        Assert.Equal(0, Player.CurrencyGold);
        Assert.False(Player.ownedGear[9]);
        Assert.Equal(0, Player.ownedSkills[0]);
        Assert.Equal(0, Player.ownedSpells[1]);
        Assert.Equal(0, Player.PetInfo.petLevels[0]);
        Assert.Equal(7, Player.CurrencyEpicCoins);
        Assert.Equal(1, Player.KeyItemInfo.keyItems[13]);
        Assert.Equal(1, Player.LegendInfo.perkLevels[0]);
        GameObject complete = Game.PopupM.GetActivePopup();
        Assert.Equal("1", Text(complete, "containerBG/labelLevel"));
        Assert.False(legend);
        Step(20); // the complete popup's flash

        Game.PopupM.RemoveActivePopup();
        tab.UpdateInfo();
        Assert.False(Active(tab, "containerLegend/buttonLegend"));
    }

    // The perk button buys the selected perk's next level with perk points; a perk cell
    // selects its perk; a perk above the legend level, a maxed perk or one the player can't pay
    // for gets no level.
    [Fact]
    public void PerkButtonBuysLevelsOfTheSelectedPerk()
    {
        CmpPrestige tab = OpenPrestigeTab(p => { p.LegendInfo.legendLevel = 1; p.LegendInfo.perkPoints = 4; });
        LegendInfo legend = Player.LegendInfo;

        Click(tab, "containerPerkInfo/buttonPerk"); // Toughness, 1 point a level
        Assert.Equal(1, legend.perkLevels[0]);
        Assert.Equal(3, legend.perkPoints);
        Assert.Equal("Lv. 1/5", Text(tab, "containerPerkInfo/labelLevel"));

        tab.transform.Find("containerPerks/panelGrid").GetChild(2).GetComponent<ButtonNGUI>().OnClick(); // Fortune needs Legend 2
        Assert.Equal("Fortune", Text(tab, "containerPerkInfo/labelName"));
        Assert.False(Active(tab, "containerPerkInfo/buttonPerk"));
        Game.PrestigeM.AddPerkLevel(2);
        Assert.Equal(0, legend.perkLevels[2]);
        legend.perkLevels[1] = 5; // Might at max
        Game.PrestigeM.AddPerkLevel(1);
        Assert.Equal(5, legend.perkLevels[1]);
        Assert.Equal(3, legend.perkPoints);

        legend.legendLevel = 3;
        legend.perkPoints = 1;
        Game.PrestigeM.AddPerkLevel(3); // Arcana costs 2
        Assert.Equal(0, legend.perkLevels[3]);
        Assert.Equal(1, legend.perkPoints);
    }

    // The legend bonus popup shows the bonuses won, the next one, and hides the rest.
    [Fact]
    public void LegendBonusPopupShowsWonNextAndHiddenBonuses()
    {
        Boot();
        Player.LegendInfo.legendLevel = 2;
        PopupLegendBonus popup = Game.PopupM.SetActivePopup(E.PopupList.LegendBonus).GetComponent<PopupLegendBonus>();
        popup.Initialize();
        popup.SetContent();

        Assert.Equal(LegendBonusData.BonusDefs[1].desc, Text(popup, "parentItems/item1/labelDesc"));
        Assert.Equal("[00FF00]Next:[-] " + LegendBonusData.BonusDefs[2].desc, Text(popup, "parentItems/item2/labelDesc"));
        Assert.Equal("???", Text(popup, "parentItems/item3/labelDesc"));
        Assert.Equal("4", Text(popup, "parentItems/item3/spriteItem/labelItem"));
    }
}
