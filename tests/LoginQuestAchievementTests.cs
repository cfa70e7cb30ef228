using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

/// <summary>
/// Daily login, quests, achievements, sign-in and the social links.
/// </summary>
public class LoginQuestAchievementTests
{
    static readonly DateTime Now = new DateTime(2026, 3, 2, 12, 0, 0, DateTimeKind.Utc);


    static PlayerDef Saved
    {
        get { return SaveDataManager.LoadPlayerData().Players[PM.CurPlayerIndex]; }
    }

    // Boots (with the server's time when given).
    static void Boot(bool server = true)
    {
        TestGame.Boot(server ? () => WriteServer(Now, new GameServerSettings()) : (Action)null);
        Step();
    }

    static string Title(GameObject popup)
    {
        return Text(popup, "containerBG/labelTitle");
    }

    static T Add<T>() where T : Component
    {
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    // Sets the last login some hours before the server time, with the streak so far.
    static void LastLogin(double hoursAgo, int streak)
    {
        Player.LoginInfo.LastLoginTime = Now.AddHours(-hoursAgo).ToString();
        Player.LoginInfo.LoginStreak = streak;
    }

    // With the server's time known, a login 22-48 hours after the last one continues the streak
    // and awards the cycle's prize (streak 3: the Elixir), saves, and shows the track, then the prize.
    [Fact]
    public void DailyLoginAwardsTheCyclesPrizeSavesAndShowsIt()
    {
        Boot();
        LastLogin(24, 2);
        int elixirs = Player.ownedUseItems[(int)E.UseItemTypes.Elixir];

        Assert.True(DailyLoginManager.LoginCheck(Player));

        Assert.Equal(3, Player.LoginInfo.LoginStreak);
        Assert.Equal(elixirs + 1, Player.ownedUseItems[(int)E.UseItemTypes.Elixir]);
        Assert.Equal(Now.ToString(), Saved.LoginInfo.LastLoginTime);
        Assert.Equal(elixirs + 1, Saved.ownedUseItems[(int)E.UseItemTypes.Elixir]);
        GameObject track = Game.PopupM.GetActivePopup();
        Assert.Equal("popupDailyLogin", track.name);
        Assert.Equal("Next streak in [F9E019]2[-] days", Text(track, "parentStreak/labelNextStreak"));
        Assert.Equal("questionMark", track.transform.Find("parentItems/item4/state").GetComponent<UISprite>().spriteName);

        Step(60); // the slot fades in, then the prize shows
        GameObject prize = Game.PopupM.GetActivePopup();
        Assert.Equal("popupPrize", prize.name);
        Assert.Equal("Daily Prize!", Title(prize));
        Assert.Equal(Game.UseItemM.GetItemById((int)E.UseItemTypes.Elixir).name, Text(prize, "containerBG/containerItem/labelName"));
        Assert.Equal("dailyLogin_checkmark", track.transform.Find("parentItems/item3/state").GetComponent<UISprite>().spriteName);
    }

    // The timing rules: under 22 hours nothing happens; over 48 restarts the streak (cycle 0: 500 gold);
    // a never-parsed time counts as 22 hours ago; cycle 0 of a running streak adds the streak's gold
    // plus 500; cycle 4 is the chest, opened by taps, then the prize.
    [Fact]
    public void DailyLoginStreakTimingAndRewards()
    {
        Boot();
        int gold = Player.CurrencyGold;
        LastLogin(21, 2);
        Assert.True(DailyLoginManager.LoginCheck(Player));
        Assert.Equal(2, Player.LoginInfo.LoginStreak);
        Assert.Null(Game.PopupM.GetActivePopup());

        LastLogin(49, 7);
        DailyLoginManager.LoginCheck(Player);
        Assert.Equal(0, Player.LoginInfo.LoginStreak);
        Assert.Equal(gold + 500, Player.CurrencyGold);

        Player.LoginInfo.LastLoginTime = null;
        int drinks = Player.ownedUseItems[(int)E.UseItemTypes.WarriorsDrink];
        DailyLoginManager.LoginCheck(Player);
        Assert.Equal(1, Player.LoginInfo.LoginStreak);
        Assert.Equal(drinks + 3, Player.ownedUseItems[(int)E.UseItemTypes.WarriorsDrink]);

        LastLogin(24, 9);
        gold = Player.CurrencyGold;
        DailyLoginManager.LoginCheck(Player);
        Assert.Equal(gold + 500 + 1000 + 500, Player.CurrencyGold);

        Step(60); // the earlier tracks show their prizes
        LastLogin(24, 3);
        int potions = Player.ownedUseItems[21];
        DailyLoginManager.LoginCheck(Player);
        Assert.Equal(potions + 1, Player.ownedUseItems[21]);
        Step(60);
        Assert.Equal("popupDailyPrize", Game.PopupM.GetActivePopup().name);
        for (int tap = 0; tap < 5; tap++) // 3 to 5 taps open the chest
        {
            Input.Click();
            Step(20);
        }
        Step(200);
        Input.Click(); // one more claims the prize
        Step();
        Assert.Equal(Game.UseItemM.GetItemById(21).name, Text(Game.PopupM.GetActivePopup(), "containerBG/containerItem/labelName"));
    }

    // Without the server's time the check asks the server and reports false; once the time has come,
    // the next check awards.
    [Fact]
    public void DailyLoginWaitsForTheServersTime()
    {
        Boot(false);
        WriteServer(Now, new GameServerSettings());
        LastLogin(24, 0);

        Assert.False(DailyLoginManager.LoginCheck(Player));
        Assert.Equal(0, Player.LoginInfo.LoginStreak);
        Step(2);

        Assert.Equal(Now, Game.Server.Settings.CurrentTimeUTC);
        Assert.True(DailyLoginManager.LoginCheck(Player));
        Assert.Equal(1, Player.LoginInfo.LoginStreak);
    }

    static int Reward(QuestDef quest)
    {
        return quest.rewardType == (int)E.Currency.Epic ? Player.CurrencyEpicCoins : Player.CurrencyGold;
    }

    // A quest made for the player counts progress; the reward button opens the quest popup only
    // once it is complete; the popup shows the reward and pays it, and the next quest can be made.
    [Fact]
    public void CompletedQuestIsRewardedFromItsPopup()
    {
        Boot();
        Game.QuestM.CreateQuest();
        QuestDef quest = Game.QuestM.GetQuest();
        Assert.Equal(quest.name, Saved.curQuest.name);
        ButtonQuestReward button = Add<ButtonQuestReward>();
        button.OnClick();
        Assert.Null(Game.PopupM.GetActivePopup());

        Game.QuestM.UpdateQuestProgress(quest.questValue, quest.questType);
        int before = Reward(quest);
        string rewardText = Game.QuestM.GetRewardText();
        button.OnClick();
        Step();

        GameObject popup = Game.PopupM.GetActivePopup();
        Assert.Equal("Quest Complete!", Title(popup));
        Assert.Equal(rewardText, Text(popup, "containerBG/labelDesc"));
        Assert.Equal(before + (int)quest.rewardValue, Reward(quest));
        Assert.Null(Game.QuestM.GetQuest());
        Assert.Equal(1, Saved.statsOverall[(int)E.StatsOverall.QuestsComplete]);
        Assert.Null(Saved.curQuest);
        Game.PopupM.RemoveActivePopup();
        Assert.False(Active(Game.UI.gameOver, "containerQuest"));
    }

    // Quest rules: the quest button shows "No Quests" without one; a held quest is kept unless forced;
    // targets grow with quests completed; progress counts only its type, distance keeps the best run,
    // others add up, capped at the target; the popup shows an unfinished quest's description.
    [Fact]
    public void QuestProgressTargetsAndPopup()
    {
        Boot();
        Add<ButtonQuest>().OnClick();
        Step();
        Assert.Equal("No Quests", Title(Game.PopupM.GetActivePopup()));
        Game.PopupM.RemoveActivePopup();

        Player.statsOverall[(int)E.StatsOverall.QuestsComplete] = 3;
        Game.QuestM.CreateQuest();
        QuestDef quest = Game.QuestM.GetQuest();
        QuestDef template = Game.Data.quests.questData.First(q => q.name == quest.name);
        Assert.Equal(template.questValue + 3 * template.questValueGrowth, quest.questValue);
        Game.QuestM.CreateQuest();
        Assert.Same(quest, Game.QuestM.GetQuest());
        Game.QuestM.CreateQuest(true);
        Assert.NotSame(quest, Game.QuestM.GetQuest());

        Player.curQuest = quest = new QuestDef("Long Dash", "Dash [value] meters in a single run.", (int)E.QuestType.Distance, 500, 100);
        Game.QuestM.UpdateQuestProgress(50, (int)E.QuestType.EnemyKill);
        Game.QuestM.UpdateQuestProgress(300, (int)E.QuestType.Distance);
        Game.QuestM.UpdateQuestProgress(200, (int)E.QuestType.Distance);
        Assert.Equal(300, quest.questProgress);
        Add<ButtonQuest>().OnClick();
        Step();
        GameObject popup = Game.PopupM.GetActivePopup();
        Assert.Equal("Long Dash", Title(popup));
        Assert.Equal("Dash [4CFF4C]500[-] meters in a single run.", Text(popup, "containerBG/labelDesc"));
        Assert.Equal("quest_distance", popup.transform.Find("containerBG/spriteIcon").GetComponent<UISprite>().spriteName);

        Player.curQuest = quest = new QuestDef("Monster Hunter", "Defeat [value] monsters.", (int)E.QuestType.EnemyKill, 50, 10);
        Game.QuestM.UpdateQuestProgress(30, (int)E.QuestType.EnemyKill);
        Game.QuestM.UpdateQuestProgress(30, (int)E.QuestType.EnemyKill);
        Assert.Equal(50, quest.questProgress);
    }

    // Progress toward a goal type pays each achievement once when it completes, shows the
    // unlocked banner and saves.
    [Fact]
    public void AchievementRewardsOnceShowsTheBannerAndSaves()
    {
        Boot();
        int gold = Player.CurrencyGold;

        Game.AchievementM.UpdateProgress(0, 500);
        Step();

        Assert.Equal(gold + 500, Player.CurrencyGold);
        Assert.Equal("First Steps", Text(Game.UI.uiCamera, "panelComponents/cmpAchievementUnlocked/labelName"));
        Assert.Equal(1, Saved.achievementRewarded[0]);

        Game.AchievementM.UpdateProgress(0, 1500);
        Assert.Equal(gold + 500 + 1000, Player.CurrencyGold);
        Assert.Equal(500, Player.achievementProgress[0]);
        Assert.Equal(2000, Saved.achievementProgress[1]);
    }

    // Goal ids and reward kinds: a goal id counts only its monster (-1 counts any); forceEqualValue sets
    // the progress; a definition given is counted alone; rewards give items, special unlocks, orbs,
    // epic coins, tickets and key items.
    [Fact]
    public void AchievementGoalIdsAndRewardKinds()
    {
        Boot();
        int potions = Player.ownedUseItems[(int)E.UseItemTypes.HPPotion], orbs = Player.PetInfo.PetOrbs;
        int epic = Player.CurrencyEpicCoins, tickets = Player.CurrencyChallengeTickets;

        Game.AchievementM.UpdateProgress(4, 25, (int)E.Enemies.Goblin);
        Assert.Equal(new float[] { 25, 25, 0 }, new[] { 4, 8, 9 }.Select(i => Player.achievementProgress[i]).ToArray());
        Assert.Equal(potions + 3, Player.ownedUseItems[(int)E.UseItemTypes.HPPotion]);

        Game.AchievementM.UpdateProgress((int)E.AchievementType.BlockCount, 30, -1, null, true);
        Game.AchievementM.UpdateProgress((int)E.AchievementType.BlockCount, 30, -1, null, true);
        Assert.Equal(30, Player.achievementProgress[23]);

        Game.AchievementM.UpdateProgress(value: 500, def: Game.AchievementM.GetAchievementDefByID(6));
        Assert.Equal(new float[] { 25, 525 }, new[] { 5, 6 }.Select(i => Player.achievementProgress[i]).ToArray());
        Assert.Equal(1, Player.specialUnlocks[0]);

        Game.AchievementM.UpdateProgress(8, 100);
        Game.AchievementM.UpdateProgress(0, 10000);
        Game.AchievementM.UpdateProgress(14, 1);
        Game.AchievementM.UpdateProgress((int)E.AchievementType.EquipmentSets, 15);
        Assert.Equal(orbs + 20, Player.PetInfo.PetOrbs);
        Assert.Equal(epic + 10, Player.CurrencyEpicCoins);
        Assert.Equal(tickets + 5, Player.CurrencyChallengeTickets);
        Assert.Equal(1, Game.KeyItemM.GetKeyItemLevel(13));
    }

    // Game.Start signs in; nobody is signed in, so a notice says so and no login is reported;
    // the leaderboard buttons can't show a board; at a run's end (SetBestScore) a new best is kept per
    // game mode.
    [Fact]
    public void SignInFailsLeaderboardsAskToConnectAndBestScoresAreKept()
    {
        string log = Logged(() => TestGame.Boot());
        GameObject notice = Popup("Confirmation");
        Assert.Equal("Failed!", Title(notice));
        Assert.Equal("Couldn't authenticate", Text(notice, "containerBG/labelDesc"));
        Assert.DoesNotContain("[ServerManager] Login", log);

        Add<ButtonMainMenuLeaderboard>().OnClick();
        Assert.Equal("Whoops!", TestGame.Title("Confirmation"));
        ButtonPopupNodeLeaderboard nodeBoard = Add<ButtonPopupNodeLeaderboard>();
        nodeBoard.SetValue(Game.MapM.GetMapNodeByID(0)); // the endless road
        nodeBoard.OnClick();
        Assert.Null(Game.PopupM.GetActivePopup());

        Game.ActiveGameMode = Game.Data.gameModes.gameModeData[0]; // endless: by distance
        PM.ModifyScore(5, true);
        PM.distance = 1234.4f;
        Game.ProcessGameOver();
        PM.distance = 800f;
        Game.ProcessGameOver();
        Game.ActiveGameMode = Game.Data.gameModes.gameModeData[2]; // a map battle: by score
        PM.ModifyScore(120, true);
        Game.ProcessGameOver();
        Assert.Equal(1234, Player.MapInfo.modeBest[0]);
        Assert.Equal(120, Player.MapInfo.modeBest[2]);
        Assert.Equal(1234, Player.highScore);
    }

    // The share, rate, contact and more-games buttons open their links (logged by the engine
    // stand-in); rating is saved, so the next press opens the like page and the flag is hidden; the
    // rating prompt's yes does the same.
    [Fact]
    public void ShareRateContactAndMoreGamesOpenTheirLinks()
    {
        Boot();
        ButtonTweet tweet = Add<ButtonTweet>();
        tweet.SetTwitterMessage(120, "Spider");
        string log = Logged(() => tweet.OnClick());
        string url = log.Split('\n').First(line => line.StartsWith("OpenURL: ")).Substring(9).Trim();
        Assert.StartsWith("https://twitter.com/intent/tweet?text=", url);
        string text = Uri.UnescapeDataString(url.Substring(url.IndexOf('=') + 1));
        Assert.StartsWith("WOOO! I got 120 on the Spider challenge in #", text);
        Assert.EndsWith(GameDetails.GetAppStoreLink(), text);

        ButtonMainMenuRate rate = Add<ButtonMainMenuRate>();
        new GameObject("spriteFlag").transform.SetParent(rate.transform);
        Assert.Contains("OpenURL: " + GameDetails.GetAppStoreLink(false), Logged(() => rate.OnClick()));
        Assert.True(SaveDataManager.LoadSettings().hasRated);
        Assert.Contains("OpenURL: " + GameDetails.GetZalriRelApps(true), Logged(() => rate.OnClick()));
        Step();
        Assert.False(Active(rate, "spriteFlag"));

        Assert.Contains("OpenURL: " + GameDetails.GetTinyForums(), Logged(() => Add<ButtonContact>().OnClick()));
        Assert.Contains("OpenURL: " + GameDetails.GetZalriRelApps(false), Logged(() => Add<ButtonMainMenuMoreGames>().OnClick()));

        // At a run's end a player above level 7 who hasn't rated is asked, once the countdown is out.
        TestGame.Boot();
        Player.level = 8;
        SaveDataManager.Settings.ratingCountdown = 1;
        Game.ActiveGameMode = Game.Data.gameModes.gameModeData[0];
        Game.ProcessGameOver();
        Assert.Equal("ENJOYING?", TestGame.Title("Confirmation"));
        log = Logged(Confirm);
        Assert.Contains("OpenURL: " + GameDetails.GetAppStoreLink(false), log);
        Assert.True(SaveDataManager.LoadSettings().hasRated);
    }
}
