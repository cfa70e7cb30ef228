using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

/// <summary>
/// The daily dungeon. The server names Resources/DailyDungeonDefs/TestDungeon_0 for every
/// day: two level sets (set 0: two levels, rule NoBlock, a Dehydrate first level, a GoblinKing boss
/// ending its second level; set 1: one level, rule EnvironDamageUp, Freeze), 300 m for gear 122.
/// </summary>
public class DailyDungeonTests
{
    const int Wednesday = 3; // the server's day (2024-05-01), the index into the settings' arrays

    // Boots with the server's settings (the tutorial seen when run).
    static Game Boot(bool run = false)
    {
        Game game = TestGame.Boot(() =>
        {
            GameServerSettings s = new GameServerSettings();
            s.Dungeon.Dungeons = Enumerable.Repeat(0, 7).ToArray();
            s.Dungeon.Items = Enumerable.Repeat((int)E.SpecialItems.DragoonCasque, 7).ToArray();
            s.Dungeon.Distances = Enumerable.Repeat(300f, 7).ToArray();
            s.Dungeon.StartTime = "2024-01-01T00:00:00Z";
            s.Dungeon.EndTime = "2025-01-01T00:00:00Z";
            WriteServer(new DateTime(2024, 5, 1, 12, 0, 0, DateTimeKind.Utc), s);
        });
        Player.sawTutorial |= run;
        Step(3); // the server answers: Game.HandleServerSettings → AllocateDungeonFromSettings
        return game;
    }

    static Transform Child(string path)
    {
        return PopupManager.activePopup.transform.Find(path);
    }

    static UILabel Label(string path)
    {
        return Child(path).GetComponent<UILabel>();
    }

    // The popup lists the dungeon's two rules (NoBlock, EnvironDamageUp), those of the current set in
    // yellow, and hides the third row.
    static void Rules(string label, string third)
    {
        UILabel mod0 = Label(string.Format(label, 0)), mod1 = Label(string.Format(label, 1));
        Assert.Equal(GameDetails.conditionsText[(int)ModeRules.NoBlock], mod0.text);
        Assert.Equal(Color.yellow, mod0.color);
        Assert.Equal(GameDetails.conditionsText[(int)ModeRules.EnvironDamageUp], mod1.text);
        Assert.Equal(Color.white, mod1.color);
        Assert.False(Child(third).gameObject.activeSelf);
    }

    static void EnterHub()
    {
        Game.StartDailyD();
        Game.LevelM.SetLevel();
        Game.LevelM.SetLevel();
        Step(60);
    }

    // The server's settings name today's dungeon; it is loaded from Resources. A new day resets
    // and saves every player's dungeon progress first; a dungeon that can't be loaded marks the
    // settings invalid; the debug reset loads the test dungeon.
    [Fact]
    public void AllocateFromSettingsLoadsTodaysDungeonAndResetsOnANewDay()
    {
        Boot();
        DailyDungeonDef d = Game.DailyDungeon;
        Assert.True(Game.DungeonSettings.Valid);
        Assert.Equal(Wednesday, SaveDataManager.Settings.dungeonDay);
        Assert.Equal(2, d.levelSets.Length);
        Assert.Equal(3, d.totalNumLevels);
        Assert.Equal((int)E.SpecialItems.DragoonCasque, d.itemId);
        Assert.Equal(300f, d.targetDistance);
        Assert.Equal("Test Dungeon 2", d.levelSets[0]._LevelDefs[1].name);

        // same day: the progress stays
        Game.CurDungeonInfo.AccumulatedDistance = 120;
        Game.AllocateDungeonFromSettings();
        Assert.Equal(120, Game.CurDungeonInfo.AccumulatedDistance);

        // new day: every player is reset and saved
        SaveDataManager.SaveData.Players[1].DungeonInfo.AwardedPrizes = 2;
        SaveDataManager.SavePlayerData();
        SaveDataManager.Settings.dungeonDay = Wednesday - 1;
        Game.AllocateDungeonFromSettings();
        Assert.Equal(0, Game.CurDungeonInfo.AccumulatedDistance);
        PlayerDef[] saved = SaveDataManager.LoadPlayerData().Players;
        Assert.Equal(0, saved[0].DungeonInfo.AccumulatedDistance);
        Assert.Equal(0, saved[1].DungeonInfo.AwardedPrizes);
        Assert.Equal(Wednesday, SaveDataManager.LoadSettings().dungeonDay);

        // no such dungeon: invalid, nothing thrown
        Game.DungeonSettings.ActiveDungeonId = 1;
        Game.AllocateDungeonFromSettings();
        Assert.False(Game.DungeonSettings.Valid);

        // debug reset: progress cleared, TestDungeon_<DailyDungeonTestNum> for gear 122 at 50 m
        Game.CurDungeonInfo.AccumulatedDistance = 7;
        Game.DungeonReset();
        Assert.Equal(0, SaveDataManager.LoadPlayerData().Players[0].DungeonInfo.AccumulatedDistance);
        Assert.Equal(2, Game.DailyDungeon.levelSets.Length);
        Assert.Equal(50f, Game.DailyDungeon.targetDistance);
        Assert.Equal((int)E.SpecialItems.DragoonCasque, Game.DailyDungeon.itemId);
    }

    // LoadAndInit turns the designer's def into waves, levels and rules.
    [Fact]
    public void LoadAndInitBuildsWavesLevelsAndRules()
    {
        Boot();
        LevelSet s0 = Game.DailyDungeon.levelSets[0], s1 = Game.DailyDungeon.levelSets[1];

        WaveDef enemy = s0.waveDefs[0][0];
        Assert.Equal(new[] { (int)E.Enemies.Goblin, (int)E.Enemies.Goblin }, enemy.spawnIDS); // a single entry is doubled
        Assert.Equal(new[] { 1, 1 }, enemy.spawnCounts); // a count of 0 spawns 1
        Assert.Equal(new[] { 1, 1 }, enemy.spawnMinLevel); // unset levels are 1
        Assert.Equal(new[] { (int)E.StaticEnemies.Bush }, enemy.staticIDS);
        Assert.Equal(40.2f, enemy.GetDistance(), 3);
        Assert.True(s0.waveDefs[0][2].isEndWaveDD);
        Assert.Equal(new[] { -1, 53 }, s0.waveDefs[1][1].staticIDS); // the item pouch
        Assert.True(s0.waveDefs[1][2].isBossWaveDD);
        Assert.Equal(new[] { (int)E.Boss.GoblinKing }, s0.waveDefs[1][2].spawnIDS);

        Assert.Equal(new[] { 1, 2, 3 }, s0._LevelDefs.Concat(s1._LevelDefs).Select(l => l.dailyDungeonLev));
        Assert.Equal(new[] { false, true, true }, s0._LevelDefs.Concat(s1._LevelDefs).Select(l => l.lastLevOfSet));
        Assert.Equal(new[] { "", "icon_bossOgre" }, s0._LevelDefs.Select(l => l.bossIcon));
        Assert.Equal(EnviroEffectType.Dehydrate, s0._LevelDefs[0].enviroEffectSettings.type);
        Assert.Null(s0._LevelDefs[1].enviroEffectSettings); // an effect not in use is left out

        Assert.Equal(E.GameModes.DailyDungeon, s0._GameModeDef.gameType);
        Assert.Equal(new[] { 1, 0, 0, 0, 0, 0, 0, 0, 0 }, s0._GameModeDef.modeRules);
        Assert.Equal(new[] { 1, 0, 0, 0, 0, 0, 0, 1, 0 }, Game.DailyDungeon.GetAllRules());
        Assert.True(Game.DailyDungeon.IsRuleInCurrentSet((int)ModeRules.NoBlock));
        Assert.False(Game.DailyDungeon.IsRuleInCurrentSet((int)ModeRules.EnvironDamageUp));
    }

    // The main popup shows the cooldown; skipping it costs 12 gold a second and starts the run.
    [Fact]
    public void MainPopupShowsCooldownAndGoldSkipStartsTheRun()
    {
        Boot(true);
        Game.CurDungeonInfo.AccumulatedDistance = 100;
        Game.CurDungeonInfo.SetLastExitTime(DateTime.Now.AddSeconds(100.5));
        PopupManager.ShowDungeonPopup(DungeonPopupType.Main);
        GameObject popup = PopupManager.activePopup;
        Assert.False(Child("containerBG/buttonPlay").gameObject.activeSelf);
        Assert.True(Child("containerBG/parentRefresh").gameObject.activeSelf);
        int cost = int.Parse(Label("containerBG/parentRefresh/buttonRefresh/labelGold").text);
        Assert.InRange(cost, 99 * 12, 100 * 12);
        Assert.Equal(0, cost % 12);
        Assert.Equal("100/300m", Label("containerBG/parentItem/parentProgressBar/labelProgress").text);
        Assert.Equal("dungeon_OpenChest", Child("containerBG/parentItem/parentProgressBar/spriteBar/spriteChest0").GetComponent<UISprite>().spriteName);
        Assert.Equal("dungeon_ClosedChest", Child("containerBG/parentItem/parentProgressBar/spriteBar/spriteChest1").GetComponent<UISprite>().spriteName);
        Rules("containerBG/parentDesc/parentMod/mod{0}/labelAttribute", "containerBG/parentDesc/parentMod/mod2/labelAttribute");

        // too little gold: the gold prompt, no run
        Click(Child("containerBG/parentRefresh/buttonRefresh"));
        Assert.Equal("Need Gold", Title("Confirmation"));
        Assert.Same(popup, PopupManager.activePopup);
        Assert.False(Game.playerActive);

        PM.IncreaseCurrency(E.Currency.Gold, 5000);
        Click(Child("containerBG/parentRefresh/buttonRefresh"));
        int spent = 5000 - Player.CurrencyGold;
        Assert.InRange(spent, 98 * 12, 100 * 12);
        Assert.Equal(0, spent % 12);
        Assert.Null(PopupManager.activePopup);
        Assert.True(Game.playerActive);
        Assert.Equal(E.GameModes.DailyDungeon, Game.ActiveGameMode.gameType);
        Assert.Same(Game.DailyDungeon.levelSets[0]._LevelDefs[0], Game.LevelM.curLevelDef);
        Step(30);
    }

    // The map's dungeon node opens the popup; play with no cooldown goes through the climate
    // warning of the first level; a finished dungeon locks play and hands out the gear if the player lacks it.
    [Fact]
    public void PlayWarnsOfTheClimateThenStartsAndFinishedDungeonIsLocked()
    {
        Boot(true);
        Game.MapM.SetNodeStatus(4, 1);
        MapKit.Show();
        MapKit.Tap(7);
        Assert.Equal("popupDungeonMain", PopupManager.activePopup.name);
        Assert.False(Child("containerBG/parentRefresh").gameObject.activeSelf);
        Click(Child("containerBG/buttonPlay"));
        Assert.Equal("Warning!", Title("Confirmation"));
        Assert.False(Game.playerActive);
        Confirm();
        Assert.True(Game.playerActive);
        Assert.Same(Game.DailyDungeon.levelSets[0]._LevelDefs[0], Game.LevelM.curLevelDef);
        Assert.Equal(0f, Game.DailyDungeon.currentAccumulatedDist);
        Step(30);
        Assert.True(Game.DailyDungeon.currentAccumulatedDist > 0);

        Game.CurDungeonInfo.AccumulatedDistance = 300;
        PopupManager.ShowDungeonPopup(DungeonPopupType.Main);
        Assert.True(Child("containerBG/buttonPlay/spriteLock").gameObject.activeSelf);
        Assert.False(Child("containerBG/buttonPlay").GetComponent<BoxCollider>().enabled);
        Assert.True(Player.ownedGear[(int)E.SpecialItems.DragoonCasque]);
        Assert.Equal(1, Player.legendaryGearLevels[(int)E.SpecialItems.DragoonCasque]);
    }

    // In a run each SetLevel moves on a level; after a set's last level comes the hub (the shop
    // rolled, no distance counted), then the next set; after the last set the dungeon loops, harder.
    [Fact]
    public void SetLevelWalksLevelsThroughTheHubAndLoopsHarder()
    {
        Boot(true);
        Game.StartDailyD();
        DailyDungeonDef d = Game.DailyDungeon;
        LevelSet s0 = d.levelSets[0], s1 = d.levelSets[1];
        Game.LevelM.SetLevel();
        Assert.Same(s0._LevelDefs[1], Game.LevelM.curLevelDef);
        Assert.False(PM.atDailyDungeonHub);

        Game.LevelM.SetLevel();
        Step(60);
        Assert.True(PM.atDailyDungeonHub);
        Assert.Equal(E.LevelState.DailyDHub, Game.LevelM.activeState);
        Assert.Equal(1, d.curLevelSetIndex);
        Assert.Equal(new[] { 64, 65 }, Game.DungeonShop.itemIds.Skip(2)); // first hub before a freeze level
        Assert.True(FountainAccess.chestsLeft);
        float total = d.totalAccumulatedDist;
        Game.ModifyDistance(50f);
        Assert.Equal(total, d.totalAccumulatedDist);

        Game.LevelM.SetLevel(); // leaves the hub
        Step(240);
        Assert.False(PM.atDailyDungeonHub);
        Assert.Same(s1._LevelDefs[0], Game.LevelM.curLevelDef);
        Assert.Contains(PM.curStatusEffects, e => e != null && e.attribs[0] == E.Attribs.EnvironmentDamage);

        float gold = s0._GameModeDef.goldMultiple;
        Game.LevelM.SetLevel();
        Step(60);
        Assert.True(PM.atDailyDungeonHub);
        Assert.DoesNotContain(PM.curStatusEffects, e => e != null && e.attribs[0] == E.Attribs.EnvironmentDamage);
        Assert.Equal(0, d.curLevelSetIndex);
        Assert.Equal(4, d.curLevelDef.dailyDungeonLev);
        Assert.Equal(gold * 2, s0._GameModeDef.goldMultiple);
        Assert.Equal(new[] { 2, 2 }, s0.waveDefs[0][0].spawnMinLevel);
        Assert.Equal(40.6f, s0.waveDefs[0][1].GetDistance(), 3);
        Assert.Equal(new[] { 1 }, s0.waveDefs[1][2].spawnMinLevel); // the boss wave stays
    }

    // A third and two thirds of the distance (4 m ahead) give a dungeon prize each, the whole
    // distance the legendary gear; progress is saved with each, and each 1000 m of a run.
    [Fact]
    public void MilestonesAwardPrizesThenTheLegendaryGear()
    {
        Boot();
        DailyDungeonDef d = Game.DailyDungeon;
        DailyDungeonInfo info = Game.CurDungeonInfo;
        Func<int> prizes = () => Enumerable.Range(260, 21).Count(id => Player.MapInfo.prizesCollected[id] == 1);
        Func<DailyDungeonInfo> saved = () => SaveDataManager.LoadPlayerData().Players[0].DungeonInfo;
        d.totalAccumulatedDist = 95;
        d.CheckPrizesAndSaveProgress();
        Assert.Equal(0, info.AwardedPrizes);
        d.totalAccumulatedDist = 96;
        d.CheckPrizesAndSaveProgress();
        d.CheckPrizesAndSaveProgress();
        Assert.Equal(1, info.AwardedPrizes);
        Assert.Equal(1, prizes());
        Assert.Equal(96, saved().AccumulatedDistance);
        d.totalAccumulatedDist = 196;
        d.CheckPrizesAndSaveProgress();
        Assert.Equal(2, info.AwardedPrizes);
        Assert.False(Player.ownedGear[(int)E.SpecialItems.DragoonCasque]);
        d.totalAccumulatedDist = 297;
        d.CheckPrizesAndSaveProgress();
        Assert.Equal(3, saved().AwardedPrizes);
        Assert.True(Player.ownedGear[(int)E.SpecialItems.DragoonCasque]);
        Assert.Equal(1, Player.legendaryGearLevels[(int)E.SpecialItems.DragoonCasque]);

        d.totalAccumulatedDist = 400;
        d.currentAccumulatedDist = 1001;
        d.CheckPrizesAndSaveProgress();
        Assert.Equal(297, saved().AccumulatedDistance);
        d.currentAccumulatedDist = 999.6f;
        d.CheckPrizesAndSaveProgress();
        Assert.Equal(400, saved().AccumulatedDistance);
        Assert.Equal(1, Player.legendaryGearLevels[(int)E.SpecialItems.DragoonCasque]);
    }

    // The popup's item teases the gear; a prize chest the player touches shows its prize once,
    // the final chest the gear just earned.
    [Fact]
    public void PrizeChestsShowTheRewardPopups()
    {
        Boot();
        Game.CurDungeonInfo.AccumulatedDistance = 100;
        PopupManager.ShowDungeonPopup(DungeonPopupType.Main);
        Click(Child("containerBG/parentItem/buttonItem"));
        Assert.Equal("Today's Reward", Label("container/header/labelHeader").text);
        Assert.Equal("Dash another 200m to earn it!", Label("container/labelItemStatus").text);
        Assert.Equal(0, Player.legendaryGearLevels[(int)E.SpecialItems.DragoonCasque]);

        DungeonPrizeChest chest = new GameObject("chest").AddComponent<DungeonPrizeChest>();
        GameObject body = new GameObject("body"); // the engine's trigger message: a body tagged Player enters the chest
        body.tag = "Player";
        Collider2D player = body.AddComponent<BoxCollider2D>();
        chest.Init((int)E.OtherPrizes.FiveKGold, false);
        Send(chest, "OnTriggerEnter2D", player);
        GameObject popup = PopupManager.activePopup;
        Assert.Equal("You've Received\n[00FF00]5000 Gold![-]", Label("container/parentItem/labelReward").text);
        Assert.Equal("Dash another [00FF00]100m[-] to earn the next one!", Label("container/labelItemStatus").text);
        Assert.Equal("100/300m", Label("container/parentProgressBar/labelProgress").text);
        Assert.True(Game.Clock.isPaused);
        Send(chest, "OnTriggerEnter2D", player);
        Assert.Same(popup, PopupManager.activePopup);

        GearManager.UpgradeLegendaryGear((int)E.SpecialItems.DragoonCasque);
        chest.Init((int)E.SpecialItems.DragoonCasque, true);
        Send(chest, "OnTriggerEnter2D", player);
        Assert.Equal("Congratulations", Label("container/header/labelHeader").text);
        Assert.Equal("Dragoon Casque", Label("container/labelItemName").text);
        Assert.Equal("Lv.1", Label("container/parentItem/labelLevel").text);
        Assert.Equal("CLAIM", Label("container/buttonOkay/labelOkay").text);
    }

    // In the hub the shop (opened as DungeonShopTrigger opens it) sells one item, slot 0 used at
    // once, and refills the missing HP for as many epic coins; a reopened shop stays sold.
    [Fact]
    public void HubShopSellsOneItemAndRefillsHP()
    {
        Boot(true);
        EnterHub();
        DailyDungeonShop shop = Game.DungeonShop;
        UseItemDef item = Game.UseItemM.GetItemById(shop.itemIds[0]);
        PM.IncreaseCurrency(E.Currency.Gold, 10000);
        PM.IncreaseCurrency(E.Currency.Epic, 100);
        PM.ModifyStamina(-10);
        PopupManager.ShowDungeonShop(shop);
        Assert.Equal(item.name, Label("container/parentShop/labelItemName").text);
        Assert.Equal("Refill [4CFF4C] 10 HP[-]?", Label("container/parentRefill/refill0/labelRefill").text);

        Click(Child("container/parentShop/buttonBuy"));
        Assert.Equal(10000 - item.cost, Player.CurrencyGold);
        Assert.Equal(shop.itemIds[0], PM.specialItemId);
        Assert.Equal(0, PM.specialItemParameter);
        Assert.Equal(0, shop.buyState);
        Click(Child("container/parentShop/parentItems/item1"));
        Assert.Equal(item.name, Label("container/parentShop/labelItemName").text); // the choice is spent

        Click(Child("container/parentRefill/refill0/buttonRefill"));
        Assert.Equal(90, Player.CurrencyEpicCoins);
        Assert.Equal(PM.GetAttribValue(E.Attribs.MaxHP, true, false), PM.GetStamina());

        Game.PopupM.RemoveActivePopup();
        PopupManager.ShowDungeonShop(shop);
        Assert.True(Child("container/parentShop/buttonBuy/spriteLock").gameObject.activeSelf);
        Assert.False(Child("container/parentShop/buttonBuy").GetComponent<BoxCollider>().enabled);
    }

    // Each of the four slots is rolled from its pool; a hot level adds item 62 to the
    // accessories; the first freeze hub offers only the sun stones 64 and 65, later ones add them.
    [Fact]
    public void ShopRollsEachSlotFromTheClimatesPools()
    {
        Boot();
        EnviroEffectSettings climate = Game.DailyDungeon.curLevelDef.enviroEffectSettings; // Dehydrate
        DailyDungeonShop shop = new DailyDungeonShop();
        Action<int[], int[]> rolls = (ammo, accessory) =>
        {
            for (int i = 0; i < 60; i++)
            {
                shop.Reset();
                Assert.Contains(shop.itemIds[0], new[] { 55, 56, 57 });
                Assert.Contains(shop.itemIds[1], new[] { 52, 53, 54 });
                Assert.Contains(shop.itemIds[2], ammo);
                Assert.Contains(shop.itemIds[3], accessory);
                Assert.Equal(-1, shop.buyState);
            }
        };
        rolls(new[] { 49, 50, 51 }, new[] { 58, 59, 60, 62 });
        climate.type = EnviroEffectType.Freeze;
        shop.Reset();
        Assert.Equal(new[] { 64, 65 }, shop.itemIds.Skip(2));
        rolls(new[] { 49, 50, 51, 64 }, new[] { 58, 59, 60, 65 });
        climate.useEnviroEffect = false;
        rolls(new[] { 49, 50, 51 }, new[] { 58, 59, 60 });
    }

    // The HUD's mod button lists the dungeon's rules, the current set's in yellow; the set
    // description shows and closes on a press after 1.5 s; a run's end sets the cooldown to 4 s a metre.
    [Fact]
    public void ModButtonListsRulesAndRunEndSetsTheCooldown()
    {
        Boot(true);
        Game.StartDailyD();
        Game.DailyDungeon.CheckModButton();
        Assert.True(ButtonDungeonMod.Instance.gameObject.activeSelf);
        ButtonDungeonMod.Instance.OnClick();
        Rules("container/parentMod/mod{0}/labelDesc", "container/parentMod/mod2");
        Game.PopupM.RemoveActivePopup();

        PopupManager.ShowDungeonPopup(DungeonPopupType.LevelSetDesc);
        GameObject desc = PopupManager.activePopup;
        Assert.Equal("Goblin hills", Label("containerBG/labelDesc").text);
        Input.Click();
        Step();
        Assert.True(desc != null);
        Step(90);
        Input.Click();
        Step(2);
        Assert.True(desc == null);

        Game.DailyDungeon.totalAccumulatedDist = 100;
        Game.DailyDungeon.currentAccumulatedDist = 12.6f;
        Game.ProcessGameOver();
        Assert.InRange(Game.CurDungeonInfo.GetSecondsTillNextRun(), 50, 52); // 4 s × 13 m, to the second
        Assert.Equal("You're 200m away from completing today's dungeon!", Text(Game.UI.gameOver, "containerQuest/labelDesc"));
        Assert.Equal(-1, PM.specialItemId);
    }

    // The fountain rolls a prize of each tier and hands them out in a planned tier order,
    // whichever chest is tapped: the first free, the next for GameDetails.firstChestCost epic coins.
    // The plan here: tier 1, then tier 2 (rolled as the Megalixir, 302, the last tier-2 prize).
    [Fact]
    public void FountainGivesTheFirstChestFreeThenSellsTheNext()
    {
        Boot(true);
        EnterHub();
        PopupManager.ShowDungeonPopup(DungeonPopupType.Fountain);
        PopupFountain.Chest[] chests = PopupFountain.chests;
        Assert.InRange(chests[0]._prizeId, 281, 284);
        Assert.InRange(chests[1]._prizeId, 285, 288);
        Assert.InRange(chests[2]._prizeId, 289, 302);
        Assert.Equal(new[] { 0, 1, 2 }, PopupFountain.orderOfChestsToAward.OrderBy(t => t));
        PopupManager.activePopup.GetComponent<PopupFountain>().SetNewPrizes(new[] { chests[0]._prizeId, chests[1]._prizeId, 302 });
        PopupFountain.orderOfChestsToAward = new[] { 1, 2, 0 };
        Step(360); // the chests' show

        Func<int, int> tap = i =>
        {
            chests[i]._transform.position = Game.UI.uiCamera.ScreenToWorldPoint(Input.mousePosition);
            Input.Click();
            Step(60);
            return chests[i]._prizeId;
        };
        int first = tap(2);
        Assert.True(chests[2]._awarded);
        Assert.InRange(first, 285, 288);
        Assert.Equal(1, Player.MapInfo.prizesCollected[first]);
        Game.PopupM.RemoveActivePopup();
        Game.PopupM.RemoveActivePopup(); // the prize popups (the fountain's and the award's)
        Step();

        PM.DecreaseCurrency(E.Currency.Epic, Player.CurrencyEpicCoins); // the first prize may be coins
        tap(0); // no epic coins: refused, and picking stays off until the fountain is opened again
        Assert.False(chests[0]._awarded);
        Assert.Equal("Not enough coins, Sorry.", Text(PopupManager.activePopup, "container/ChooseTitle/labelsub"));
        Game.PopupM.RemoveActivePopup();
        PopupManager.ShowDungeonPopup(DungeonPopupType.Fountain);
        Assert.Equal(new[] { true, true, false }, chests.Select(c => c._price.gameObject.activeSelf)); // reopened: the rest priced
        Assert.Equal(GameDetails.firstChestCost.ToString(), chests[0]._chestPrice.text);
        PM.IncreaseCurrency(E.Currency.Epic, GameDetails.firstChestCost);
        int epic = Player.CurrencyEpicCoins;
        int second = tap(0);
        Assert.True(chests[0]._awarded);
        PrizeDef won = Game.MapM.GetPrizeDefByID(second);
        Assert.Equal(epic - GameDetails.firstChestCost + (won.prizeType == PrizeTypes.EpicCoins ? (int)won.prizeValue : 0), Player.CurrencyEpicCoins);
        Assert.Equal(302, second);
    }
}
