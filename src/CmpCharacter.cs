/*
 * Character tab of the player panel. Awake looks up every label, sprite and container once by
 * child name. Init runs each time the tab opens: it shows the tab, handles the quest tip or quest
 * creation, and refreshes everything through UpdateInformation. It then sets the area background,
 * runs CheckTips, and flags whether the daily dungeon can be entered. UpdateInformation reads the
 * current player, attribute tables and bonus state from the Game singletons, and writes the level,
 * XP bar, gear icons, two stat columns, bonus colors and lock or sale markers. The promo popup is
 * shown, and the daily login check repeated, at most until each first succeeds on this instance.
 */
using UnityEngine;

public class CmpCharacter : CmpActiveTab
{
    private UILabel labelLevel;
    private UILabel labelXP;
    private UILabel labelStats;
    private UILabel labelStatValues;
    private UILabel labelStatValuesTwo;
    private UILabel labelPoints;
    private UILabel labelHP;
    private UILabel labelMP;

    private UISprite spriteArea;
    private UISprite spritePoints;
    private UISprite spriteLoop;
    private UISprite spriteDoubleXP;
    private UISprite spriteXPBar;
    private UISprite spriteBarFrame;
    private UISprite spriteLevelIcon;
    private UISprite spriteSkillsFlash;
    private UISprite spritePlayerFrame;
    private UISprite spritePlayerLevel;
    private UISprite spriteSale;

    private PlayerAnimation playerSprite;
    /// <summary>
    /// Four gear slots found as children cmpGear0 to cmpGear3. Each slot reads curGear through its
    /// own gearIndex.
    /// </summary>
    private CmpGearIcon[] cmpGearIcons = new CmpGearIcon[4];
    /// <summary>
    /// Index order is gear, items, spells, matching shopUnlockLevels and tipsSeen entries 0 to 2 in
    /// CheckTips.
    /// </summary>
    private GameObject[] shopButtons = new GameObject[3];
    private GameObject[] shopLocks = new GameObject[3];
    private GameObject spriteDailyDIndicator;
    /// <summary>
    /// Index i matches both bonusData[i] and E.PlayerBonuses value i in UpdateInformation.
    /// </summary>
    private UISprite[] spriteBonuses = new UISprite[3];

    private UIWidget containerDetails;
    private UIWidget containerShops;
    private UIWidget containerGear;
    private UIWidget containerMoreButtons;
    private UIWidget containerPlayerIcon;
    private UIWidget containerStats;
    private UIWidget containerDungeonLock;

    private bool shownPromo = false;
    /// <summary>
    /// Stays false while LoginCheck returns false, so the check is retried on every Init until it
    /// returns true.
    /// </summary>
    private bool checkedDailyLogin = false;

    private void Awake()
    {
        Transform dbuttonTrans = transform.FindChild("buttonDailyD");
        spriteDailyDIndicator = Utils.FindGO(dbuttonTrans, "spriteIndicator");
        containerDetails = transform.FindChild("containerDetails").GetComponent<UIWidget>();
        containerShops = transform.FindChild("containerShops").GetComponent<UIWidget>();
        containerGear = transform.FindChild("containerGear").GetComponent<UIWidget>();
        containerMoreButtons = transform.FindChild("containerMoreButtons").GetComponent<UIWidget>();
        containerPlayerIcon = containerDetails.transform.FindChild("containerPlayerIcon").GetComponent<UIWidget>();
        containerStats = containerDetails.transform.FindChild("containerStats").GetComponent<UIWidget>();
        containerDungeonLock = transform.FindChild("containerDailyDLock").GetComponent<UIWidget>();

        playerSprite = containerPlayerIcon.transform.FindChild("spritePlayer").GetComponent<PlayerAnimation>();

        spriteArea        = containerPlayerIcon.transform.FindChild("spriteAreaBG").GetComponent<UISprite>();
        spriteLoop        = containerPlayerIcon.transform.FindChild("spriteLoop").GetComponent<UISprite>();
        spriteDoubleXP    = containerPlayerIcon.transform.FindChild("spriteDoubleXP").GetComponent<UISprite>();
        spriteXPBar       = containerPlayerIcon.transform.FindChild("spriteBarFill").GetComponent<UISprite>();
        spritePoints      = containerMoreButtons.transform.FindChild("buttonSkills").FindChild("spritePoints").GetComponent<UISprite>();
        spriteSkillsFlash = containerMoreButtons.transform.FindChild("buttonSkills").FindChild("spriteFlash").GetComponent<UISprite>();
        spritePlayerFrame = containerPlayerIcon.transform.FindChild("spriteAreaFrame").GetComponent<UISprite>();

        // spritePlayerLevel and spriteLevelIcon are the same spriteIcon child. UpdateInformation
        // sets the shield first, and the legend icon set later wins.
        spritePlayerLevel = containerPlayerIcon.transform.FindChild("spriteIcon").GetComponent<UISprite>();
        spriteBarFrame    = spriteXPBar.transform.FindChild("spriteBarFrame").GetComponent<UISprite>();
        spriteLevelIcon   = containerPlayerIcon.transform.FindChild("spriteIcon").GetComponent<UISprite>();

        spriteSale        = containerShops.transform.FindChild("buttonGoldShop").transform.FindChild("spriteSale").GetComponent<UISprite>();

        labelLevel  = containerPlayerIcon.transform.FindChild("labelLevel").GetComponent<UILabel>();
        labelXP     = spriteXPBar.transform.FindChild("labelXP").GetComponent<UILabel>();
        labelStats  = containerStats.transform.FindChild("labelStats").GetComponent<UILabel>();

        labelStatValues    = containerStats.transform.FindChild("labelStatValues").GetComponent<UILabel>();
        labelStatValuesTwo = containerStats.transform.FindChild("labelStatValuesTwo").GetComponent<UILabel>();

        labelPoints = spritePoints.transform.FindChild("labelPoints").GetComponent<UILabel>();
        labelHP     = containerStats.transform.FindChild("labelHP").GetComponent<UILabel>();
        labelMP     = containerStats.transform.FindChild("labelMP").GetComponent<UILabel>();

        for ( int i = 0; i < cmpGearIcons.Length; i++ )
        {
            cmpGearIcons[i] = containerGear.transform.FindChild("cmpGear" + i.ToString()).GetComponent<CmpGearIcon>();
        }

        shopButtons[0] = containerShops.transform.FindChild("buttonGear").gameObject;
        shopButtons[1] = containerShops.transform.FindChild("buttonItems").gameObject;
        shopButtons[2] = containerShops.transform.FindChild("buttonSpells").gameObject;

        for ( int i = 0; i < shopButtons.Length; i++ )
        {
            shopLocks[i] = shopButtons[i].transform.FindChild("lock").gameObject;
        }

        for ( int i = 0; i < spriteBonuses.Length; i++ )
        {
            spriteBonuses[i] = containerPlayerIcon.transform.FindChild("spriteBonus" + i.ToString()).GetComponent<UISprite>();
        }

        // Clicking the daily-dungeon lock overlay opens a popup stating the unlock level.
        containerDungeonLock.transform.GetComponentInChildren<ButtonNGUI>().ClickCallback = DungeonLockCallback;
    }

    private void QuestPopupCallback()
    {
        Game.QuestM.CreateQuest(false);
    }

    public override void Init()
    {
        gameObject.SetActive(true);

        if ( Game.PlayerM.CurPlayer.level >= GameDetails.questAvailableAtLevel )
        {
            // tipsSeen[3] marks the quest tip. The first time the quest level is reached, it is
            // marked seen before the popup opens. Quest creation is then handed to
            // QuestPopupCallback, which is passed with the popup.
            if ( Game.PlayerM.CurPlayer.tipsSeen[3] == 0 )
            {
                Game.PlayerM.CurPlayer.tipsSeen[3] = 1;
                TipDef data = Game.Data.tips.tipData[3];
                Game.PopupM.SetActivePopup(E.PopupList.Info, false, false, QuestPopupCallback).GetComponent<PopupInfo>().SetValues(data.title, data.desc, data.iconName, null, false);
            }
            else
            {
                Game.QuestM.CreateQuest(false);
            }
        }
        UpdateInformation();

        playerSprite.Init(-1);
        Game.SoundM.SetMusicTrackFaded(E.MusicList.Menu, 0.5f);
        // The background comes from the furthest level reached. That float stat, cast to int,
        // indexes levelData, and its charScreenIconID forms the name; for example, an id of 2
        // gives "charScreen_area2".
        spriteArea.spriteName = "charScreen_area" + Game.LevelM.levelData.levelData[(int)Game.PlayerM.CurPlayer.statsOverall[(int)E.StatsOverall.FurthestLevel]].charScreenIconID.ToString();

        CheckTips();
        Game.CheckKeyItems();

        // The promo popup appears only on the first Init of this instance.
        if ( !shownPromo )
        {
            PopupManager.ShowPromoPopup();
            shownPromo = true;
        }

        if ( !checkedDailyLogin )
        {
            if ( DailyLoginManager.LoginCheck(Game.PlayerM.CurPlayer) )
            {
                checkedDailyLogin = true;
            }
        }

        int id = Game.PlayerM.CurPlayerIndex;
        // Needs no accumulated run distance, active and valid dungeon settings, and either the
        // unlock level or a legend level above 0. For example, a player below the level with
        // legendLevel 1 still qualifies.
        bool validDungeonAvailable = Game.CurDungeonInfo.AccumulatedDistance == 0 &&
                                        Game.DungeonSettings.Active &&
                                        Game.DungeonSettings.Valid &&
                                        ( Game.PlayerM.CurPlayer.level >= GameDetails.dailyDungeonAvailableAtLevel ||
                                        ( Game.PlayerM.CurPlayer.level < GameDetails.dailyDungeonAvailableAtLevel &&
                                          Game.PlayerM.CurPlayer.LegendInfo.legendLevel > 0 ) );

        spriteDailyDIndicator.SetActive(validDungeonAvailable);
    }

    private void DungeonLockCallback()
    {
        Game.PopupM.CreateConfirmation(new object[2] { "Locked", "Daily Dungeon unlocks at level " + GameDetails.dailyDungeonAvailableAtLevel.ToString() }, true, null, null, null);
    }

    private void UpdateInformation()
    {
        Game.PlayerM.Init();
        labelLevel.text = Game.PlayerM.CurPlayer.level.ToString();
        // Counts as maxed only when strictly above maxLevel. That switches the frame, icon and bar
        // frame to purple and shows "maxed" with a full bar.
        bool isMaxedOut = Game.PlayerM.CurPlayer.level > GameDetails.maxLevel;
        spritePlayerFrame.spriteName = isMaxedOut ? "frame_pet_purple" : "frame_pet";
        spritePlayerLevel.spriteName = isMaxedOut ? "icon_shield_purple" : "icon_shield";
        // xpLevels is indexed by level minus 1. At level 1 with 50 xp and xpLevels[0] of 200, this
        // shows "50/200" and the next line fills the bar to 0.25.
        labelXP.text = isMaxedOut ? "maxed" : Game.PlayerM.CurPlayer.xp.ToString() + "/" + GameDetails.xpLevels[Game.PlayerM.CurPlayer.level - 1].ToString();
        spriteXPBar.fillAmount = isMaxedOut ? 1f : (float)Game.PlayerM.CurPlayer.xp / (float)GameDetails.xpLevels[Game.PlayerM.CurPlayer.level - 1];
        spriteBarFrame.spriteName = isMaxedOut ? "frame_xp_purple" : "frame_xp";

        spriteLevelIcon.spriteName = Game.PlayerM.CurPlayer.LegendInfo.legendLevel > 0 ? "icon_legend" : spriteLevelIcon.spriteName;

        for ( int i = 0; i < cmpGearIcons.Length; i++ )
        {
            cmpGearIcons[i].SetContents();
        }
        spriteSkillsFlash.gameObject.SetActive( Game.PlayerM.CurPlayer.skillPoints > 0 );
        spritePoints.gameObject.SetActive( Game.PlayerM.CurPlayer.skillPoints > 0 );
        labelPoints.text = Game.PlayerM.CurPlayer.skillPoints.ToString();

        labelHP.text = Game.PlayerM.GetAttribValue(E.Attribs.MaxHP, true, false).ToString();
        labelMP.text = Game.PlayerM.GetAttribValue(E.Attribs.MaxMana, true, false).ToString();
        // Damage is divided by attack rate, and the "/ 1f" does not change it. Damage 30 at rate
        // 1.5 gives 20, rounded for display.
        float damagePerSecond = Game.PlayerM.GetAttribValue(E.Attribs.Damage, true, false) / (Game.PlayerM.GetAttribValue(E.Attribs.AtkRate, true, false) / 1f);
        AttributeDef atrib = Game.Data.attributes.attributeData[(int)E.Attribs.Defense];
        string text = string.Empty;
        text += Mathf.RoundToInt(damagePerSecond).ToString() + "\n";
        // Each stat takes the display value from Game.UI, makes it positive, and clamps it to the
        // attribute's displayClamp minimum and maximum.
        text += Mathf.Clamp(Mathf.Abs(Game.UI.GetAttribDisplayValue(E.Attribs.Defense, Game.PlayerM.GetAttribValue(E.Attribs.Defense, true, false), false, null)), atrib.displayClamp[0], atrib.displayClamp[1]).ToString() + "\n";
        atrib = Game.Data.attributes.attributeData[(int)E.Attribs.MoveSpeedMax];
        text += Mathf.Clamp(Mathf.Abs(Game.UI.GetAttribDisplayValue(E.Attribs.MoveSpeedMax, Game.PlayerM.GetAttribValue(E.Attribs.MoveSpeedMax, true, false), false, null)), atrib.displayClamp[0], atrib.displayClamp[1]).ToString() + "\n";
        // Int and Luck pass -9999f in place of a PlayerM value and are only floored at 0, not
        // clamped.
        text += Mathf.Max(0f, Mathf.Abs(Game.UI.GetAttribDisplayValue(E.Attribs.Int, -9999f, false, null))).ToString() + "\n";
        text += Mathf.Max(0f, Mathf.Abs(Game.UI.GetAttribDisplayValue(E.Attribs.Luck, -9999f, false, null))).ToString() + "\n";
        labelStatValues.text = text.ToLower();

        // The second column opens with an NGUI green color tag and never closes it, so all its
        // lines are green.
        text = "[4CFF4C]";
        atrib = Game.Data.attributes.attributeData[(int)E.Attribs.AtkRate];
        text += Mathf.Clamp(Mathf.Abs(Game.UI.GetAttribDisplayValue(E.Attribs.AtkRate, Game.PlayerM.GetAttribValue(E.Attribs.AtkRate, true, false), false, null)), atrib.displayClamp[0], atrib.displayClamp[1]).ToString() + "\n";
        atrib = Game.Data.attributes.attributeData[(int)E.Attribs.Range];
        text += Mathf.Clamp(Mathf.Abs(Game.UI.GetAttribDisplayValue(E.Attribs.Range, Game.PlayerM.GetAttribValue(E.Attribs.Range, true, false), false, null)), atrib.displayClamp[0], atrib.displayClamp[1]).ToString() + "\n";
        atrib = Game.Data.attributes.attributeData[(int)E.Attribs.CritChance];
        text += Mathf.Clamp(Mathf.Abs(Game.UI.GetAttribDisplayValue(E.Attribs.CritChance, -9999f, false, null)), atrib.displayClamp[0], atrib.displayClamp[1]).ToString() + "\n";
        atrib = Game.Data.attributes.attributeData[(int)E.Attribs.Dodge];
        text += Mathf.Clamp(Mathf.Abs(Game.UI.GetAttribDisplayValue(E.Attribs.Dodge, -9999f, false, null)), atrib.displayClamp[0], atrib.displayClamp[1]).ToString() + "\n";
        atrib = Game.Data.attributes.attributeData[(int)E.Attribs.ResistAilment];
        text += Mathf.Clamp(Mathf.Abs(Game.UI.GetAttribDisplayValue(E.Attribs.ResistAilment, -9999f, false, null)), atrib.displayClamp[0], atrib.displayClamp[1]).ToString();
        labelStatValuesTwo.text = text.ToLower();

        // The loop icon shows only when MaxLoops is above 0. Its name uses the value clamped to
        // 1..4, so 6 loops gives "loop4".
        spriteLoop.gameObject.SetActive(Game.PlayerM.CurPlayer.statsOverall[(int)E.StatsOverall.MaxLoops] > 0f);
        spriteLoop.spriteName = "loop" + Mathf.Clamp(Game.PlayerM.CurPlayer.statsOverall[(int)E.StatsOverall.MaxLoops], 1f, 4f).ToString();

        // The double-XP icon is dimmed to dark grey unless the purchase setting is set.
        spriteDoubleXP.color = (SaveDataManager.Settings.purchaseDoubleXP ? Color.white : new Color(0.25f, 0.25f, 0.25f));

        // col carries over between iterations, so a status outside 0 to 4 reuses the previous
        // icon's color, or dark grey for the first icon.
        Color col = new Color(0.2f, 0.2f, 0.2f);
        for ( int i = 0; i < spriteBonuses.Length; i++ )
        {
            BonusDef bonusDef = Game.Data.bonuses.bonusData[i];
            // Shown when the bonus is enabled and either needs no key item (-1) or its key item
            // status is above 0.
            spriteBonuses[i].gameObject.SetActive(bonusDef.enabled && (bonusDef.requireKeyItem == -1 || Game.KeyItemM.GetKeyItemStatus(bonusDef.requireKeyItem) > 0));
            int status = Game.BonusM.GetCachedBonusStatus((E.PlayerBonuses)i);
            switch ( status )
            {
                case 0:
                    col = new Color(0.2f, 0.2f, 0.2f);
                    break;
                case 1:
                    col = new Color(0.31f, 0.22f, 0.05f);
                    break;
                case 2:
                    col = new Color(0.6f, 0.6f, 0.6f);
                    break;
                case 3:
                    col = new Color(0.97f, 0.7f, 0.05f);
                    break;
                case 4:
                    col = new Color(0.7f, 0.05f, 0.97f);
                    break;
            }
            spriteBonuses[i].color = col;
        }

        // Shown under the same level-and-legend condition that blocks the daily dungeon in Init.
        containerDungeonLock.gameObject.SetActive( Game.PlayerM.CurPlayer.level < GameDetails.dailyDungeonAvailableAtLevel && Game.PlayerM.CurPlayer.LegendInfo.legendLevel == 0 );

        spriteSale.gameObject.SetActive(Game.Server.IsSaleActive());
    }

    /// <summary>
    /// Turns attack rate or range into a colored word using thresholds from gearData, starting at
    /// index 1. The ifs are not chained, so the last threshold met wins; attack rate counts as
    /// faster when lower. Any other attribute returns an empty string.
    /// </summary>
    private string GetTextDisplay(E.Attribs attrib)
    {
        string strTxt = string.Empty;
        float num = Game.PlayerM.GetAttribValue(attrib, true, false);

        switch (attrib)
        {
            case E.Attribs.AtkRate:
                strTxt = "[FF5454]v. slow[-]";
                if (num <= Game.GearM.gearData.attackRate[1]) { strTxt = "[FF5454]slow[-]"; }
                if (num <= Game.GearM.gearData.attackRate[2]) { strTxt = "[FFC12B]med[-]"; }
                if (num <= Game.GearM.gearData.attackRate[3]) { strTxt = "[4CFF4C]fast[-]"; }
                if (num <= Game.GearM.gearData.attackRate[4]) { strTxt = "[4CFF4C]super[-]"; }
                break;
            case E.Attribs.Range:
                strTxt = "[FF5454]v. short[-]";
                if (num >= Game.GearM.gearData.range[1]) { strTxt = "[FF5454]short[-]"; }
                if (num >= Game.GearM.gearData.range[2]) { strTxt = "[FFC12B]med[-]"; }
                if (num >= Game.GearM.gearData.range[3]) { strTxt = "[4CFF4C]long[-]"; }
                if (num >= Game.GearM.gearData.range[4]) { strTxt = "[4CFF4C]super[-]"; }
                break;
        }
        return strTxt;
    }

    private void CheckTips()
    {
        // Each shop stays locked below its unlock level. On first reaching it, tip i pops up, the
        // shop button flashes, and tipsSeen[i] is set so this happens once.
        for ( int i = 0; i < 3; i++ )
        {
            shopLocks[i].SetActive(Game.PlayerM.CurPlayer.level < GameDetails.shopUnlockLevels[i] );

            if ( Game.PlayerM.CurPlayer.tipsSeen[i] == 0 && Game.PlayerM.CurPlayer.level >= GameDetails.shopUnlockLevels[i] )
            {
                TipDef data = Game.Data.tips.tipData[i];
                Game.PopupM.SetActivePopup(E.PopupList.Info, false, false, null).GetComponent<PopupInfo>().SetValues(data.title, data.desc, data.iconName, null, false);
                Game.PlayerM.CurPlayer.tipsSeen[i] = 1;
				shopButtons[i].GetComponent<ButtonNGUI>().SetFlash(true);
            }
        }

        // Tip 9 appears once, after key item 7 gets a status above 0.
        if ( Game.PlayerM.CurPlayer.tipsSeen[9] == 0 && Game.KeyItemM.GetKeyItemStatus(7) > 0 )
        {
            TipDef data2 = Game.Data.tips.tipData[9];
            Game.PopupM.SetActivePopup(E.PopupList.Info, false, false, null).GetComponent<PopupInfo>().SetValues(data2.title, data2.desc, data2.iconName, null, false);
            Game.PlayerM.CurPlayer.tipsSeen[9] = 1;
        }
    }
}
