/*
 * The daily dungeon screen. It shows the dungeon's name, description, up to four active rules,
 * target distance, a progress bar with two chest markers and the prize item. It also shows either
 * a play button or a cooldown panel with a gold price to skip the wait. Initialize must run first
 * to cache every widget; SetContent then fills the widgets from a DailyDungeonDef and chooses
 * between the completed, cooling-down and playable states. Update ticks the next-dungeon countdown
 * every frame and, while canPlay is false, refreshes the ready timer once a second and the gold
 * price every 15 s.
 */
using System;
using UnityEngine;

public class PopupDungeonMain : MonoBehaviour
{
    /// <summary>
    /// Gold per remaining cooldown second, read by GetGoldCooldownCost. kGoldUpdateMinutes below is
    /// not read; the 15 s refresh in Update is hard-coded.
    /// </summary>
    private const int kGoldPerSecond = 12;
    private const float kGoldUpdateMinutes = 0.25f;

    private UILabel[] labelMods;
    private UISprite[] spriteMods;
    private UILabel labelDesc;
    private UILabel labelName;
    private UILabel labelTargetDist;
    private UILabel labelNext;
    private UILabel labelProgress;
    private UILabel labelReady;
    private UILabel labelGold;
    private UISprite spriteChest0;
    private UISprite spriteChest1;
    private UISprite spriteItem;
    private UISprite spriteCheckmark;
    private UISprite spriteBar;
    private GameObject spriteLock;

    private GameObject parentRefresh;
    private GameObject buttonPlay;
    private Transform buttonItem;
    /// <summary>
    /// Seconds since the ready text was last refreshed; it is reset to 0 at each 1 s tick.
    /// </summary>
    private float timer;
    /// <summary>
    /// Seconds since the gold price label was last refreshed; it is reset to 0 at each 15 s tick.
    /// </summary>
    private float goldUpdateTimer;
    /// <summary>
    /// False while a run cooldown is pending; only in that state does Update count down and refresh
    /// the gold price.
    /// </summary>
    private bool canPlay;
    /// <summary>
    /// Set in SetContent and compared against Time.realtimeSinceStartup in Update.
    /// </summary>
    private TimeSpan timeRemainingForNextDungeon;

    public PopupDungeonMain() { }

    private int PlayerIndex
    {
        get { return Game.PlayerM.CurPlayerIndex; }
    }

    /// <summary>
    /// Must be called before SetContent or Update, which use the widgets cached here without null
    /// checks. The four mod rows named mod0 to mod3 set the maximum number of rules SetContent can
    /// show.
    /// </summary>
    public void Initialize()
    {
        Transform container = transform.FindChild("containerBG");

        buttonPlay = Utils.FindGO(container, "buttonPlay");
        buttonPlay.GetComponent<ButtonNGUI>().ClickCallback = StartDungeon;
        spriteLock = Utils.FindGO(buttonPlay, "spriteLock");

        // free daily refresh
        parentRefresh = Utils.FindGO(container, "parentRefresh");
        GameObject buttonRefresh = Utils.FindGO(parentRefresh, "buttonRefresh");
        buttonRefresh.GetComponent<ButtonNGUI>().ClickCallback = SkipCooldown;
        labelGold = Utils.GetComponentInChild<UILabel>(buttonRefresh, "labelGold");
        labelReady = Utils.GetComponentInChild<UILabel>(parentRefresh, "labelReady");
        labelNext = Utils.GetChildLabel(container, "labelNext");

        // Parent Containers
        Transform parentDesc = container.FindChild("parentDesc");
        Transform parentMod = parentDesc.FindChild("parentMod");
        labelName = Utils.GetChildLabel(parentDesc, "labelName");
        labelDesc = Utils.GetChildLabel(parentDesc, "labelDesc");
        labelMods = new UILabel[4];
        spriteMods = new UISprite[4];
        for (int i = 0; i < 4; ++i)
        {
            Transform mod = parentMod.FindChild("mod" + i);
            UILabel labelMod = Utils.GetChildLabel(mod, "labelAttribute");
            UISprite spriteMod = Utils.GetChildSprite(mod, "spriteBullet");
            labelMods[i] = labelMod;
            spriteMods[i] = spriteMod;
        }

        labelTargetDist = Utils.GetChildLabel(container.FindChild("parentTargetDistance"), "labelTargetDistance");

        // Item Container
        Transform parentItem = container.FindChild("parentItem");
        Transform parentProgressBar = parentItem.FindChild("parentProgressBar");
        spriteBar = Utils.GetChildSprite(parentProgressBar, "spriteBar");
        labelProgress = Utils.GetChildLabel(parentProgressBar, "labelProgress");
        spriteChest0 = Utils.GetChildSprite(spriteBar.transform, "spriteChest0");
        spriteChest1 = Utils.GetChildSprite(spriteBar.transform, "spriteChest1");
        buttonItem = parentItem.FindChild("buttonItem");
        spriteItem = Utils.GetChildSprite(buttonItem, "spriteItem");
        spriteCheckmark = Utils.GetChildSprite(buttonItem, "spriteCheckmark");
    }

    private void StartDungeon()
    {
        // Hot/Cold Dungeon
        EnviroEffectSettings loadedEnvironment = Game.DailyDungeon.curLevelDef.enviroEffectSettings;
        // The environment effect amount is reset on every start attempt, including attempts that
        // only open a warning.
        EnviroEffect.curAmount = 0;
        if (loadedEnvironment != null && loadedEnvironment.useEnviroEffect)
        {
            // Freeze and Dehydrate open a confirmation first, passing Game.StartDailyD as the yes
            // callback.
            switch (loadedEnvironment.type)
            {
                case EnviroEffectType.Freeze:
                    Game.PopupM.CreateConfirmation(new object[] { "Warning!", "The Ice Dungeon is extremely cold! Did you buy enough [ffa200]Sun Stones[-]?" }, false, Game.StartDailyD);
                    break;
                case EnviroEffectType.Dehydrate:
                    Game.PopupM.CreateConfirmation(new object[] { "Warning!", "The Desert Ruins are extremely hot! Did you buy enough [0182dc]Water Skins[-]?" }, false, Game.StartDailyD);
                    break;
                default:
                    break;
            }
        }
        else
        {
            Game.StartDailyD();
        }
    }

    public void SetContent(DailyDungeonDef dungeon)
    {
        timeRemainingForNextDungeon = Game.DungeonSettings.TimeRemaining;
        int currentDistance = dungeon.GetRoundedCurrentDistance();
        int targetDistance = dungeon.GetRoundedTargetDistance();
        labelTargetDist.text = "Legendary Prize at [FFAE00FF]" + targetDistance + "[-]m";

        labelName.text = dungeon.originalName;
        labelDesc.text = dungeon.description;

        float progress = dungeon.GetProgress();
        // A completed dungeon (progress of 1 or more) shows the play button dimmed and locked,
        // with no label and its collider disabled. It also hides the refresh panel and calls
        // CheckTheyGotPrize.
        if (progress >= 1)
        {
            parentRefresh.SetActive(false);
            spriteLock.SetActive(true);
            buttonPlay.SetActive(true);
            UISprite play = buttonPlay.GetComponent<UISprite>();
            DQUtils.DimSprite(play);
            Utils.FindGO(buttonPlay, "labelPlay").SetActive(false);
            buttonPlay.GetComponent<BoxCollider>().enabled = false;
            Game.DailyDungeon.CheckTheyGotPrize();
        }
        else
        {
            spriteLock.SetActive(false);
            buttonPlay.GetComponent<BoxCollider>().enabled = true;
            // A cooldown of 0 or less makes the dungeon playable. Otherwise the refresh panel
            // shows the remaining time and the price from GetGoldCooldownCost.
            int secondsTillNextRun = Game.CurDungeonInfo.GetSecondsTillNextRun();
            if (secondsTillNextRun <= 0)
            {
                canPlay = true;
                buttonPlay.SetActive(true);
                parentRefresh.SetActive(false);
            }
            else
            {
                canPlay = false;
                buttonPlay.SetActive(false);
                parentRefresh.SetActive(true);
                SetReadyText(secondsTillNextRun);
                int goldCooldownCost = GetGoldCooldownCost();
                labelGold.text = goldCooldownCost.ToString();
            }
        }

        // All four mod rows are hidden first, so rows filled by an earlier SetContent do not stay
        // visible.
        foreach (UILabel label in labelMods)
        {
            label.gameObject.SetActive(false);
        }
        foreach (UISprite sprite in spriteMods)
        {
            sprite.gameObject.SetActive(false);
        }

        int[] allConditions = dungeon.GetAllRules();
        // i walks every rule while j tracks the rows shown. Each rule with value 1 takes the next
        // row, stopping after four. For example, rules {0,1,1,0,1} fill rows 0 to 2 with
        // conditionsText[1], [2] and [4]. Rules that are also in the current set are coloured
        // yellow.
        for (int i = 0, j = 0; i < allConditions.Length && j < spriteMods.Length; ++i)
        {
            int value = allConditions[i];
            if (value == 1)
            {
                string text = GameDetails.conditionsText[i];
                spriteMods[j].gameObject.SetActive(true);
                UILabel label = labelMods[j];
                label.gameObject.SetActive(true);
                label.text = text;
                bool isModInCurrentSet = dungeon.IsRuleInCurrentSet(i);
                label.color = isModInCurrentSet ? Color.yellow : Color.white;
                ++j;
            }
        }

        int itemId = dungeon.itemId;
        GearDef item = Game.GearM.GetGearByID(itemId);
        // The checkmark shows only when exactly 3 prizes have been awarded; otherwise the item
        // button opens the teaser popup.
        bool gotPrize = Game.CurDungeonInfo.AwardedPrizes == 3;
        spriteCheckmark.gameObject.SetActive(gotPrize);
        if (!gotPrize)
        {
            buttonItem.GetComponent<ButtonNGUI>().ClickCallback = () =>
            {
                PopupManager.ShowDungeonPopup(DungeonPopupType.Teaser);
            };
        }

        // Distance is capped at the target, so the label and the bar never go past full. For
        // example, 250 of 600 m gives a fill of 0.417: chest0 (threshold 0.333) shows open and
        // chest1 (threshold 0.666) stays closed.
        if (currentDistance > targetDistance)
        {
            currentDistance = targetDistance;
        }
        labelProgress.text = currentDistance + "/" + targetDistance + "m";
        float fillAmmount = (float)currentDistance / (float)targetDistance;
        spriteBar.fillAmount = fillAmmount;
        spriteChest0.spriteName = fillAmmount >= 0.333f ? "dungeon_OpenChest" : "dungeon_ClosedChest";
        spriteChest1.spriteName = fillAmmount >= 0.666f ? "dungeon_OpenChest" : "dungeon_ClosedChest";
        spriteItem.spriteName = "gearIcon_" + dungeon.itemId;
    }

    public void SkipCooldown()
    {
        DailyDungeonDef dungeon = Game.DailyDungeon;
        // The price is recomputed from the cooldown at click time, so it can differ from the
        // label, which refreshes only every 15 s.
        int cost = GetGoldCooldownCost();
        if (!Game.PlayerM.HasCurrency(E.Currency.Gold, cost))
        {
            UIManager.ShowNotEnoughGoldPopup(null);
        }
        else
        {
            // With enough gold, the metric is reported, the gold is taken, the dungeon is started
            // and this popup is closed, in that order.
            ServerManager.ReportMetric(E.MetricType.DailyDungeonRefreshGold, cost);
            Game.PlayerM.DecreaseCurrency(E.Currency.Gold, cost);
            Game.StartDailyD();
            Game.PopupM.RemoveActivePopup(false);
        }
    }

    private void SetReadyText(int seconds)
    {
        // Only Hours, Minutes and Seconds are formatted, so whole days are dropped: 3725 s gives
        // 01:02:05, and 90000 s (25 h) gives 01:00:00.
        TimeSpan span = TimeSpan.FromSeconds(seconds);
        string time = String.Format("{0:D2}:{1:D2}:{2:D2}", span.Hours, span.Minutes, span.Seconds);
        labelReady.text = "Ready in: [4CFF4C]" + time + "[-]";
    }

    private void Update()
    {
        string timeToNextDungeon;
        // The remaining time is timeRemainingForNextDungeon minus the seconds since the app
        // started; a value of zero or less displays 00:00:00.
        TimeSpan timeRemaining = TimeSpan.FromSeconds((float)timeRemainingForNextDungeon.TotalSeconds - Time.realtimeSinceStartup);
        if (timeRemaining <= TimeSpan.Zero)
        {
            timeToNextDungeon = "00:00:00";
        }
        else
        {
            timeToNextDungeon = String.Format("{0:D2}:{1:D2}:{2:D2}", timeRemaining.Hours, timeRemaining.Minutes, timeRemaining.Seconds);
        }
        labelNext.text = "Next Dungeon In: [4CFF4C]" + timeToNextDungeon + "[-]";

        if (!canPlay)
        {
            goldUpdateTimer += Time.deltaTime;
            if (goldUpdateTimer >= (15))
            {
                goldUpdateTimer = 0;
                int goldCooldownCost = GetGoldCooldownCost();
                labelGold.text = goldCooldownCost.ToString();
            }

            timer += Time.deltaTime;
            if (timer >= (1))
            {
                timer = 0;
                DailyDungeonDef dungeon = Game.DailyDungeon;
                int secondsTillNextRun = Game.CurDungeonInfo.GetSecondsTillNextRun();
                // Negative values are not displayed. At exactly 0, the text shows 00:00:00 just
                // before the play button replaces the panel.
                if (secondsTillNextRun >= 0)
                {
                    SetReadyText(secondsTillNextRun);
                }
                // Once the cooldown has run out, the play button is shown and canPlay stops
                // further ticks until the next SetContent.
                if (secondsTillNextRun <= 0)
                {
                    buttonPlay.SetActive(true);
                    parentRefresh.SetActive(false);
                    canPlay = true;
                }
            }
        }
    }

    private int GetGoldCooldownCost()
    {
        int seconds = Game.CurDungeonInfo.GetSecondsTillNextRun();
        // The cost is 12 gold per remaining second, floored at 0. A 300 s cooldown costs 3600
        // gold, and a negative one costs 0.
        int result = Mathf.Max(0, seconds * kGoldPerSecond);
        return result;
    }
}
