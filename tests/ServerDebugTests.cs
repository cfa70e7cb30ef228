using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The minigame, options, server settings, cloud saves and the debug cheats (jobs 67-71).
/// </summary>
public class ServerDebugTests
{
    // The target range: an arrow prefab, enviro 7 with the target, and the arrow game's labels.
    static readonly string[] Arrow = { "Prefabs/|TargetArrow: BoxCollider2D TargetRangeArrow" };
    static readonly string[] Range =
    {
        "Enviros/|enviro_7: Enviro", "Enviros/|enviro_7/target: BoxCollider2D TargetRange(arrowPrefab=Prefabs/TargetArrow,totalArrows=2)",
        "UI/WorldMap/|cmpContainerChestTier0/chestClosed: TweenRotation", "UI/WorldMap/|cmpContainerChestTier0/{chestSparkle,chestBottom,chestMid,chestTop,spriteShine}",
    };
    static readonly string[] ArrowGame =
    {
        "{containerArrows,containerTime,containerScore,containerText}: UIWidget UIObject", "containerTime/spriteTimeFill: UISprite",
        "{containerArrows/labelArrows,containerTime/labelTime,containerScore/labelScore,containerText/label,containerText/label/labelShadow}: UILabel",
    };

    static string Label(Transform root, string path)
    {
        return root.Find(path).GetComponent<UILabel>().text;
    }

    // Job 67: the target range minigame, started from its map node: taps shoot arrows, a hit on the
    // target scores; the round ends when the arrows are spent or the time runs out, with the
    // challenge's result popups (job 14: a score below the first tier earns the lowest chest).
    [Fact]
    public void TargetRangeShootsScoresAndEnds()
    {
        MapKit.Boot(true);
        RunKit.Place((string[])typeof(GameOverTests).GetField("Popups", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));
        RunKit.Place(Arrow);
        RunKit.Place(Range);
        Transform game = Game.UI.panelMinigame.transform.Find("cmpMinigame0");
        RunKit.Attach(game, ArrowGame);
        Game.UI.hud.gameObject.SetActive(true); // the scene wakes the HUD's pet button when it loads
        Game.UI.hud.gameObject.SetActive(false);
        MapNodeDef node = Game.MapM.GetMapNodeByID(6);
        MapKit.Do(() => Game.StartGame(Game.Data.gameModes.gameModeData[7], node));
        TestGame.Step();

        TargetRange range = UnityEngine.Object.FindObjectOfType<TargetRange>();
        Assert.Equal(UIManager.Panels.Minigame, Game.UI.curPanel);
        Assert.True(game.gameObject.activeSelf);
        Assert.Equal(new[] { "x2", "30", "0", "Ready?" }, new[] { "containerArrows/labelArrows", "containerTime/labelTime", "containerScore/labelScore", "containerText/label" }.Select(p => Label(game, p)));

        Input.Click();
        TestGame.Step();
        TargetRangeArrow arrow = UnityEngine.Object.FindObjectOfType<TargetRangeArrow>();
        Assert.Equal("x1", Label(game, "containerArrows/labelArrows"));
        MapKit.Do(() => typeof(TargetRange).GetMethod("OnTriggerEnter2D", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(range, new object[] { arrow.GetComponent<Collider2D>() }));
        Assert.Equal("1", Label(game, "containerScore/labelScore"));
        Assert.Equal(Vector3.zero, arrow.Velocity);

        Input.Click();
        TestGame.Step();
        Input.Click();
        TestGame.Step(); // no arrows left: the count flashes red
        Assert.Equal(Color.red, game.Find("containerArrows/labelArrows").GetComponent<UILabel>().color);
        TestGame.Step(205, 0.05f); // the last arrow flies out (10 s)
        Assert.Equal("Out of arrows!", Label(game, "containerText/label"));
        Assert.False(Game.playerActive);
        Assert.Equal(1, Game.PlayerM.CurPlayer.MapInfo.modeCompleted[7]);

        // again, without shooting: the last five seconds flash, then the time is up
        MapKit.Do(() => Game.StartGame(Game.Data.gameModes.gameModeData[7], node));
        TestGame.Step(522, 0.05f);
        Assert.Equal("4", Label(game, "containerTime/labelTime"));
        Assert.Equal(Color.red, game.Find("containerTime/labelTime").GetComponent<UILabel>().color);
        TestGame.Step(100, 0.05f);
        Assert.Equal("Time's up!", Label(game, "containerText/label"));
        Assert.Equal(2, Game.PlayerM.CurPlayer.MapInfo.modeCompleted[7]);
    }

    // Job 68: the option and story toggles flip the current player's flags; okay saves the settings
    // (volumes set through SetKey), closes the popup and applies the debug toggle to the HUD of a run.
    [Fact]
    public void OptionTogglesAndOkay()
    {
        RunKit.Start();
        RunKit.Place(StartSaveTests.OptionsPopup);
        Resources.Load<GameObject>("UI/Popups/popupOptions").GetComponentInChildren<ButtonOptionToggles>(true).option = E.MoreOptions.ShowDebugInfo;
        GameObject options = Game.PopupM.SetActivePopup(E.PopupList.Options);
        TestGame.Step();

        MapKit.Do(options.GetComponentInChildren<ButtonOptionToggles>().OnClick);
        MapKit.Do(options.GetComponentInChildren<ButtonShowStory>().OnClick);
        Assert.True(Game.PlayerM.GetSettingsValue(E.MoreOptions.ShowDebugInfo));
        Assert.True(Game.PlayerM.CurPlayer.showStory);
        Assert.True(options.transform.Find("story/spriteChecked").gameObject.activeSelf);

        SaveDataManager.SetKey(SaveDataManager.DataKey.musicVolume, 0.1f);
        SaveDataManager.SetKey(SaveDataManager.DataKey.sfxVolume, 0.2f);
        Assert.Equal(0.1f, Game.SoundM.MusicVolume);
        Assert.Equal(0.2f, AudioListener.volume);
        MapKit.Do(options.GetComponentInChildren<ButtonOptionsOkay>().OnClick);
        Assert.Equal(0.1f, SaveDataManager.LoadSettings().musicVolume);
        Assert.Null(Game.PopupM.GetActivePopup());
        Assert.True(Game.UI.hud.transform.Find("labelDebug").gameObject.activeSelf);
    }

    // The popups that the server's settings open.
    const string B = "/containerBG";
    static readonly string[] ServerPopups =
    {
        "UI/Popups/|popupNews: PopupNews", "UI/Popups/|popupNews" + B + "/{labelDate,labelTitle,scrollView/labelDesc}: UILabel",
        "UI/Popups/|popupSaleActive: PopupSaleActive", "UI/Popups/|popupSaleActive" + B + "/{labelTitle,labelDesc}: UILabel",
    };

    static GameServerSettings ServerSettings()
    {
        GameServerSettings s = new GameServerSettings();
        GamePlatform platform = s.Platforms[0];
        platform.LatestVersion = "2.0.0";
        platform.Notification = new GameNotification { Id = 5, MinVersion = "1.0.0", Title = "News", Message = "Hello", Date = "today" };
        platform.Ads.Inter = new List<E.AdNetworks> { E.AdNetworks.Admob, E.AdNetworks.Unity };
        s.Sales = new[] { new GameSale { Active = true, Amount = 0.25f, ItemIds = new[] { 0 }, StartTime = "2024-01-01T00:00:00Z", EndTime = "2025-01-01T00:00:00Z" } };
        s.Promos = new[] { new GamePromo { Active = true, Name = "Promo", StartTime = "2024-01-01T00:00:00Z", EndTime = "2025-01-01T00:00:00Z" } };
        s.Dungeon.Dungeons = new int[7];
        s.Dungeon.Items = Enumerable.Repeat(122, 7).ToArray();
        s.Dungeon.Distances = Enumerable.Repeat(300f, 7).ToArray();
        return s;
    }

    // Job 69: the server's settings show the news once per id, the update prompt and the sale; set
    // the ad networks' order and the promo; and allocate today's dungeon. Without a server nothing
    // changes.
    [Fact]
    public void ServerSettingsShowNewsOnceUpdateSalePromoAndDungeon()
    {
        Game game = TestGame.Boot(() =>
        {
            TestGame.WriteServer(new DateTime(2024, 5, 1, 12, 0, 0, DateTimeKind.Utc), ServerSettings());
            RunKit.Place(StartSaveTests.InfoPopup);
            RunKit.Place(ServerPopups);
        });
        SaveDataManager.SaveData.Players[1].DungeonInfo.AccumulatedDistance = 50;
        TestGame.Step(3);

        Assert.Equal("Hello", Game.UI.uiCamera.transform.Find("popupNews/containerBG/scrollView/labelDesc").GetComponent<UILabel>().text);
        Assert.Equal("v2.0.0 Available!", Game.UI.uiCamera.transform.Find("popupInfo/containerBG/labelTitle").GetComponent<UILabel>().text);
        Assert.Equal("25% Bonus Sale on Now!", Game.UI.uiCamera.transform.Find("popupSaleActive/containerBG/labelTitle").GetComponent<UILabel>().text);
        Assert.Equal(5, SaveDataManager.Settings.lastNotificationId);
        Assert.Equal(new List<E.AdNetworks> { E.AdNetworks.Admob, E.AdNetworks.Unity }, Game.Ads.interNetworks);
        Assert.True(Game.UI.hud.containerPromo.activeSelf);
        Assert.Equal(3, SaveDataManager.Settings.dungeonDay);
        Assert.Equal(0, SaveDataManager.SaveData.Players[1].DungeonInfo.AccumulatedDistance);
        Assert.Equal(122, Game.DailyDungeon.itemId);

        // the settings again (the next start): the news isn't shown twice
        MethodInfo handle = typeof(Game).GetMethod("HandleServerSettings", BindingFlags.NonPublic | BindingFlags.Instance);
        Game.Server.Init((Action<GameServerSettings, bool, DownloadFailureReason>)handle.CreateDelegate(typeof(Action<GameServerSettings, bool, DownloadFailureReason>), game));
        TestGame.Step(3);
        Assert.Equal(1, StartSaveTests.Popups("popupNews"));
        Assert.Equal(2, StartSaveTests.Popups("popupInfo"));

        TestGame.Boot(() => RunKit.Place(StartSaveTests.InfoPopup));
        TestGame.Step(3);
        Assert.Null(Game.PopupM.GetActivePopup());
        Assert.False(Game.UI.hud.containerPromo.activeSelf);
        Assert.Null(Game.DailyDungeon);
        Assert.Equal(0, SaveDataManager.Settings.lastNotificationId);
    }

    // Job 70: no cloud here (a desktop player, nobody signed in): a cloud save saves locally, the
    // Play Games calls do nothing; cloud data handed to LoadDataFromCloud replaces the saves.
    [Fact]
    public void CloudSaveStaysLocalAndCloudDataReplacesSaves()
    {
        TestGame.Boot();
        bool called = false;
        TinyGPS.OnLoadDataSuccess = data => called = true;
        TinyGPS.OnSaveFileOpenFail = () => called = true;
        Game.PlayerM.CurPlayer.level = 4;
        string cloud = Convert.ToBase64String(SaveDataManager.SaveToBytes());
        Game.PlayerM.CurPlayer.level = 6;
        SaveDataManager.SavePlayerData(true);
        TinyGPS.SaveToCloud("PlayerData");
        TinyGPS.LoadFromCloud("PlayerData");
        Assert.False(called);
        Assert.Equal(6, StartSaveTests.Saved(0).level);

        SaveDataManager.LoadDataFromCloud(cloud);
        Assert.Equal(4, Game.PlayerM.CurPlayer.level);
        Assert.Equal(4, StartSaveTests.Saved(0).level);
    }

    // The cheats popup, the prestige tab with its test buttons, and the perk icon it lists.
    const string K = "UI/Popups/|popupCheats";
    static readonly string[] Cheats =
    {
        K + ": PopupCheats", K + "/{containerXP,containerCurrency}/{buttonSm,buttonLg,buttonSub}: ButtonNGUI", K + "/containerSpecialUnlocks/button: ButtonNGUI",
        "UI/Cmps/|cmpPerkIcon: ButtonNGUI CmpPerkIcon", "UI/Cmps/|cmpPerkIcon/{spriteIcon,spriteSelected,spriteLock}: UISprite", "UI/Cmps/|cmpPerkIcon/spriteLock/labelLevel: UILabel",
    };
    static readonly string[] PrestigeTab =
    {
        "{containerLevel,containerLegend,containerPerkInfo}", "containerPerks: UIScrollView", "containerPerks/panelGrid: UIGrid",
        "{containerLegend/buttonLegend,containerPerkInfo/buttonPerk,buttonTest,buttonTest1,buttonTest2}: ButtonNGUI", "containerLevel/spriteLevelFrame: UISprite",
        "{containerLegend/labelCant,containerLegend/buttonLegend/labelLegend,containerLevel/labelLevel,containerLevel/labelPoints,containerPerkInfo/buttonPerk/label}: UILabel",
        "containerPerkInfo/{labelDesc,labelLevel,labelName,labelReqLegend,labelMaxed}: UILabel", "containerPerkInfo/labelPoints: UILabel TweenAlpha",
    };

    static void Click(Transform root, string path)
    {
        MapKit.Click(root.Find(path).GetComponent<ButtonNGUI>());
    }

    // Job 71: outside a debug build the cheats popup closes itself, the prestige tab's test buttons
    // and ClearAllKeys do nothing; in a debug build they change the currencies, xp, unlocks, legend
    // and perk points, and clear the saves. The debug buttons reset pets and key items.
    [Fact]
    public void CheatsRunOnlyInDebugBuilds()
    {
        TestGame.Boot();
        RunKit.Place(StartSaveTests.InfoPopup);
        RunKit.Place(Cheats);
        Transform prestige = Game.UI.panelPlayer.transform.Find("containerMain/containerActive/cmpPrestige");
        RunKit.Attach(prestige, PrestigeTab);
        StartSaveTests.AttachCharacterTab();
        PlayerDef player = Game.PlayerM.CurPlayer;
        using (Context ctx = Context.Get())
        {
            ctx["Tab"] = (int)E.PlayerTabs.Prestige;
            MapKit.Do(() => Game.UI.ShowPanel(UIManager.Panels.Player, ctx));
        }
        Assert.True(prestige.gameObject.activeSelf);

        GameObject cheats = Game.PopupM.SetActivePopup(E.PopupList.Cheats);
        TestGame.Step();
        Assert.True(cheats == null);
        Click(prestige, "buttonTest");
        Click(prestige, "buttonTest2");
        Assert.Equal(0, player.LegendInfo.perkPoints);
        Assert.Equal(0, player.LegendInfo.legendLevel);
        player.level = 5;
        SaveDataManager.ClearAllKeys();
        Assert.Equal(5, Game.PlayerM.CurPlayer.level);

        GameDetails.isDebug = true;
        Transform popup = Game.PopupM.SetActivePopup(E.PopupList.Cheats).transform;
        TestGame.Step();
        Click(popup, "containerCurrency/buttonSm");
        Assert.Equal(new[] { 5000, 500, 100, 100 }, new[] { player.CurrencyGold, player.CurrencyEpicCoins, player.CurrencyChallengeTickets, player.PetInfo.PetOrbs });
        Click(popup, "containerCurrency/buttonSub");
        Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { player.CurrencyGold, player.CurrencyEpicCoins, player.CurrencyChallengeTickets, player.PetInfo.PetOrbs });
        Click(popup, "containerXP/buttonSm");
        Assert.True(player.level > 5);
        Click(popup, "containerSpecialUnlocks/button");
        Assert.All(player.specialUnlocks, u => Assert.Equal(1, u));
        Click(prestige, "buttonTest");
        Click(prestige, "buttonTest2");
        Assert.Equal(1, player.LegendInfo.perkPoints);
        Assert.Equal(1, player.LegendInfo.legendLevel);
        Click(prestige, "buttonTest1");
        Assert.Equal(0, player.LegendInfo.perkPoints + player.LegendInfo.legendLevel);

        player.PetInfo.petLevels[0] = 2;
        player.KeyItemInfo.keyItemLevels[2] = 1;
        MapKit.Click(new GameObject("testPets").AddComponent<testPets>());
        MapKit.Click(new GameObject("testKeyItems1").AddComponent<testKeyItems1>());
        Assert.Equal(0, player.PetInfo.petLevels[0]);
        Assert.Equal(0, player.KeyItemInfo.keyItemLevels[2]);
        Assert.Equal(UIManager.Panels.Player, Game.UI.curPanel);

        SaveDataManager.ClearAllKeys();
        Assert.Equal(1, Game.PlayerM.CurPlayer.level);
    }

    // Job 71: the level's debug damage hits every enemy only in a debug build.
    [Fact]
    public void DebugDamageAllOnlyInDebugBuilds()
    {
        RunKit.Start();
        Enemy enemy = Game.LevelM.SpawnSpecific(5).enemy;
        MapKit.Do(() => Game.LevelM.DEBUGDamageAll(100000));
        TestGame.Step(2);
        Assert.True(enemy.isAlive);

        GameDetails.isDebug = true;
        MapKit.Do(() => Game.LevelM.DEBUGDamageAll(100000));
        TestGame.Step(2);
        Assert.False(enemy.isAlive);
    }
}
