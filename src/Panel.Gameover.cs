/*
 * Runs the end-of-run results panel. Init fills the labels, the quest or daily-dungeon bar, a tip
 * and the Okay callback from the game managers. Update then plays a timed reveal: the stats fade
 * in, the quest fill animates, an optional quest popup runs, then a tip or the watch-ad button
 * appears, and finally the buttons. delayTimer sets every threshold and is reset to zero after the
 * quest fill and after the popup closes, so later delays count from those points. Boolean flags
 * gate each stage, and playedSounds keeps each stage's sound to one play per Init.
 */
using UnityEngine;
using System;

public class GameOver : Panel 
{
    /// <summary>
    /// Seconds accumulated from Game.Clock; compared against stage thresholds in Update and zeroed
    /// at stage changes.
    /// </summary>
    private float delayTimer;
    /// <summary>
    /// Amount added on top of startingQuestProgress while the quest bar animates; Init sets it back
    /// to zero.
    /// </summary>
    private float questProgressTicker;
    private bool questFinished;
    private bool statsFinished;
    private bool shownTipOrAd; // can be tip or ad
    private bool shouldShowQuestPopup;
    private bool showingQuestPopup;

    private UILabel labelEnemies;
    private UILabel labelDistance;
    private UILabel labelGold;
    private UILabel labelRareChance;
    private UILabel labelTitle;
    private UILabel labelNewBest;
    private UILabel labelTip; 
    private UILabel labelQuestDesc;
    private UILabel labelMultiple;

    private UISprite spriteCoinIcon;
    private UISprite spriteQuestIcon;
    private UISprite spriteQuestCompleteIcon; // when the quest changes icons after completed
    private UISprite spriteQuestFill;
    private UISprite spriteLoop;

    private UIWidget containerGold;
    private UIWidget containerKills;
    private UIWidget containerTime;

    private Transform containerStats;
    private Transform containerWatchAd;
    private Transform containerButtons;
    private Transform containerTips;
    private Transform containerQuest;

    private ButtonGetItem buttonGetItem;
    private ButtonNGUI buttonOkay;

    private GameObject buttonTweet;
    private GameObject buttonLeaderboard;

    /// <summary>
    /// One flag per stage sound: index 0 is the quest-complete chest sound, 1 the tip or ad reveal,
    /// 2 the buttons reveal.
    /// </summary>
    private bool[] playedSounds = new bool[3];
    private UILabel[] labelBonusGolds = new UILabel[3];
    private GameObject[] containerBonusGolds = new GameObject[3];
      
    public override void Awake()
    {
        base.Awake();

        // Every reference is found by child name, so renaming a child in the prefab makes
        // FindChild return null and the chained GetComponent throw during Awake.
        containerStats = transform.FindChild("containerStats");
        containerWatchAd = transform.FindChild("containerWatchAd");

        containerGold = containerStats.transform.FindChild("containerGold").GetComponent<UIWidget>();
        containerKills = containerStats.transform.FindChild("containerKills").GetComponent<UIWidget>();
        containerTime = containerStats.transform.FindChild("containerTime").GetComponent<UIWidget>();

        containerTips = transform.FindChild("containerTips");
        containerQuest = transform.FindChild("containerQuest");
        containerButtons = transform.FindChild("containerButtons");

        labelEnemies = containerKills.transform.FindChild("labelKills").GetComponent<UILabel>();
        labelDistance = containerTime.transform.FindChild("labelTime").GetComponent<UILabel>();
        labelGold = containerGold.transform.FindChild("labelGold").GetComponent<UILabel>();
        labelTip = containerTips.transform.FindChild("labelTip").GetComponent<UILabel>();
        labelRareChance = containerWatchAd.transform.FindChild("buttonWatchAd").FindChild("labelRareChance").GetComponent<UILabel>();
        labelTitle = containerStats.FindChild("labelTitle").GetComponent<UILabel>();
        labelNewBest = transform.FindChild("labelNewBest").GetComponent<UILabel>();
        labelQuestDesc = containerQuest.FindChild("labelDesc").GetComponent<UILabel>();
        labelMultiple = containerGold.transform.FindChild("labelMultiplier").GetComponent<UILabel>();

        spriteQuestIcon = containerQuest.FindChild("spriteQuest").GetComponent<UISprite>();
        spriteQuestCompleteIcon = containerQuest.FindChild("spriteCollect").GetComponent<UISprite>();
        spriteQuestFill = containerQuest.FindChild("spriteFill").GetComponent<UISprite>();
        spriteLoop = containerTime.transform.FindChild("spriteLoop").GetComponent<UISprite>();
        spriteCoinIcon = containerGold.transform.FindChild("spriteIcon").GetComponent<UISprite>();

        buttonGetItem = containerWatchAd.transform.FindChild("buttonWatchAd").GetComponent<ButtonGetItem>();
        buttonOkay = containerButtons.transform.FindChild("buttonOkay").GetComponent<ButtonNGUI>();
        buttonTweet = containerButtons.FindChild("buttonTweet").gameObject;
        buttonLeaderboard = containerButtons.FindChild("buttonLeaderboard").gameObject;
    }
    void Start()
    {
        // Keeps the panel inactive until something shows it and calls Init.
        Hide();
    }
    void Update()
    {
        delayTimer += Game.Clock.deltaTime;

        // Gold fades last, so its alpha alone marks the end of the stats stage; with gold alpha
        // set to delayTimer - .75 it reaches 1 at delayTimer 1.75.
        statsFinished = containerGold.alpha >= 1;
        if (!statsFinished)
        {
            // The offsets stagger the rows 0.25s apart, so time appears first, then kills, then
            // gold.
            containerTime.alpha = delayTimer - .25f;
            containerKills.alpha = delayTimer - .5f;
            containerGold.alpha = delayTimer - .75f;
        }
        // ok everthing is entering at this point, now its time for quests
        if (delayTimer > 1 && statsFinished && !questFinished && !showingQuestPopup)
        {
            // statsFinished is always true here, so this reshows the quest container that Init
            // hid.
            containerQuest.gameObject.SetActive(statsFinished);
            float targetProgress = Game.QuestM.GetQuestProgress();
            // The fill keeps animating while it is below the current quest progress.
            float curFill = spriteQuestFill.fillAmount;
            if (curFill < targetProgress)
            {
                // The speed grows with the distance the bar must cover but is clamped to at least
                // 1 per second, e.g. start 0.2 and progress 0.6 give 0.4 / 2 = 0.2, clamped to 1,
                // so the fill takes about 0.4s.
                float progressSpeed = (Game.QuestM.GetQuestProgress() - Game.PlayerM.startingQuestProgress)/(2f); // the percentage to move to makes the speed scale
                progressSpeed = Mathf.Clamp(progressSpeed, 1, 25);
                questProgressTicker += Game.Clock.deltaTime * progressSpeed;
                // The fill is rebuilt from the starting value each frame rather than incremented,
                // so it follows the ticker exactly.
                spriteQuestFill.fillAmount = Game.PlayerM.startingQuestProgress + questProgressTicker;
            }
            else
            {
                showingQuestPopup = false;
                // do the little quest thing when fill animation is complete
                if (Game.QuestM.GetQuestProgress() >= 1)
                {
                    // Update runs every frame, so the flag keeps the chest sound to one play.
                    if (!playedSounds[0])
                    {
                        Game.SoundM.Play2DSound(E.SoundList.PlayerPickUpChest);
                        playedSounds[0] = true;
                    }
                    spriteQuestCompleteIcon.spriteName = "quest_reward_active";
                    shouldShowQuestPopup = true;
                }


                questFinished = true;
                delayTimer = 0f; // delay some more before showing the watchad button
            }
        }
        // now with delay after quest, show the completed quest window and update the quest stuff
        if (delayTimer > .45f && shouldShowQuestPopup && !showingQuestPopup)
        {
            showingQuestPopup = true;
            // QuestCallBack clears showingQuestPopup when the popup closes; until then the tip, ad
            // and buttons stages below are held back.
            Game.QuestM.ShowQuestPopup(QuestCallBack);
        }
        // ok watching ad is shown, now lets get the tips/watch ad logic down
        if (!showingQuestPopup)
        {
            if (delayTimer > .5f && questFinished && !shownTipOrAd)
            {
                if (!shownTipOrAd)
                {
                    if (!playedSounds[1])
                    {
                        Game.SoundM.Play2DSound(E.SoundList.UIClick);
                        playedSounds[1] = true;
                    }
                    shownTipOrAd = true;
                    // Int Range excludes the max, so rand is 0 to 99; forcing 100 when no video is
                    // ready always takes the tip path.
                    int rand = UnityEngine.Random.Range(0, 100);
                    if (!Game.Ads.IsVideoReady(Game.Ads.GetAdNetwork(AdType.Video))) // if the video is not ready then get out of it
                        rand = 100;
                    // Values 0 to 80 show the watch-ad button and 81 to 99 show the tip, e.g. rand
                    // 80 gives the ad and rand 81 the tip.
                    containerTips.GetComponent<UIWidget>().alpha = (rand > 80) ? 1 : 0;
                    if (rand <= 80)
                        SetWatchAd(true);
                }
                else // just return back to hiding, playing sounds, and delay
                    delayTimer = 0f; 
            }
            // delayTimer is not reset when the tip or ad appears, so the buttons follow it by
            // about 0.5s.
            if (delayTimer > 1f && shownTipOrAd)
            {
                if (!playedSounds[2])
                {
                    Game.SoundM.Play2DSound(E.SoundList.UIClick);
                    playedSounds[2] = true;
                }
                containerButtons.GetComponent<UIWidget>().alpha = 1;
            }
        }
    }
    /// <summary>
    /// Zeroing the timer makes the tip or ad stage wait another 0.5s after the popup closes.
    /// </summary>
    private void QuestCallBack()
    {
        delayTimer = 0;
        shouldShowQuestPopup = false;
        showingQuestPopup = false;
    }
    public override void Init(Context ctx)
    {
        // A null context falls back to a normal game over; a non-null one must hold all three keys
        // with these exact types or the casts fail.
        int finishStatus = ctx != null ? (int)ctx["FinishStatus"] : 0;
        bool finishedMode = ctx != null ? (bool)ctx["FinishedMode"] : false;
        bool dailyD = ctx != null ? (bool)ctx["IsDailyD"] : false;

        buttonTweet.gameObject.SetActive(!dailyD);
        buttonLeaderboard.gameObject.SetActive(!dailyD);
        spriteQuestIcon.gameObject.SetActive(!dailyD);
        spriteQuestCompleteIcon.gameObject.SetActive(!dailyD);
        Utils.GetComponentInChild<UILabel>(containerQuest, "labelTitle").text = dailyD ? "DAILY DUNGEON" : "QUEST";
        questProgressTicker = 0f; // resets this value
        // With no active quest the quest stage counts as done, so Update goes straight from stats
        // to the tip or ad.
        questFinished = Game.QuestM.GetQuest() == null;
        statsFinished = false;
        shownTipOrAd = false;
        shouldShowQuestPopup = false;
        showingQuestPopup = false;

        labelTitle.text = (finishedMode) ? "VICTORY!" : "GAME OVER";
        labelMultiple.gameObject.SetActive(finishedMode);

        for (int ii = 0; ii < playedSounds.Length; ii++)
            playedSounds[ii] = false;

        // The comparison uses >=, so tying the high score counts as a new best; the sound plays
        // even in finished mode, where the label is hidden.
        bool newBest = (Game.ActiveGameMode.gameType == E.GameModes.Hero) ? Game.PlayerM.GetDistance() >= Game.PlayerM.CurPlayer.highScoreHero : Game.PlayerM.GetDistance() >= Game.PlayerM.CurPlayer.highScore;
        labelNewBest.gameObject.SetActive(newBest && !finishedMode);
        if (newBest)
            Game.SoundM.Play2DSound(E.SoundList.UINewBest);

        labelDistance.text = ((int)Game.PlayerM.runStats[0]).ToString();
        labelEnemies.text = ((int)Game.PlayerM.runStats[1]).ToString();
        // In epic-coin modes the label shows the player's epic coin total instead of the gold
        // earned this run.
        labelGold.text = (Game.ActiveGameMode.currency == 1) ? Game.PlayerM.currencyEpicCoins.ToString() : ((int)Game.PlayerM.runStats[2]).ToString();


        int distToGo = -1;
        if (dailyD)
        {
            DailyDungeonDef daily = Game.DailyDungeon;
            // Adding .5 before the int cast rounds to nearest, e.g. 149.6 accumulated and 500
            // target give 150 and 500, a fill of 0.3 and 350m to go.
            int accumulated = (int)(daily.totalAccumulatedDist + .5f);
            int target = (int)(daily.targetDistance + .5f);
            spriteQuestFill.fillAmount = (float)accumulated / (float)target;

            distToGo = target - accumulated;
            if (distToGo < 0)
                distToGo = 0;

            labelQuestDesc.text = distToGo > 0 ? string.Format("You're {0}m away from completing today's dungeon!", distToGo) : string.Empty;
            // In a daily dungeon the title follows the remaining distance and overrides the
            // finishedMode title set above.
            labelTitle.text = distToGo > 0 ? "GAME OVER" : "VICTORY!";
        }
        else
        {
            SetQuest();
            // The bar starts at the progress held before the run, and Update animates it up to the
            // current progress.
            spriteQuestFill.fillAmount = Game.PlayerM.startingQuestProgress; // jump the fill to reflect the previous quest progress
        }
        spriteLoop.gameObject.SetActive(Game.LevelM.completionLoops > 0 && !finishedMode);
        // Loop counts above 4 reuse the last sprite, e.g. 6 loops give "loop4"; the value is
        // clamped to 1 so the name is valid even when the sprite is hidden.
        spriteLoop.spriteName = "loop" + (Mathf.Clamp(Game.LevelM.completionLoops, 1, 4)).ToString();
        ChooseTip();
        // The bracketed hex codes and [-] are NGUI color markup that tint the percentage and the
        // word Rare.
        labelRareChance.text = "[4CFF4C]" + Game.PlayerM.GetAttribValue(E.Attribs.TreasureHunt, true) + "%[-] chance for [eec400]Rare[-]!";

        SetWatchAd(false);
        containerButtons.GetComponent<UIWidget>().alpha = 0; // set it to zero because the quest reward animation would bounce the button into place
        // Hidden even after SetQuest activated it, so the quest box appears only once Update
        // finishes the stats stage.
        containerQuest.gameObject.SetActive(false);
        containerTips.GetComponent<UIWidget>().alpha = 0;
        // Gives the watch-ad button a reference back to this panel.
        buttonGetItem.gameOver = this;

        spriteCoinIcon.spriteName = (Game.ActiveGameMode.currency == 1) ? "icon_epicCoin" : "icon_coin";

        // The explicit Action on one side gives the conditional expression a delegate type, since
        // two method groups alone have none.
        buttonOkay.ClickCallback = (finishedMode) ? GoMap : new System.Action(GoChar);
    }
    /// <summary>
    /// Shows the world map, pauses the game clock and removes the pet object if one is equipped;
    /// GoChar does the same but opens the player panel.
    /// </summary>
    private void GoMap()
    {
        Game.UI.ShowPanel(UIManager.Panels.WorldMap);
        Game.Clock.Pause();
        if (Game.PetM.GetEquippedPetDef() != null)
            Game.PetM.DestroyPet();
    }
    private void GoChar()
    {
        Game.UI.ShowPanel(UIManager.Panels.Player);
        Game.Clock.Pause();
        if (Game.PetM.GetEquippedPetDef() != null)
            Game.PetM.DestroyPet();
    }

    public void SetQuest()
    {
        // The quest box is shown only when a quest exists, and its text switches to a completed
        // message once progress reaches 1.
        containerQuest.gameObject.SetActive(Game.QuestM.GetQuest() != null);
        spriteQuestIcon.spriteName = Game.UI.GetQuestIconName();
        spriteQuestCompleteIcon.spriteName = "quest_reward";
        labelQuestDesc.text = (Game.QuestM.GetQuest() != null) && Game.QuestM.GetQuestProgress() >= 1 ? "Quest Completed!" : Game.QuestM.GetQuestDesc();
    }
    /// <summary>
    /// Always hides the tips as well, so the tip and the watch-ad button are never both made
    /// visible by this call.
    /// </summary>
    public void SetWatchAd(bool available)
    {
        containerWatchAd.GetComponent<UIWidget>().alpha = (available) ? 1 : 0;
        containerTips.GetComponent<UIWidget>().alpha = 0;
    }

    public override void Hide()
    {
        // Only deactivates the panel's GameObject.
        gameObject.SetActive(false);
    }
    private void ChooseTip()
    {
        // Int Range excludes the max, so players below level 5 draw indices 0 to 3 and others draw
        // 3 to 8.
        int minLvl = (Game.PlayerM.CurPlayer.level < 5) ? 0 : 3;
        int maxLvl = (Game.PlayerM.CurPlayer.level < 5) ? 4 : 9;
        string[] tips = new string[] {
            "Items can heal you, replenish magic and more!",
            "Leveling up increases your HP and Mana!",
            "You earn 3 skill points on each level up!",
            "Complete achievements to unlock new gear!",
            "Some projectiles can be destroyed by spells",
            "You can upgrade a spell's potency 5 times!",
            "Be sure to try different accessory combos!",
            "Luck affects a variety of things",
            "Some weapons do magical damage instead",
            "Follow us on Twitter @ZalriRelGames"
        };
        labelTip.text = tips[UnityEngine.Random.Range(minLvl, maxLvl)];
    }
}
