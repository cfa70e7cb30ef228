using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

public class BootTests
{
    // Game.Awake builds the managers and the save data and counts the start; Game.Start starts
    // the services.
    [Fact]
    public void BootCreatesManagersSaveDataAndServices()
    {
        Game game = Boot();
        Step(); // the store answers a frame after Game.Start

        Assert.Same(game, Game.Instance);
        Assert.NotNull(Game.UI);
        Assert.NotNull(Game.UI.hud);
        Assert.NotNull(Game.PopupM);
        Assert.NotNull(Game.Server.Settings);
        Assert.NotNull(Game.LevelM);
        Assert.Equal(3, SaveDataManager.SaveData.Players.Length);
        Assert.Same(SaveDataManager.SaveData.Players[0], Player);
        Assert.Equal(1, SaveDataManager.Settings.timesPlayed);
        Assert.False(string.IsNullOrEmpty(SaveDataManager.Settings.guid));
        Assert.True(File.Exists(SaveDataManager.GetPlayerSavePath()));
        Assert.NotNull(Game.SpellM.GetSpellById(0));
        Assert.NotNull(Game.curDropTables);
        Game.BattleEffectM.StopAllBattleEffects();

        Assert.True(UnityServices.CanPurchase());

        Step(150); // Game.Update on the main menu and the menu music's fade-in at 2 s, with no error caught

        // A second start on the same saves keeps the install's guid and counts the start.
        string guid = SaveDataManager.Settings.guid;
        Dictionary<string, byte[]> saves = Directory.GetFiles(Folder).ToDictionary(Path.GetFileName, File.ReadAllBytes);
        Boot(() => saves.ToList().ForEach(f => File.WriteAllBytes(Path.Combine(Folder, f.Key), f.Value)));
        Assert.Equal(guid, SaveDataManager.Settings.guid);
        Assert.Equal(2, SaveDataManager.Settings.timesPlayed);
    }
}
