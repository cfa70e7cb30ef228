using System.IO;
using UnityEngine;
using Xunit;
using static TestGame;

/// <summary>
/// Start, save slots, saves and the character hub. Saved is also used by ServerDebugTests.
/// </summary>
public class StartSaveTests
{
    static ButtonSelectPlayer Slot(int i)
    {
        return Game.UI.mainMenu.transform.Find("containerButtons/button" + (i + 1)).GetComponent<ButtonSelectPlayer>();
    }

    // The main menu shows each slot's progress; a new slot opens the intro, a played one the
    // player panel; each press saves.
    [Fact]
    public void SelectSlotOpensIntroOrPlayerPanelAndSaves()
    {
        Boot();
        SaveDataManager.SaveData.Players[2].level = 7;
        SaveDataManager.SaveData.Players[2].LegendInfo.legendLevel = 1;
        Do(() => Game.UI.ShowPanel(UIManager.Panels.MainMenu));

        Assert.True(Active(Slot(0), "labelNewGame"));
        Assert.Equal("Lv. 7", Text(Slot(2), "labelProgress"));
        Assert.Equal("buttonMainGame_orange", Slot(2).transform.Find("spriteActive").GetComponent<UISprite>().spriteName); // a legend

        File.Delete(SaveDataManager.GetPlayerSavePath());
        Do(Slot(1).OnClick);
        Assert.Equal(1, PM.CurPlayerIndex);
        Assert.Equal(UIManager.Panels.Intro, Game.UI.curPanel);
        Assert.True(File.Exists(SaveDataManager.GetPlayerSavePath()));

        Do(() => Game.UI.ShowPanel(UIManager.Panels.MainMenu));
        Do(Slot(2).OnClick);
        Assert.Equal(2, PM.CurPlayerIndex);
        Assert.Equal(UIManager.Panels.Player, Game.UI.curPanel);
        Assert.Equal("7", Text(Game.UI.panelPlayer, "containerMain/containerActive/cmpPlayer/containerDetails/containerPlayerIcon/labelLevel"));
        Step();
    }

    internal static PlayerDef Saved(int slot)
    {
        return SaveDataManager.LoadPlayerData().Players[slot];
    }

    // The saves load from the file, else from PlayerPrefs, else three new players get a new
    // guid; a reload keeps the data and pads the lists to the tables again.
    [Fact]
    public void InitLoadsFileThenPlayerPrefsThenNewPlayers()
    {
        Boot();
        string guid = SaveDataManager.Settings.guid;
        Assert.All(SaveDataManager.SaveData.Players, p => Assert.Equal(guid, p.guid));
        PlayerDef player = SaveDataManager.SaveData.Players[0];
        player.Internal_SetCurrencyGold(123);
        int tips = player.tipsSeen.Count;
        player.tipsSeen.RemoveAt(tips - 1);
        SaveDataManager.SavePlayerData();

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

    // SetKey changes the settings or the current player and saves both, to the files and to
    // PlayerPrefs (read when the files are gone).
    [Fact]
    public void SetKeySavesSettingsAndPlayerToFileAndPlayerPrefs()
    {
        Boot();
        PM.SetCurrentPlayer(1);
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
            Assert.Equal(40f, Saved(1).statsOverall[(int)E.StatsOverall.TotalGold]);
            Assert.Equal(0, Saved(0).CurrencyGold);
            File.Delete(SaveDataManager.GetSettingsSavePath());
            File.Delete(SaveDataManager.GetPlayerSavePath());
        }
    }

    // Erasing the current character takes two confirmations, then the slot is new and saved,
    // the main menu shows and the popup that held the button closes.
    [Fact]
    public void EraseCharacterAfterTwoConfirmations()
    {
        Boot();
        PM.SetCurrentPlayer(1);
        Player.level = 9;
        SaveDataManager.SavePlayerData();
        GameObject options = Game.PopupM.SetActivePopup(E.PopupList.Options);
        ButtonCharacterClearData clear = options.GetComponentInChildren<ButtonCharacterClearData>();

        Do(clear.OnClick);
        Click(Popup("Confirmation"), "containerBG/buttonNo");
        Assert.Equal(9, Saved(1).level);
        Assert.Same(options, Game.PopupM.GetActivePopup());

        Do(clear.OnClick);
        Confirm();
        Assert.Equal(9, Saved(1).level);
        Confirm();
        Step();
        Assert.Equal(1, Saved(1).level);
        Assert.Equal(1, Player.level);
        Assert.Equal(UIManager.Panels.MainMenu, Game.UI.curPanel);
        Assert.True(Active(Slot(1), "labelNewGame"));
        Assert.Null(Game.PopupM.GetActivePopup());
    }

    // The character tab shows the player and, once each, the shop-unlock tips and the quest
    // tip (closing it makes the quest); a tab whose key item is locked shows the lock; a tab button
    // opens its tab.
    [Fact]
    public void CharacterHubShowsPlayerTipsOnceAndLockedTabs()
    {
        Boot();
        Transform tabs = Game.UI.panelPlayer.transform.Find("containerMain/containerTabs");
        tabs.Find("buttonTab4").GetComponent<ButtonPlayerTab>().requireKeyItem = 7;
        PlayerDef player = Player;
        player.level = 3;

        Do(() => Game.UI.ShowPanel(UIManager.Panels.Player));
        Transform tab = Game.UI.panelPlayer.transform.Find("containerMain/containerActive/cmpPlayer");
        Assert.True(tab.gameObject.activeSelf);
        Assert.Equal("3", Text(tab, "containerDetails/containerPlayerIcon/labelLevel"));
        Assert.False(Active(tab, "containerShops/buttonItems/lock"));
        Assert.True(Active(tab, "containerShops/buttonSpells/lock"));
        Assert.Equal(3, Popups("Info")); // quest tip, gear and item shop tips
        Assert.Null(player.curQuest);
        while (Game.PopupM.GetActivePopup() != null)
        {
            Do(() => Game.PopupM.RemoveActivePopup());
        }
        Assert.NotNull(player.curQuest);

        Do(() => Game.UI.ShowPanel(UIManager.Panels.Player));
        Assert.Equal(0, Popups("Info"));

        Do(() => Game.UI.panelPlayer.SetActiveTab((int)E.PlayerTabs.Relic));
        Assert.False(tab.gameObject.activeSelf);
        Assert.True(Active(tabs, "containerLocked"));
        Assert.Equal("keyItemIcon_7", tabs.Find("containerLocked/spriteIcon").GetComponent<UISprite>().spriteName);
        ShowTab(E.PlayerTabs.Character);
        Assert.True(tab.gameObject.activeSelf);
        Assert.False(Active(tabs, "containerLocked"));

        Click(tabs, "buttonTab2"); // a tab button opens its own tab
        Assert.False(tab.gameObject.activeSelf);
        Assert.True(Active(Game.UI.panelPlayer, "containerMain/containerActive/cmpPets"));
    }

    // The mode panel shows the bests, the hero lock, the world progress and the full-wallet
    // warning.
    [Fact]
    public void GameModePanelShowsBestsProgressAndWalletWarning()
    {
        Boot();
        PlayerDef player = Player;
        player.highScore = 120;
        for (int i = 0; i < player.MapInfo.nodeStatus.Count; i++)
        {
            player.MapInfo.nodeStatus[i] = i < 2 ? 1 : 0;
        }

        Do(() => Game.UI.ShowPanel(UIManager.Panels.GameMode));
        Transform panel = Game.UI.panelGameMode.transform;
        Assert.Equal("120", Text(panel, "containerClassic/labelBest"));
        Assert.False(Active(panel, "containerHeroMode/labelBest"));
        Assert.True(Active(panel, "containerHeroMode/containerLocked"));
        Assert.Equal("28.6", Text(panel, "containerAdventure/labelProgress")); // 2 of 7 nodes
        Assert.Equal(0, Popups("Info"));

        PM.IncreaseCurrency(E.Currency.Epic, 100000);
        Game.CheckKeyItems(); // epic coins unlock hero mode
        int popups = Popups("Info");
        Do(() => Game.UI.ShowPanel(UIManager.Panels.GameMode));
        Assert.True(Active(panel, "containerHeroMode/containerActive"));
        Assert.Equal(popups + 2, Popups("Info")); // the hero mode tip and the wallet warning
        Assert.Equal(1, player.tipsSeen[5]);
    }
}
