using UnityEngine;
using Xunit;
using static TestGame;

/// <summary>
/// The end of a run and the climate of a run: a node's run started as its popup starts it.
/// </summary>
public class GameOverTests
{
    // Boots (the tutorial seen) and starts the node's mode as its popup does (player is set up before).
    static void StartNode(int modeId, int nodeId, System.Action<PlayerDef> player = null)
    {
        MapKit.Boot(true);
        if (player != null)
        {
            player(Player);
        }
        Do(() => Game.StartGame(Game.Data.gameModes.gameModeData[modeId], nodeId < 0 ? null : Game.MapM.GetMapNodeByID(nodeId)));
        Step();
    }

    static void Seconds(float s)
    {
        Step(Mathf.CeilToInt(s * 20), 0.05f);
    }

    static void Tap()
    {
        Input.Click();
        Step();
    }

    // Clearing a battle node's only area ends the mode: the node is done, its
    // finish prize is given and shown until a tap, then the victory summary opens.
    [Fact]
    public void ClearingLastAreaFinishesNodeWithPrize()
    {
        StartNode(2, 2, pd => pd.MapInfo.SetNodeStatus(1, 1));
        int gold = Player.CurrencyGold;
        Do(Game.LevelM.EndLevelSequence);
        Seconds(4.5f);

        MapInfo map = Player.MapInfo;
        Assert.Equal(1, map.nodeStatus[2]);
        Assert.Equal(1, map.modeCompleted[2]);
        Assert.Equal(1, map.prizesCollected[0]);
        Assert.Equal(gold + 500, Player.CurrencyGold);
        Assert.Equal("Area Cleared!", Title("Prize"));
        Assert.NotEqual(UIManager.Panels.GameOver, Game.UI.curPanel);

        Tap();
        Step();
        Assert.Null(Popup("Prize"));
        Assert.Equal(UIManager.Panels.GameOver, Game.UI.curPanel);
        Assert.Equal("VICTORY!", Text(Game.UI.gameOver, "containerStats/labelTitle"));
        Assert.False(Game.playerActive);
    }

    // A master run raises the node one mastery step; the last step gives the mastered
    // prize and counts for the mastery achievement (goal 14). A plain finish later keeps the mastery.
    [Fact]
    public void MasterRunMastersNode()
    {
        StartNode(3, 2, pd => pd.MapInfo.SetNodeStatus(2, 5));
        int epic = Player.CurrencyEpicCoins;
        Do(Game.LevelM.EndLevelSequence);
        Seconds(4.5f);
        Assert.Equal(6, Game.MapM.GetNodeStatus(2));
        Assert.Equal("Area Mastered!", Title("Prize"));
        Assert.Equal(epic + 10, Player.CurrencyEpicCoins);

        Tap();
        Step();
        Assert.Equal(1, Player.achievementProgress[18]);
        Game.MapM.SetNodeStatus(2, 1);
        Assert.Equal(6, Game.MapM.GetNodeStatus(2));
    }

    // An area that isn't the mode's last shows the area summary, and a tap after it plays
    // loads the next area.
    [Fact]
    public void AreaSummaryLeadsToNextArea()
    {
        StartNode(0, 0);
        Do(Game.LevelM.EndLevelSequence);
        Seconds(4.5f);
        Assert.Equal(UIManager.Panels.LevelEnd, Game.UI.curPanel);
        Assert.True(PM.Controller.IsStopped);
        Transform tap = Game.UI.panelLevelEnd.transform.Find("labelTap");
        Assert.False(tap.gameObject.activeSelf);

        Seconds(8f);
        Assert.True(tap.gameObject.activeSelf);
        Tap();
        Assert.Equal(UIManager.Panels.HUD, Game.UI.curPanel);
        Assert.Same(Game.LevelM.levelData.levelData[1], Game.LevelM.curLevelDef);
        Assert.False(PM.Controller.IsStopped);
    }

    // The hero falls; the run's distance sets the best score and the totals, its gold is
    // banked, and the summary opens in stages up to its buttons.
    [Fact]
    public void DeathBanksRunAndShowsSummary()
    {
        StartNode(0, 0);
        PM.ModifyGold(120);
        Seconds(2f);
        PlayerDef pd = Player;
        int gold = pd.CurrencyGold;
        Assert.True(PM.gold >= 120);
        Do(() => PM.GameOver());
        Seconds(4f);

        int distance = PM.GetDistance();
        Assert.True(distance > 0);
        Assert.Equal(UIManager.Panels.GameOver, Game.UI.curPanel);
        Assert.Equal(distance, pd.highScore);
        Assert.Equal(distance, pd.MapInfo.modeBest[0]);
        Assert.Equal(distance, pd.statsOverall[(int)E.StatsOverall.TotalDistance]);
        Assert.Equal(gold + PM.gold, pd.CurrencyGold);
        GameOver over = Game.UI.gameOver;
        Assert.Equal("GAME OVER", Text(over, "containerStats/labelTitle"));
        Assert.Equal(((int)PM.runStats[0]).ToString(), Text(over, "containerStats/containerTime/labelTime"));
        Assert.True(Active(over, "labelNewBest"));

        UIWidget buttons = over.transform.Find("containerButtons").GetComponent<UIWidget>();
        Assert.Equal(0, buttons.alpha);
        Seconds(5f);
        Assert.Equal(1, buttons.alpha);
    }

    // A challenge run below the next node prize earns the consolation chest of its score's
    // tier; taps open it and claim the prize, then the result popup offers a replay for tickets.
    [Fact]
    public void ChallengeOverGivesChestAndReplaysForTickets()
    {
        StartNode(6, 5);
        PM.ModifyScore(150);
        int gold = Player.CurrencyGold;
        Do(() => PM.GameOver());
        Seconds(4f);
        Assert.NotNull(Popup("ConsolationPrize"));
        Assert.Null(Popup("ChallengeOver"));

        for (int i = 0; i < 5; i++)
        {
            Tap();
        }
        Seconds(1.2f);
        Assert.Contains("only 50 points away", Find<UILabel>("panelComponents/cmpTip/labelText").text);
        int banked = Player.CurrencyGold;
        Tap();
        Assert.Equal(banked + 100, Player.CurrencyGold);
        Assert.Equal(1, Player.MapInfo.prizesCollected[12]);
        Assert.Equal("Consolation Prize", Title("Prize"));
        Transform result = Popup("ChallengeOver").transform.Find("containerBG");
        Assert.Equal("150", Text(result, "labelScore"));
        Assert.Equal("500", Text(result, "containerPrize/labelNextScore"));

        ButtonPopupNodeChallenge replay = result.Find("buttonPlay").GetComponent<ButtonPopupNodeChallenge>();
        Click(replay);
        Assert.Equal("Need Tickets", Title("Confirmation"));
        PM.IncreaseCurrency(E.Currency.Tickets, 1);
        Click(replay);
        Assert.Equal(0, Player.CurrencyChallengeTickets);
        Assert.Equal(UIManager.Panels.HUD, Game.UI.curPanel);
        Assert.True(Game.playerActive);
    }

    // A freezing climate fills its meter on the HUD; when full the hero takes the damage
    // and freezes. An environment event holds the level in its event state while it plays.
    [Fact]
    public void ClimateFreezesHeroAndEventsHoldLevel()
    {
        StartNode(0, 0);
        EnviroEffectSettings cold = new EnviroEffectSettings();
        cold.type = EnviroEffectType.Freeze;
        cold.incrementSpeed = .1f;
        cold.increment = 50;
        cold.prefabSpawnChance = 0;
        Do(() => Game.EnviroM.SetEnviroEffect(cold));
        Assert.True(Game.UI.hud.containerFrozen.activeSelf);
        PM.StatusEffectBuff(E.Attribs.Dodge, -1, false); // the dodge roll (0..100) never wins
        float stamina = PM.GetStamina();
        Step(7);
        Assert.Equal(.5f, Game.UI.hud.frozenLabel.fillAmount);
        Assert.False(PM.Controller.IsFrozen);
        Step(7);
        Assert.Equal(1f, Game.UI.hud.frozenLabel.fillAmount);
        Assert.True(PM.Controller.IsFrozen);
        Assert.True(PM.GetStamina() < stamina);

        E.LevelState state = Game.LevelM.activeState;
        Do(() => Game.Instance.FireEnviroEvent(EnviroEventType.SpawnItem));
        Assert.Equal(E.LevelState.Event, Game.LevelM.activeState);
        Seconds(4.2f);
        Assert.Equal(state, Game.LevelM.activeState);
    }
}
