using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

/// <summary>
/// The screens the shop, item and attribute buttons act through.
/// </summary>
public class ShopItemTests
{

    // Opens a popup as its shop button does and runs a frame so it fills itself (Start).
    static T Open<T>(E.PopupList popup)
    {
        T shop = Game.PopupM.SetActivePopup(popup).GetComponent<T>();
        Step();
        return shop;
    }

    // ---- Use items (HUD) ----

    // The item button uses the slot's item (one taken from the stock, its effect, the use
    // counted) and starts the slot's cooldown, during which it does nothing; the special item
    // button uses the dungeon item without touching the stock and starts its own cooldown.
    [Fact]
    public void HudItemButtonsUseItemsAndStartCooldowns()
    {
        Boot();
        Player.curUseItems[0] = 21; // Skill Point Potion: +1 skill point
        Player.ownedUseItems[21] = 2;
        PM.specialItemId = (int)E.UseItemTypes.MagicTicket; // +1 challenge ticket
        Player.ownedUseItems[(int)E.UseItemTypes.MagicTicket] = 1;
        Game.UI.ShowPanel(UIManager.Panels.HUD);
        PM.isAlive = true; // out in a run
        ButtonHUDUseItem slot = Find<ButtonHUDUseItem>("panelHUD/buttonItem0");
        ButtonHUDUseItem special = Find<ButtonHUDUseItem>("panelHUD/buttonSpecial");
        int points = Player.skillPoints, tickets = Player.CurrencyChallengeTickets;

        slot.OnClick();
        Assert.Equal(1, Player.ownedUseItems[21]);
        Assert.Equal(points + 1, Player.skillPoints);
        Assert.Equal("1", Text(slot, "labelQuantity"));
        Assert.Equal(Game.UseItemM.GetItemCooldown(21), PM.GetCooldown(E.PlayerHUDActions.Item, 0));
        slot.OnClick(); // cooling down
        Assert.Equal(1, Player.ownedUseItems[21]);

        special.OnClick();
        Assert.Equal(tickets + 1, Player.CurrencyChallengeTickets);
        Assert.Equal(1, Player.ownedUseItems[(int)E.UseItemTypes.MagicTicket]);
        Assert.Equal(Game.UseItemM.GetItemCooldown((int)E.UseItemTypes.MagicTicket), PM.specialItemCooldown);
        Assert.Equal(2, Player.statsOverall[(int)E.StatsOverall.ItemsUsed]);
    }

    // An item found or won is added free; a bought one is charged in its currency.
    [Fact]
    public void BoughtItemAddsOneAndChargesOnlyPurchases()
    {
        Boot();
        PM.IncreaseCurrency(E.Currency.Gold, 100);
        PM.IncreaseCurrency(E.Currency.Epic, 15);
        UseItemDef potion = Game.UseItemM.GetItemById(0), ticket = Game.UseItemM.GetItemById(33); // 50 gold; 10 epic coins

        Game.UseItemM.BoughtItem(potion);
        Game.UseItemM.BoughtItem(potion, true);
        Game.UseItemM.BoughtItem(ticket, true);
        Assert.Equal(2, Player.ownedUseItems[(int)E.UseItemTypes.HPPotion]);
        Assert.Equal(1, Player.ownedUseItems[(int)E.UseItemTypes.MagicTicket]);
        Assert.Equal(50, Player.CurrencyGold);
        Assert.Equal(5, Player.CurrencyEpicCoins);
    }

    // ---- Gear shop ----

    static PopupShopGear OpenGearShop(int gold)
    {
        Boot();
        PM.IncreaseCurrency(E.Currency.Gold, gold);
        return Open<PopupShopGear>(E.PopupList.GearShop);
    }

    static int[] Listed(PopupShopGear shop)
    {
        return shop.gridIcons.Select(icon => icon.GetComponent<CmpShopGearIcon>().id).ToArray();
    }

    static void SwitchTab(PopupShopGear shop, int tab)
    {
        Find<ButtonSelectTab>("containerTabs/buttonTab" + tab, shop).OnClick();
        Step(); // the tab clears the grid, waits for the frame's end and fills it
    }

    static void SelectGear(PopupShopGear shop, int id)
    {
        shop.gridIcons.First(icon => icon.GetComponent<CmpShopGearIcon>().id == id).transform.Find("buttonSelect").GetComponent<ButtonSelectGear>().OnClick();
    }

    // Each tab lists its gear (type and currency, by required level), opening on the gear
    // worn; a cell shows its gear; the epic tab's first visit shows its tip and counts for the
    // achievement; the legendary tab lists the dungeon gear, not buyable.
    [Fact]
    public void GearShopTabsListTheirGearAndShowTheSelected()
    {
        Boot();
        ShowTab(E.PlayerTabs.Character);
        Click(null, "panelPlayer/containerMain/containerActive/cmpPlayer/containerShops/buttonGear");
        Step();
        PopupShopGear shop = Popup("GearShop").GetComponent<PopupShopGear>();
        Assert.Equal(new[] { 0, 1, 2, 4, 3, 5, 6 }, Listed(shop));
        Assert.Equal("Wooden Sword", Text(shop, "containerInfo/cmpShopGearInfo/labelName"));

        SwitchTab(shop, 1);
        Assert.Equal(new[] { 8, 9, 10, 12, 11 }, Listed(shop));
        Assert.Equal("Cloth Tunic", Text(shop, "containerInfo/cmpShopGearInfo/labelName"));
        SelectGear(shop, 11);
        Assert.Equal("Plate Armor", Text(shop, "containerInfo/cmpShopGearInfo/labelName"));
        Assert.True(Active(shop.gridIcons[shop.selectedID], "spriteSelected"));
        Assert.Equal(11, shop.gridIcons[shop.selectedID].GetComponent<CmpShopGearIcon>().id);

        SwitchTab(shop, 2);
        Assert.Equal(new[] { 24, 14, 15, 16, 19, 17, 18 }, Listed(shop));
        SwitchTab(shop, 3);
        Assert.Equal(new[] { 7, 13, 20 }, Listed(shop));
        Assert.Equal("Epic Shop", Text(Game.PopupM.GetActivePopup(), "containerBG/labelTitle"));
        Assert.Equal(1, Player.achievementProgress[32]);
        Game.PopupM.RemoveActivePopup();

        SwitchTab(shop, 4);
        Assert.Equal(Enumerable.Range(120, 10).ToArray(), Listed(shop));
        Assert.False(Active(shop, "containerInfo/cmpShopGearInfo/buttonBuy"));
    }

    // Buying takes the gold, owns the gear and wears it in its slot; the same button then
    // unequips and equips it; short of gold nothing is bought; closing caches the attributes.
    [Fact]
    public void BuyGearButtonBuysEquipsUnequipsAndCloseCachesAttributes()
    {
        PopupShopGear shop = OpenGearShop(1000);
        SwitchTab(shop, 1);
        SelectGear(shop, 9); // Leather Armor: 600 gold
        ButtonBuyGear buy = Find<ButtonBuyGear>("containerInfo/cmpShopGearInfo/buttonBuy", shop);

        buy.OnClick();
        Assert.True(Player.ownedGear[9]);
        Assert.Equal(400, Player.CurrencyGold);
        Assert.Equal(9, Player.curGear[2].id);
        Assert.Equal("Unequip", Text(buy, "labelEquip"));
        buy.OnClick();
        Assert.Null(Player.curGear[2]);
        buy.OnClick();
        Assert.Equal(9, Player.curGear[2].id);

        SelectGear(shop, 10); // Chain Mail: 1800 gold
        buy.OnClick();
        Assert.False(Player.ownedGear[10]);
        Assert.Equal(400, Player.CurrencyGold);
        Assert.Equal("Need Gold", Title("Confirmation"));

        Find<ButtonShopGearClose>("buttonClose", shop).OnClick();
        Assert.Null(Game.PopupM.GetActivePopup());
        Assert.Equal(PM.GetAttribValue(E.Attribs.MaxHP), Player.staticAttribs[(int)E.Attribs.MaxHP]);
    }

    // Accessories fill slots 3 and 4, then replace slot 3. A legendary is equipped only after the
    // player confirms, and takes the place of the legendary worn before (one at a time); its
    // stats grow with its level.
    [Fact]
    public void AccessorySlotsAndOneLegendaryAtATime()
    {
        PopupShopGear shop = OpenGearShop(0);
        GearManager gear = Game.GearM;
        gear.EquipGear(gear.GetGearByID(14));
        gear.EquipGear(gear.GetGearByID(15));
        gear.EquipGear(gear.GetGearByID(16));
        Assert.Equal(new[] { 16, 15 }, new[] { Player.curGear[3].id, Player.curGear[4].id });

        GearManager.UpgradeLegendaryGear((int)E.SpecialItems.DragoonCasque); // armor, level 1
        GearManager.UpgradeLegendaryGear((int)E.SpecialItems.GhostKnightsSabre); // weapon, level 2
        GearManager.UpgradeLegendaryGear((int)E.SpecialItems.GhostKnightsSabre);
        gear.EquipGear(gear.GetGearByID((int)E.SpecialItems.DragoonCasque));
        Assert.Equal(8, Player.curGear[2].id);
        Confirm();
        Assert.Equal((int)E.SpecialItems.DragoonCasque, Player.curGear[2].id);

        SwitchTab(shop, 4);
        Game.PopupM.RemoveActivePopup(); // the legendary tab's tip
        SelectGear(shop, (int)E.SpecialItems.GhostKnightsSabre);
        Find<ButtonBuyGear>("containerInfo/cmpShopGearInfo/buttonBuy", shop).OnClick();
        Confirm();
        Assert.Equal((int)E.SpecialItems.GhostKnightsSabre, Player.curGear[0].id);
        Assert.Null(Player.curGear[2]);
        Assert.Same(shop.gameObject, Game.PopupM.GetActivePopup());
        Assert.Equal(22 + 2, gear.GetStatValue(E.Attribs.Damage, new[] { Player.curGear[0] })); // +2 a level above 1
        Assert.Equal(10f / 10 * 2, gear.GetStatValue(E.Attribs.CritChance, new[] { Player.curGear[0] })); // specials: a tenth a level
    }

    // ---- Spells ----

    static PopupSpells OpenSpellShop(int gold)
    {
        Boot();
        PM.IncreaseCurrency(E.Currency.Gold, gold);
        return Open<PopupSpells>(E.PopupList.Spells);
    }

    static void SelectSpell(PopupSpells shop, int id)
    {
        shop.gridIcons.First(icon => icon.GetComponent<CmpShopSpellIcon>().id == id).transform.Find("buttonSelect").GetComponent<ButtonSelectSpell>().OnClick();
    }

    // Each buy charges the next level's cost and raises the level; the first level goes to
    // a free spell slot (the weapon gives one); short of gold nothing is bought.
    [Fact]
    public void BuySpellButtonChargesEachLevelAndEquipsTheFirst()
    {
        PopupSpells shop = OpenSpellShop(1250);
        ButtonBuySpell buy = Find<ButtonBuySpell>("containerInfo/cmpShopSpellInfo/buttonBuy", shop);

        buy.OnClick(); // Barrier: 300, then 600
        buy.OnClick();
        Assert.Equal(2, Player.ownedSpells[0]);
        Assert.Equal(350, Player.CurrencyGold);
        Assert.Equal(new[] { 0, -1, -1 }, Player.curSpells);

        SelectSpell(shop, 1); // Magic Missile: 250, then 500
        buy.OnClick();
        Assert.Equal(1, Player.ownedSpells[1]);
        Assert.Equal(new[] { 0, -1, -1 }, Player.curSpells); // no free slot
        buy.OnClick();
        Assert.Equal(1, Player.ownedSpells[1]);
        Assert.Equal(100, Player.CurrencyGold);
        Assert.Equal("Need Gold", Title("Confirmation"));
    }

    // A slot holding the selected spell unequips it, an empty or other slot equips it; an
    // unlearned spell asks to be bought, and yes buys it.
    [Fact]
    public void EquipSpellSlotsEquipUnequipAndOfferToBuy()
    {
        PopupSpells shop = OpenSpellShop(400);
        Player.level = 2;
        Player.ownedSpells[0] = 1;
        Player.ownedSpells[1] = 1;
        Player.curSpells[0] = 0;
        ButtonEquipSpell slot0 = Find<ButtonEquipSpell>("containerInfo/cmpShopSpellInfo/containerEquippedSpells/buttonSpell0", shop);
        ButtonEquipSpell slot1 = Find<ButtonEquipSpell>("containerInfo/cmpShopSpellInfo/containerEquippedSpells/buttonSpell1", shop);
        SelectSpell(shop, 0);

        slot0.OnClick();
        Assert.Equal(-1, Player.curSpells[0]);
        slot0.OnClick();
        Assert.Equal(0, Player.curSpells[0]);
        SelectSpell(shop, 1);
        slot0.OnClick();
        Assert.Equal(1, Player.curSpells[0]);

        SelectSpell(shop, 2); // Recover, not learned: 400 gold
        slot1.OnClick();
        Assert.Equal(-1, Player.curSpells[1]);
        Assert.Equal("Confirm", Title("Confirmation"));
        Confirm();
        Assert.Equal(1, Player.ownedSpells[2]);
        Assert.Equal(0, Player.CurrencyGold);
    }

    // ---- Skills ----

    static PopupSkills OpenSkills(int level, int gold)
    {
        Boot();
        Player.level = level;
        Player.skillPoints = (level - 1) * PM.skillPointsLevel;
        PM.IncreaseCurrency(E.Currency.Gold, gold);
        return Open<PopupSkills>(E.PopupList.Skills);
    }

    // A point raises the selected skill; with none left the player is told. Respec costs
    // the spent points times GameDetails.respecCost: yes takes the gold, refunds every point and
    // clears spell and item slots 1 and 2.
    [Fact]
    public void UpgradeSkillSpendsPointsAndRespecRefundsThemForGold()
    {
        PopupSkills popup = OpenSkills(3, 1000);
        ButtonUpgradeSkill upgrade = Find<ButtonUpgradeSkill>("containerInfo/cmpSkillInfo/buttonBuy", popup);
        Player.curSpells[1] = 4;
        Player.curUseItems[2] = 0;

        upgrade.OnClick(); // Vitality
        upgrade.OnClick();
        Assert.Equal(2, Player.ownedSkills[0]);
        Assert.Equal(4, Player.skillPoints);
        Assert.Equal("4", Text(popup, "containerSkillPoints/labelSkillPoints"));
        Assert.Equal((2 * GameDetails.respecCost).ToString(), Text(popup, "containerSkillPoints/buttonRespec/labelButton"));

        Find<ButtonRespec>("containerSkillPoints/buttonRespec", popup).OnClick();
        Confirm();
        Assert.Equal(1000 - 2 * GameDetails.respecCost, Player.CurrencyGold);
        Assert.Equal(0, Player.ownedSkills[0]);
        Assert.Equal(6, Player.skillPoints);
        Assert.Equal(-1, Player.curSpells[1]);
        Assert.Equal(-1, Player.curUseItems[2]);
        Assert.Equal("RESPECT!", Title("Confirmation"));
        Step(); // the popup refills a frame later
        Assert.Equal("6", Text(popup, "containerSkillPoints/labelSkillPoints"));

        Player.skillPoints = 0;
        upgrade.OnClick();
        Assert.Equal(0, Player.ownedSkills[0]);
        Assert.Equal("OUT OF POINTS", Title("Confirmation"));
    }

    // A skill above its max (a lowered level) is reset for free when the skill popup opens.
    [Fact]
    public void SkillsPopupResetsExceededSkillsForFree()
    {
        Boot();
        Player.level = 3;
        Player.ownedSkills[1] = 6; // Strength has 5 points at most
        PM.IncreaseCurrency(E.Currency.Gold, 1000);
        Open<PopupSkills>(E.PopupList.Skills);

        Assert.Equal("Error", Title("Confirmation"));
        Confirm();
        Assert.Equal(0, Player.ownedSkills[1]);
        Assert.Equal(6, Player.skillPoints);
        Assert.Equal(1000, Player.CurrencyGold);
        Assert.Null(Game.PopupM.GetActivePopup());
    }

    // ---- Key items ----

    // An upgrade charges the next level's cost and raises the level, short of gold nothing
    // changes; the toggle turns a key item off and on (its bonus counts only while on);
    // Game.CheckKeyItems grants the key items earned (first epic coin, legend level) with their tip.
    [Fact]
    public void KeyItemsUpgradeToggleAndEarnedOnesAreGranted()
    {
        Boot();
        CmpInventory tab = Find<CmpInventory>("panelPlayer/containerMain/containerActive/cmpInventory");
        KeyItemInfo keys = Player.KeyItemInfo;
        keys.keyItemLevels[0] = keys.keyItems[0] = 1; // Epic Wallet: 5000 gold to level 2, then 15000
        keys.keyItemLevels[13] = keys.keyItems[13] = 1; // Lucky Clover: +10 luck while on
        PM.IncreaseCurrency(E.Currency.Gold, 10000);
        ShowTab(E.PlayerTabs.Inventory);
        Game.PopupM.RemoveActivePopup(); // the inventory's tip
        ButtonUpgradeKeyItem upgrade = Find<ButtonUpgradeKeyItem>("containerUpgrade/buttonUpgrade", tab);
        ButtonToggleKeyItem toggle = Find<ButtonToggleKeyItem>("containerInfo/buttonToggle", tab);

        tab.gridItems.First(cell => cell.keyItemDef.id == (int)E.KeyItems.WalletCapacity).transform.Find("buttonSelect").GetComponent<ButtonSelectKeyItem>().OnClick();
        upgrade.OnClick();
        Assert.Equal(2, keys.keyItemLevels[(int)E.KeyItems.WalletCapacity]);
        Assert.Equal(5000, Player.CurrencyGold);
        Assert.Equal("2", Text(tab, "containerInfo/labelLevel"));
        Assert.Equal(250, Game.KeyItemM.GetKeyItemValue((int)E.KeyItems.WalletCapacity));
        upgrade.OnClick();
        Assert.Equal(2, keys.keyItemLevels[(int)E.KeyItems.WalletCapacity]);
        Assert.Equal("Need Gold", Title("Confirmation"));

        tab.gridItems.First(cell => cell.keyItemDef.id == 13).transform.Find("buttonSelect").GetComponent<ButtonSelectKeyItem>().OnClick();
        float luck = PM.GetAttribValue(E.Attribs.Luck);
        toggle.OnClick();
        Assert.Equal(2, keys.keyItems[13]);
        Assert.Equal("off", Text(toggle, "label"));
        Assert.Equal(luck - 10, PM.GetAttribValue(E.Attribs.Luck));
        toggle.OnClick();
        Assert.Equal(1, keys.keyItems[13]);

        Player.level = GameDetails.legendMinLevel;
        PM.IncreaseCurrency(E.Currency.Epic, 1);
        Game.CheckKeyItems();
        Assert.Equal(new[] { 1, 1 }, new[] { keys.keyItemLevels[2], keys.keyItems[2] }); // Merchant's Seal
        Assert.Equal(1, keys.keyItems[19]); // Legend's Crown
        Assert.Equal("Legend's Crown Found!", Text(Game.PopupM.GetActivePopup(), "containerBG/labelTitle"));
        Assert.True(Game.Clock.isPaused);
    }

    // ---- Attributes ----

    // An attribute is the base plus gear, skills, key items that are on, perks, the legend
    // bonuses, the bonus tiers and the equipped pet; CacheStaticAttribs keeps the totals.
    [Fact]
    public void AttributeAddsEverySourceAndIsCached()
    {
        Boot();
        PlayerManager pm = Game.PlayerM;
        float hp = pm.GetAttribValue(E.Attribs.MaxHP);
        Game.GearM.EquipGear(Game.GearM.GetGearByID(9)); // Leather Armor: +5 (the Cloth Tunic gave 0)
        Player.ownedSkills[0] = 2; // Vitality: +3 a point
        Player.KeyItemInfo.keyItemLevels[15] = Player.KeyItemInfo.keyItems[15] = 1; // Iron Heart: +10 while on
        Player.LegendInfo.perkLevels[0] = 1; // Toughness: +5
        Player.LegendInfo.legendLevel = 1; // legend bonus 1: +10
        Player.LoginInfo.LoginStreak = 2; // Stamina Bonus tier 2 (needs key item 9): +20
        Player.KeyItemInfo.keyItemLevels[9] = 1;
        Game.BonusM.CacheBonusStatus();
        Assert.Equal(hp + 5 + 6 + 10 + 5 + 10 + 20, pm.GetAttribValue(E.Attribs.MaxHP));

        pm.CacheStaticAttribs();
        Assert.Equal(pm.GetAttribValue(E.Attribs.MaxHP), Player.staticAttribs[(int)E.Attribs.MaxHP]);
        Player.KeyItemInfo.keyItems[15] = 2; // off
        Player.LoginInfo.LoginStreak = 0;
        Assert.Equal(hp + 5 + 6 + 5 + 10 + 20, pm.GetAttribValue(E.Attribs.MaxHP)); // the tiers stay cached

        float intel = pm.GetAttribValue(E.Attribs.Int);
        Player.PetInfo.petLevels[1] = 1;
        Player.PetInfo.CurPet = 1; // the Owl: +5 Int while equipped
        Assert.Equal(intel + 5, pm.GetAttribValue(E.Attribs.Int));
    }

    // The stats popup lists each lifetime stat with its value (the furthest level by its area's
    // name); the attributes popup lists each attribute shown there with its current value.
    [Fact]
    public void StatsAndAttributesPopupsListTheValues()
    {
        Boot();
        Player.statsOverall[(int)E.StatsOverall.ItemsUsed] = 12.6f;
        Player.statsOverall[(int)E.StatsOverall.FurthestLevel] = 1;

        PopupStats stats = Open<PopupStats>(E.PopupList.Stats);
        string[] names = Text(stats, "containerStats/labelStatsOverall").Split('\n');
        string[] values = Text(stats, "containerStats/labelStatsOverallValues").Split('\n');
        Assert.Equal(GameDetails.statsOverallText[(int)E.StatsOverall.ItemsUsed], names[(int)E.StatsOverall.ItemsUsed]);
        Assert.Equal("13", values[(int)E.StatsOverall.ItemsUsed]);
        Assert.Equal(GameDetails.areaText[1], values[(int)E.StatsOverall.FurthestLevel]);

        PopupAllAttributes all = Open<PopupAllAttributes>(E.PopupList.AllAttributes);
        CmpAttribute[] rows = all.GetComponentsInChildren<CmpAttribute>();
        AttributeDef[] shown = Game.Data.attributes.sortedAttribs.Where(a => a.showInAttributes).ToArray();
        Assert.Equal(shown.Length, rows.Length);
        Assert.Equal(shown[0].name, Text(rows[0], "labelName"));
        Assert.Equal(Game.UI.GetAttribDisplayValue(shown[0].attrib).ToString(), Text(rows[0], "labelValue"));
    }
}
