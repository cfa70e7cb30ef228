using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

/// <summary>
/// The minigame, options, server settings, cloud saves and the debug cheats.
/// </summary>
public class ServerDebugTests
{
    // The target range minigame, started from its map node: taps shoot arrows, a hit on the
    // target scores; the round ends when the arrows are spent or the time runs out, with the
    // challenge's result popups (a score below the first tier earns the lowest chest).
    [Fact]
    public void TargetRangeShootsScoresAndEnds()
    {
        MapKit.Boot(true);
        Transform game = Find<Transform>("panelMinigame/cmpMinigame0");
        MapNodeDef node = Game.MapM.GetMapNodeByID(6);
        Do(() => Game.StartGame(Game.Data.gameModes.gameModeData[7], node));
        Step();

        TargetRange range = UnityEngine.Object.FindObjectOfType<TargetRange>();
        Assert.Equal(UIManager.Panels.Minigame, Game.UI.curPanel);
        Assert.True(game.gameObject.activeSelf);
        Assert.Equal(new[] { "x2", "30", "0", "Ready?" }, new[] { "containerArrows/labelArrows", "containerTime/labelTime", "containerScore/labelScore", "containerText/label" }.Select(p => Text(game, p)));

        Input.Click();
        Step();
        TargetRangeArrow arrow = UnityEngine.Object.FindObjectOfType<TargetRangeArrow>();
        Assert.Equal("x1", Text(game, "containerArrows/labelArrows"));
        Do(() => Send(range, "OnTriggerEnter2D", arrow.GetComponent<Collider2D>()));
        Assert.Equal("1", Text(game, "containerScore/labelScore"));
        Assert.Equal(Vector3.zero, arrow.Velocity);

        Input.Click();
        Step();
        Input.Click();
        Step(); // no arrows left: the count flashes red
        Assert.Equal(Color.red, game.Find("containerArrows/labelArrows").GetComponent<UILabel>().color);
        Step(205, 0.05f); // the last arrow flies out (10 s)
        Assert.Equal("Out of arrows!", Text(game, "containerText/label"));
        Assert.False(Game.playerActive);
        Assert.Equal(1, Player.MapInfo.modeCompleted[7]);

        // again, without shooting: the last five seconds flash, then the time is up
        Do(() => Game.StartGame(Game.Data.gameModes.gameModeData[7], node));
        Step(522, 0.05f);
        Assert.Equal("4", Text(game, "containerTime/labelTime"));
        Assert.Equal(Color.red, game.Find("containerTime/labelTime").GetComponent<UILabel>().color);
        Step(100, 0.05f);
        Assert.Equal("Time's up!", Text(game, "containerText/label"));
        Assert.Equal(2, Player.MapInfo.modeCompleted[7]);
    }

    // A story item touched: the number of dialogs open.
    static int Story()
    {
        Send(UnityEngine.Object.Instantiate(Resources.Load<EventItem>("Prefabs/EventItem_Mage")), "OnTriggerEnter2D", PM.goPlayer.GetComponent<Collider2D>());
        return Popups("Dialog");
    }

    // The option and story toggles flip the current player's flags; okay saves the settings
    // (volumes set through SetKey) and the player's flags, closes the popup and applies the debug
    // toggle to the HUD of a run. A dialog once seen shows again only with the story toggle on.
    [Fact]
    public void OptionTogglesAndOkay()
    {
        RunKit.Start();
        Assert.Equal(1, Story());
        Game.PopupM.RemoveActivePopup();
        Assert.Equal(0, Story());
        GameObject options = Game.PopupM.SetActivePopup(E.PopupList.Options);
        Step();

        SaveDataManager.SetKey(SaveDataManager.DataKey.musicVolume, 0.1f);
        SaveDataManager.SetKey(SaveDataManager.DataKey.sfxVolume, 0.2f);
        Assert.Equal(0.1f, Game.SoundM.MusicVolume);
        Assert.Equal(0.2f, AudioListener.volume);
        Do(options.GetComponentInChildren<ButtonOptionToggles>().OnClick);
        Do(options.GetComponentInChildren<ButtonShowStory>().OnClick);
        Assert.True(PM.GetSettingsValue(E.MoreOptions.ShowDebugInfo));
        Assert.True(Player.showStory);
        Assert.True(Active(options, "story/spriteChecked"));

        Do(options.GetComponentInChildren<ButtonOptionsOkay>().OnClick);
        Assert.Equal(0.1f, SaveDataManager.LoadSettings().musicVolume);
        PlayerDef saved = StartSaveTests.Saved(PM.CurPlayerIndex);
        Assert.True(saved.optionToggles[(int)E.MoreOptions.ShowDebugInfo] && saved.showStory);
        Assert.Null(Game.PopupM.GetActivePopup());
        Assert.True(Active(Game.UI.hud, "labelDebug"));
        Assert.Equal(1, Story());
    }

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
        s.Dungeon.Items = Enumerable.Repeat((int)E.SpecialItems.DragoonCasque, 7).ToArray();
        s.Dungeon.Distances = Enumerable.Repeat(300f, 7).ToArray();
        return s;
    }

    // The server's settings show the news once per id, the update prompt and the sale; set
    // the ad networks' order and the promo; and allocate today's dungeon. Without a server nothing
    // changes.
    [Fact]
    public void ServerSettingsShowNewsOnceUpdateSalePromoAndDungeon()
    {
        Game game = Boot(() =>
        {
            WriteServer(new DateTime(2024, 5, 1, 12, 0, 0, DateTimeKind.Utc), ServerSettings());
        });
        SaveDataManager.SaveData.Players[1].DungeonInfo.AccumulatedDistance = 50;
        Step(3);

        Assert.Equal("Hello", Find<UILabel>("popupNews/containerBG/scrollView/labelDesc").text);
        Assert.Equal("v2.0.0 Available!", Find<UILabel>("popupInfo/containerBG/labelTitle").text);
        Assert.Equal("25% Bonus Sale on Now!", Find<UILabel>("popupSaleActive/containerBG/labelTitle").text);
        Assert.Equal(5, SaveDataManager.Settings.lastNotificationId);
        Assert.Equal(new List<E.AdNetworks> { E.AdNetworks.Admob, E.AdNetworks.Unity }, Game.Ads.interNetworks);
        Assert.True(Game.UI.hud.containerPromo.activeSelf);
        Assert.Equal(3, SaveDataManager.Settings.dungeonDay);
        Assert.Equal(0, SaveDataManager.SaveData.Players[1].DungeonInfo.AccumulatedDistance);
        Assert.Equal((int)E.SpecialItems.DragoonCasque, Game.DailyDungeon.itemId);

        // the settings again (the next start): the news isn't shown twice
        Game.Server.Init((settings, ok, reason) => Send(game, "HandleServerSettings", settings, ok, reason));
        Step(3);
        Assert.Equal(1, Popups("News"));
        Assert.Equal(2, Popups("Info"));

        Boot();
        Step(3);
        Assert.Null(Game.PopupM.GetActivePopup());
        Assert.False(Game.UI.hud.containerPromo.activeSelf);
        Assert.Null(Game.DailyDungeon);
        Assert.Equal(0, SaveDataManager.Settings.lastNotificationId);
    }

    // No cloud here (a desktop player, nobody signed in): a cloud save saves locally, the
    // Play Games calls do nothing; cloud data handed to LoadDataFromCloud replaces the saves, and
    // cloud data that can't be read leaves them.
    [Fact]
    public void CloudSaveStaysLocalAndCloudDataReplacesSaves()
    {
        Boot();
        bool called = false;
        TinyGPS.OnLoadDataSuccess = data => called = true;
        TinyGPS.OnSaveFileOpenFail = () => called = true;
        Player.level = 4;
        string cloud = Convert.ToBase64String(SaveDataManager.SaveToBytes());
        Player.level = 6;
        SaveDataManager.SavePlayerData(true);
        TinyGPS.SaveToCloud("PlayerData");
        TinyGPS.LoadFromCloud("PlayerData");
        Assert.False(called);
        Assert.Equal(6, StartSaveTests.Saved(0).level);

        SaveDataManager.LoadDataFromCloud(cloud);
        Assert.Equal(4, Player.level);
        Assert.Equal(4, StartSaveTests.Saved(0).level);

        SaveDataManager.LoadDataFromCloud(cloud.Substring(0, cloud.Length / 8 * 4)); // cut off
        Assert.Equal(4, Player.level);
        Assert.Equal(4, StartSaveTests.Saved(0).level);
    }

    // Outside a debug build the cheats popup closes itself, the prestige tab's test buttons
    // and ClearAllKeys do nothing; in a debug build they change the currencies, xp, unlocks, legend
    // and perk points, and clear the saves. The debug buttons reset pets and key items.
    [Fact]
    public void CheatsRunOnlyInDebugBuilds()
    {
        Boot();
        Transform prestige = Game.UI.panelPlayer.transform.Find("containerMain/containerActive/cmpPrestige");
        PlayerDef player = Player;
        ShowTab(E.PlayerTabs.Prestige);
        Assert.True(prestige.gameObject.activeSelf);

        GameObject cheats = Game.PopupM.SetActivePopup(E.PopupList.Cheats);
        Step();
        Assert.True(cheats == null);
        Click(prestige, "buttonTest");
        Click(prestige, "buttonTest2");
        Assert.Equal(0, player.LegendInfo.perkPoints);
        Assert.Equal(0, player.LegendInfo.legendLevel);
        player.level = 5;
        SaveDataManager.ClearAllKeys();
        Assert.Equal(5, Player.level);

        GameDetails.isDebug = true;
        Transform popup = Game.PopupM.SetActivePopup(E.PopupList.Cheats).transform;
        Step();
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
        Click(new GameObject("testPets").AddComponent<testPets>());
        Click(new GameObject("testKeyItems1").AddComponent<testKeyItems1>());
        Assert.Equal(0, player.PetInfo.petLevels[0]);
        Assert.Equal(0, player.KeyItemInfo.keyItemLevels[2]);
        Assert.Equal(UIManager.Panels.Player, Game.UI.curPanel);

        SaveDataManager.ClearAllKeys();
        Assert.Equal(1, Player.level);
    }

    // The level's debug damage hits every enemy only in a debug build.
    [Fact]
    public void DebugDamageAllOnlyInDebugBuilds()
    {
        RunKit.Start();
        Enemy enemy = Game.LevelM.SpawnSpecific((int)E.Enemies.Goblin).enemy;
        Do(() => Game.LevelM.DEBUGDamageAll(100000));
        Step(2);
        Assert.True(enemy.isAlive);

        GameDetails.isDebug = true;
        Do(() => Game.LevelM.DEBUGDamageAll(100000));
        Step(2);
        Assert.False(enemy.isAlive);
    }
}
