using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Start, save slots, saves and the character hub (jobs 2-7). The scene rows and popups here are
/// also used by ServerDebugTests.
/// </summary>
public class StartSaveTests
{
    // Children of the character tab (panelPlayer/.../cmpPlayer) that CmpCharacter looks up.
    internal static readonly string[] CharacterTab =
    {
        "buttonDailyD/spriteIndicator", "{containerDetails,containerShops,containerGear,containerMoreButtons,containerDailyDLock}: UIWidget",
        "containerDetails/{containerPlayerIcon,containerStats}: UIWidget", "containerDetails/containerPlayerIcon/spritePlayer: PlayerAnimation",
        "containerDetails/containerPlayerIcon/{spriteAreaBG,spriteLoop,spriteDoubleXP,spriteBarFill,spriteBarFill/spriteBarFrame,spriteAreaFrame,spriteIcon,spriteBonus{0..2}}: UISprite",
        "containerDetails/containerPlayerIcon/{labelLevel,spriteBarFill/labelXP}: UILabel",
        "containerDetails/containerStats/{labelStats,labelStatValues,labelStatValuesTwo,labelHP,labelMP}: UILabel",
        "containerMoreButtons/buttonSkills/{spritePoints,spriteFlash}: UISprite", "containerMoreButtons/buttonSkills/spritePoints/labelPoints: UILabel",
        "containerShops/buttonGoldShop/spriteSale: UISprite", "containerShops/{buttonGear,buttonItems,buttonSpells}: ButtonNGUI",
        "containerShops/{buttonGear,buttonItems,buttonSpells}/lock", "containerDailyDLock/button: ButtonNGUI",
        "containerGear/cmpGear{0..3}: UISprite CmpGearIcon", "containerGear/cmpGear{0..3}/{spriteIcon,spriteBG}: UISprite",
        "containerGear/cmpGear1: CmpGearIcon(gearIndex=1)", "containerGear/cmpGear2: CmpGearIcon(gearIndex=2)", "containerGear/cmpGear3: CmpGearIcon(gearIndex=3)",
    };

    // The info popup (tips, news of an update).
    internal static readonly string[] InfoPopup =
    {
        "UI/Popups/|popupInfo: PopupInfo", "UI/Popups/|popupInfo/containerBG/{labelTitle,labelDesc}: UILabel", "UI/Popups/|popupInfo/containerBG/spriteIcon: UISprite",
    };

    // The options popup: option toggles, the story toggle, okay and the erase button.
    const string O = "UI/Popups/|popupOptions";
    internal static readonly string[] OptionsPopup =
    {
        O + ": NGUIPopup", O + "/{debug,story}/spriteChecked: UISprite", O + "/debug/button: ButtonOptionToggles", O + "/story/button: ButtonShowStory",
        O + "/buttonOkay: ButtonOptionsOkay", O + "/buttonClear: ButtonCharacterClearData",
    };

    static ButtonSelectPlayer Slot(int i)
    {
        return Game.UI.mainMenu.transform.Find("containerButtons/button" + (i + 1)).GetComponent<ButtonSelectPlayer>();
    }

    internal static void AttachCharacterTab()
    {
        RunKit.Attach(Game.UI.panelPlayer.transform.Find("containerMain/containerActive/cmpPlayer"), CharacterTab);
    }

    // Job 2: the main menu shows each slot's progress; a new slot opens the intro, a played one the
    // player panel; each press saves.
    [Fact]
    public void SelectSlotOpensIntroOrPlayerPanelAndSaves()
    {
        TestGame.Boot();
        RunKit.Place(InfoPopup);
        AttachCharacterTab();
        SaveDataManager.SaveData.Players[2].level = 7;
        SaveDataManager.SaveData.Players[2].LegendInfo.legendLevel = 1;
        MapKit.Do(() => Game.UI.ShowPanel(UIManager.Panels.MainMenu));

        Assert.True(Slot(0).transform.Find("labelNewGame").gameObject.activeSelf);
        Assert.Equal("Lv. 7", Slot(2).transform.Find("labelProgress").GetComponent<UILabel>().text);
        Assert.Equal("buttonMainGame_orange", Slot(2).transform.Find("spriteActive").GetComponent<UISprite>().spriteName); // a legend

        File.Delete(SaveDataManager.GetPlayerSavePath());
        MapKit.Do(Slot(1).OnClick);
        Assert.Equal(1, Game.PlayerM.CurPlayerIndex);
        Assert.Equal(UIManager.Panels.Intro, Game.UI.curPanel);
        Assert.True(File.Exists(SaveDataManager.GetPlayerSavePath()));

        MapKit.Do(() => Game.UI.ShowPanel(UIManager.Panels.MainMenu));
        MapKit.Do(Slot(2).OnClick);
        Assert.Equal(2, Game.PlayerM.CurPlayerIndex);
        Assert.Equal(UIManager.Panels.Player, Game.UI.curPanel);
        Assert.Equal("7", Game.UI.panelPlayer.transform.Find("containerMain/containerActive/cmpPlayer/containerDetails/containerPlayerIcon/labelLevel").GetComponent<UILabel>().text);
        TestGame.Step();
    }

    internal static PlayerDef Saved(int slot)
    {
        return SaveDataManager.LoadPlayerData().Players[slot];
    }

    // Job 3: the saves load from the file, else from PlayerPrefs, else three new players get a new
    // guid; a reload keeps the data and pads the lists to the tables again.
    [Fact]
    public void InitLoadsFileThenPlayerPrefsThenNewPlayers()
    {
        TestGame.Boot();
        string guid = SaveDataManager.Settings.guid;
        Assert.All(SaveDataManager.SaveData.Players, p => Assert.Equal(guid, p.guid));
        PlayerDef player = SaveDataManager.SaveData.Players[0];
        player.Internal_SetCurrencyGold(123);
        int tips = player.tipsSeen.Count;
        player.tipsSeen.RemoveAt(tips - 1);
        SaveDataManager.SavePlayerData();
        SaveDataManager.SaveSettings(); // the new guid is kept from the next settings save on

        SaveDataManager.Init();
        Assert.Equal(123, SaveDataManager.SaveData.Players[0].CurrencyGold);
        Assert.Equal(tips, SaveDataManager.SaveData.Players[0].tipsSeen.Count);
        Assert.Equal(guid, SaveDataManager.Settings.guid);

        File.WriteAllText(SaveDataManager.GetPlayerSavePath(), "not a save");
        SaveDataManager.Init();
        Assert.Equal(123, SaveDataManager.SaveData.Players[0].CurrencyGold);

        File.Delete(SaveDataManager.GetPlayerSavePath());
        PlayerPrefs.DeleteAll();
        SaveDataManager.Init();
        Assert.Equal(0, SaveDataManager.SaveData.Players[0].CurrencyGold);
        Assert.NotEqual(guid, SaveDataManager.Settings.guid);
        Assert.Equal(SaveDataManager.Settings.guid, SaveDataManager.SaveData.Players[2].guid);
    }

    // Job 4: SetKey changes the settings or the current player and saves both, to the files and to
    // PlayerPrefs (read when the files are gone).
    [Fact]
    public void SetKeySavesSettingsAndPlayerToFileAndPlayerPrefs()
    {
        TestGame.Boot();
        Game.PlayerM.SetCurrentPlayer(1);
        SaveDataManager.SetKey(SaveDataManager.DataKey.purchaseDoubleXP, true);
        SaveDataManager.SetKey(SaveDataManager.DataKey.ratingCountdown, 2);
        SaveDataManager.SetKey(SaveDataManager.DataKey.goldCollected, 40);
        SaveDataManager.SetKey(SaveDataManager.DataKey.goldCollectedTotal, 40);

        for (int source = 0; source < 2; source++)
        {
            SettingsDef settings = SaveDataManager.LoadSettings();
            Assert.True(settings.purchaseDoubleXP);
            Assert.Equal(5, settings.ratingCountdown);
            Assert.Equal(40, Saved(1).CurrencyGold);
            Assert.Equal(40f, Saved(1).statsOverall[2]);
            Assert.Equal(0, Saved(0).CurrencyGold);
            File.Delete(SaveDataManager.GetSettingsSavePath());
            File.Delete(SaveDataManager.GetPlayerSavePath());
        }
    }

    // Job 5: erasing the current character takes two confirmations, then the slot is new and saved,
    // the main menu shows and the popup that held the button closes.
    [Fact]
    public void EraseCharacterAfterTwoConfirmations()
    {
        TestGame.Boot();
        RunKit.Place(OptionsPopup);
        Game.PlayerM.SetCurrentPlayer(1);
        Game.PlayerM.CurPlayer.level = 9;
        SaveDataManager.SavePlayerData();
        GameObject options = Game.PopupM.SetActivePopup(E.PopupList.Options);
        ButtonCharacterClearData clear = options.GetComponentInChildren<ButtonCharacterClearData>();

        MapKit.Do(clear.OnClick);
        MapKit.Do(Confirmation(false).OnClick);
        Assert.Equal(9, Saved(1).level);
        Assert.Same(options, Game.PopupM.GetActivePopup());

        MapKit.Do(clear.OnClick);
        MapKit.Do(Confirmation(true).OnClick);
        Assert.Equal(9, Saved(1).level);
        MapKit.Do(Confirmation(true).OnClick);
        TestGame.Step();
        Assert.Equal(1, Saved(1).level);
        Assert.Equal(1, Game.PlayerM.CurPlayer.level);
        Assert.Equal(UIManager.Panels.MainMenu, Game.UI.curPanel);
        Assert.True(Slot(1).transform.Find("labelNewGame").gameObject.activeSelf);
        Assert.Null(Game.PopupM.GetActivePopup());
    }

    // The newest confirmation's yes or no button.
    static ButtonNGUI Confirmation(bool yes)
    {
        PopupConfirmation popup = UnityEngine.Object.FindObjectsOfType<PopupConfirmation>().Last();
        return popup.transform.Find(yes ? "containerBG/buttonYes" : "containerBG/buttonNo").GetComponent<ButtonNGUI>();
    }

    internal static int Popups(string name)
    {
        return Game.UI.uiCamera.transform.Cast<Transform>().Count(t => t.name == name && t);
    }

    // Job 6: the character tab shows the player and, once each, the shop-unlock tips and the quest
    // tip (closing it makes the quest); a tab whose key item is locked shows the lock.
    [Fact]
    public void CharacterHubShowsPlayerTipsOnceAndLockedTabs()
    {
        TestGame.Boot();
        RunKit.Place(InfoPopup);
        AttachCharacterTab();
        Transform tabs = Game.UI.panelPlayer.transform.Find("containerMain/containerTabs");
        RunKit.Attach(tabs.Find("containerLocked"), "spriteIcon: UISprite", "labelDesc: UILabel");
        tabs.Find("buttonTab4").GetComponent<ButtonPlayerTab>().requireKeyItem = 7;
        PlayerDef player = Game.PlayerM.CurPlayer;
        player.level = 3;

        MapKit.Do(() => Game.UI.ShowPanel(UIManager.Panels.Player));
        Transform tab = Game.UI.panelPlayer.transform.Find("containerMain/containerActive/cmpPlayer");
        Assert.True(tab.gameObject.activeSelf);
        Assert.Equal("3", tab.Find("containerDetails/containerPlayerIcon/labelLevel").GetComponent<UILabel>().text);
        Assert.False(tab.Find("containerShops/buttonItems/lock").gameObject.activeSelf);
        Assert.True(tab.Find("containerShops/buttonSpells/lock").gameObject.activeSelf);
        Assert.Equal(3, Popups("popupInfo")); // quest tip, gear and item shop tips
        Assert.Null(player.curQuest);
        while (Game.PopupM.GetActivePopup() != null)
        {
            MapKit.Do(() => Game.PopupM.RemoveActivePopup());
        }
        Assert.NotNull(player.curQuest);

        MapKit.Do(() => Game.UI.ShowPanel(UIManager.Panels.Player));
        Assert.Equal(0, Popups("popupInfo"));

        MapKit.Do(() => Game.UI.panelPlayer.SetActiveTab(4));
        Assert.False(tab.gameObject.activeSelf);
        Assert.True(tabs.Find("containerLocked").gameObject.activeSelf);
        Assert.Equal("keyItemIcon_7", tabs.Find("containerLocked/spriteIcon").GetComponent<UISprite>().spriteName);
        using (Context context = Context.Get())
        {
            context["Tab"] = 0;
            MapKit.Do(() => Game.UI.ShowPanel(UIManager.Panels.Player, context));
        }
        Assert.True(tab.gameObject.activeSelf);
        Assert.False(tabs.Find("containerLocked").gameObject.activeSelf);
    }

    // Job 7: the mode panel shows the bests, the hero lock, the world progress and the full-wallet
    // warning.
    [Fact]
    public void GameModePanelShowsBestsProgressAndWalletWarning()
    {
        TestGame.Boot();
        RunKit.Place(InfoPopup);
        RunKit.Attach(Game.UI.panelGameMode.transform.Find("containerHeroMode"), "containerLocked", "containerActive");
        PlayerDef player = Game.PlayerM.CurPlayer;
        player.highScore = 120;
        for (int i = 0; i < player.MapInfo.nodeStatus.Count; i++)
        {
            player.MapInfo.nodeStatus[i] = i < 2 ? 1 : 0;
        }

        MapKit.Do(() => Game.UI.ShowPanel(UIManager.Panels.GameMode));
        Transform panel = Game.UI.panelGameMode.transform;
        Assert.Equal("120", panel.Find("containerClassic/labelBest").GetComponent<UILabel>().text);
        Assert.False(panel.Find("containerHeroMode/labelBest").gameObject.activeSelf);
        Assert.True(panel.Find("containerHeroMode/containerLocked").gameObject.activeSelf);
        Assert.Equal("28.6", panel.Find("containerAdventure/labelProgress").GetComponent<UILabel>().text); // 2 of 7 nodes
        Assert.Equal(0, Popups("popupInfo"));

        Game.PlayerM.IncreaseCurrency(E.Currency.Epic, 100000);
        Game.CheckKeyItems(); // epic coins unlock hero mode
        int popups = Popups("popupInfo");
        MapKit.Do(() => Game.UI.ShowPanel(UIManager.Panels.GameMode));
        Assert.True(panel.Find("containerHeroMode/containerActive").gameObject.activeSelf);
        Assert.Equal(popups + 2, Popups("popupInfo")); // the hero mode tip and the wallet warning
        Assert.Equal(1, player.tipsSeen[5]);
    }
}
