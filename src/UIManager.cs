/*
 * Owns the game's top-level UI. When the object wakes it finds the ten screen panels and the
 * overlay components by name, keeps references to them, and from then on switches which panel is
 * shown. Other code calls it for floating damage and scroll labels, loot text, tips, achievement
 * and item notices, screen fades and wipes, and attribute values formatted for display. Enemy HP
 * bars and attack symbols are recycled through two static queues shared by every instance. The
 * static not-enough-currency popups chain the caller's callback with one that opens the premium
 * shop on the matching tab.
 */
using System.Collections;
using System.Collections.Generic;

public class UIManager : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Values 0 to 9 index panelObjects and name the scene objects, e.g. WorldMap is found as
    /// "panelWorldMap". The value none is 10 and lies outside the array, so it only marks that no
    /// panel is showing.
    /// </summary>
    public enum Panels
    {
        MainMenu = 0,
        Instructions = 1,
        GameOver = 2,
        HUD = 3,
        LevelEnd = 4,
        Intro = 5,
        Player = 6,
        GameMode = 7,
        WorldMap = 8,
        Minigame = 9,
        none
    }



    public Panels curPanel;

    /// <summary>
    /// Holds one object per Panels value from 0 to 9, and its length sets how many panels Awake
    /// looks up and ShowPanel hides.
    /// </summary>
    public UnityEngine.GameObject[] panelObjects = new UnityEngine.GameObject[10];

    private UIWidget containerLoot;
    private UILabel labelLoot;

    private CmpAchievementUnlocked cmpAchievementUnlocked;
    private CmpItemFound cmpItemFound;
    private CmpTextSlideout cmpTextSlideout;
    private CmpTip cmpTip;

    public UnityEngine.Camera uiCamera;

    //cache references
    [UnityEngine.HideInInspector]
    public MainMenu mainMenu;

    [UnityEngine.HideInInspector]
    public Instructions instructions;

    [UnityEngine.HideInInspector]
    public GameOver gameOver;

    [UnityEngine.HideInInspector]
    public HUD hud;

    [UnityEngine.HideInInspector]
    public PanelLevelEnd panelLevelEnd;

    [UnityEngine.HideInInspector]
    public PanelIntro panelIntro;

    [UnityEngine.HideInInspector]
    public PanelPlayer panelPlayer;

    [UnityEngine.HideInInspector]
    public PanelGameMode panelGameMode;

    [UnityEngine.HideInInspector]
    public PanelWorldMap panelWorldMap;

    [UnityEngine.HideInInspector]
    public PanelMinigame panelMinigame;

    [UnityEngine.HideInInspector]
    private UnityEngine.GameObject screenWipe;

    [UnityEngine.HideInInspector]
    private UnityEngine.GameObject screenFade;

    [UnityEngine.HideInInspector]
    private UVShrinker uvShrinker;

    [UnityEngine.HideInInspector]
    public RetroFade uiFader;

    [UnityEngine.HideInInspector]
    public UIAtlas gearAtlas;

    [UnityEngine.HideInInspector]
    public UIAtlas itemAtlas;

    [UnityEngine.HideInInspector]
    public UIAtlas uiAtlas;

    /// <summary>
    /// These pools are static, so they outlive any one UIManager and are shared by all callers of
    /// the static get and pool methods.
    /// </summary>
    private static Queue<cmpEnemyHPBar> HPBarPool = new Queue<cmpEnemyHPBar>();
    private static Queue<CmpAttackSymbol> AtkSymbolPool = new Queue<CmpAttackSymbol>();

    public bool ShouldShowQuit;

    void Awake()
    {
        // Each slot is filled by name from the enum value at that index, so adding a panel needs
        // both a new enum value and a larger array.
        for (int i = 0; i < panelObjects.Length; i++)
            panelObjects[i] = UnityEngine.GameObject.Find("panel" + ((Panels)i).ToString());

        labelLoot = panelObjects[(int)Panels.HUD].transform.FindChild("containerLoot").FindChild("labelLoot").GetComponent<UILabel>();
        mainMenu = panelObjects[(int)Panels.MainMenu].GetComponent<MainMenu>();
        instructions = panelObjects[(int)Panels.Instructions].GetComponent<Instructions>();
        gameOver = panelObjects[(int)Panels.GameOver].GetComponent<GameOver>();
        hud = panelObjects[(int)Panels.HUD].GetComponent<HUD>();
        panelLevelEnd = panelObjects[(int)Panels.LevelEnd].GetComponent<PanelLevelEnd>();
        panelIntro = panelObjects[(int)Panels.Intro].GetComponent<PanelIntro>();
        panelPlayer = panelObjects[(int)Panels.Player].GetComponent<PanelPlayer>();
        panelGameMode = panelObjects[(int)Panels.GameMode].GetComponent<PanelGameMode>();
        panelWorldMap = panelObjects[(int)Panels.WorldMap].GetComponent<PanelWorldMap>();
        panelMinigame = panelObjects[(int)Panels.Minigame].GetComponent<PanelMinigame>();

        // The loot text starts fully transparent and becomes visible only through UpdateLoot.
        containerLoot = panelObjects[(int)Panels.HUD].transform.FindChild("containerLoot").GetComponent<UIWidget>();
        containerLoot.alpha = 0;

        uiCamera = UnityEngine.GameObject.Find("UI Root").transform.FindChild("Camera").GetComponent<UnityEngine.Camera>();

        cmpAchievementUnlocked = uiCamera.transform.FindChild("panelComponents").transform.FindChild("cmpAchievementUnlocked").GetComponent<CmpAchievementUnlocked>();
        cmpItemFound = uiCamera.transform.FindChild("panelComponents").transform.FindChild("cmpItemFound").GetComponent<CmpItemFound>();
        cmpTextSlideout = uiCamera.transform.FindChild("panelComponents").transform.FindChild("cmpTextSlideout").GetComponent<CmpTextSlideout>();
        cmpTip = uiCamera.transform.FindChild("panelComponents").transform.FindChild("cmpTip").GetComponent<CmpTip>();

        screenWipe = UnityEngine.GameObject.Find("Main Camera").transform.FindChild("cmpScreenWipe").gameObject;
        screenFade = UnityEngine.GameObject.Find("cmpFade").gameObject;

        uvShrinker = screenWipe.GetComponent<UVShrinker>();
        uiFader = screenFade.GetComponent<RetroFade>();

        gearAtlas = UnityEngine.Resources.Load("Atlas/Gear", typeof(UIAtlas)) as UIAtlas;
        itemAtlas = UnityEngine.Resources.Load("Atlas/Items", typeof(UIAtlas)) as UIAtlas;
        uiAtlas = UnityEngine.Resources.Load("Atlas/UI_Atlas", typeof(UIAtlas)) as UIAtlas;

        screenWipe.SetActive(false);
        // This call comes last because it reads hud and panelPlayer, which are cached above.
        SetPromoState(false);
    }

    public void UpdateLoot(string lootText)
    {
        // Empty text leaves the loot display untouched.
        if (lootText != string.Empty)
        {
            containerLoot.alpha = 1;
            labelLoot.text = lootText;
            StartCoroutine(Loot(1));
        }
    }

    public void CreateDamageLabel(float damage, UnityEngine.Vector3 pos, UnityEngine.Color color)
    {
        //don't show damage numbers if the game option is toggled
        if (Game.PlayerM.CurPlayer.optionToggles[(int)E.MoreOptions.HideDamageNumbers])
        return;

        // The clamp only sets the label size. It runs from 0.5 at damage 1 or less to 1.0 at 150
        // or more, e.g. 75 gives 0.5 + 0.5 / 2 = 0.75. The displayed text still uses the unclamped
        // damage.
        float damageAmount = UnityEngine.Mathf.Clamp(damage, 1, 150);
        float fontSizeModifier = 0.5f + (damageAmount / 150) / 2;
        FXManager.SpawnDamageLabel(DQUtils.WorldToNGUI(pos), damage.ToString(), color, fontSizeModifier);
    }

    public void CreateScrollLabel(UnityEngine.Vector3 pos, string text, UnityEngine.Color? color, int fontModifier = 0)
    {
        FXManager.SpawnScrollLabel(DQUtils.WorldToNGUI(pos), text, color, fontModifier);
    }

    public static void PoolEnemyHPBar(cmpEnemyHPBar Bar)
    {
        // A pooled bar is deactivated and kept so that GetEnemyHPBar can reactivate it instead of
        // creating a new one.
        HPBarPool.Enqueue(Bar);
        Bar.gameObject.SetActive(false);
    }

    public static cmpEnemyHPBar GetEnemyHPBar()
    {
        cmpEnemyHPBar retVal;
        // A pooled bar is reused when one exists. Otherwise a new one is loaded from resources,
        // initialised and parented under the FX UI parent, so that setup runs once per bar.
        if (HPBarPool.Count > 0)
        {
            retVal = HPBarPool.Dequeue();
            retVal.gameObject.SetActive(true);
        }
        else
        {
            retVal = GameResources.InstantiateResource<cmpEnemyHPBar>("UI/Cmps/cmpHPBar");
            retVal.Init();
            retVal.transform.SetParent(FXManager.FXUIParent);
            
        }
        return retVal;
    }

    public static void PoolEnemyAtkSymbol(CmpAttackSymbol Symbol)
    {
        AtkSymbolPool.Enqueue(Symbol);
        Symbol.gameObject.SetActive(false);
    }

    public static CmpAttackSymbol GetEnemyAtkSymbol()
    {
        CmpAttackSymbol retval;
        if (AtkSymbolPool.Count > 0)
        {
            retval = AtkSymbolPool.Dequeue();
            retval.gameObject.SetActive(true);
        }
        else
        {
            // New symbols are also given unit local scale after parenting, while pooled ones keep
            // the scale they had.
            retval = GameResources.InstantiateResource<CmpAttackSymbol>("UI/Cmps/cmpAttackSymbol");
            retval.Init();
            retval.transform.SetParent(FXManager.FXUIParent);
            retval.transform.localScale = UnityEngine.Vector3.one;
        }
        return retval;
    }

    IEnumerator Loot(float delay)
    {
        // After the delay the loot container fades from alpha 1 down to 0.01 in 100 steps spaced
        // at least 0.01 seconds apart, so the fade takes at least about one second.
        yield return new UnityEngine.WaitForSeconds(delay);
        for (int i = 0; i < 100; i++)
        {
            containerLoot.alpha = 1.0f - ((float)i / 100.0f);
            yield return new UnityEngine.WaitForSeconds(0.01f);
        }
    }

    public void ShowAchievementUnlocked(AchievementDef def)
    {
        cmpAchievementUnlocked.AddAchievement(def);
    }

    public void ShowItemFound(UseItemDef def)
    {
        cmpItemFound.AddItemFound(def);
    }

    public void ShowTextSlideout(string text)
    {
        cmpTextSlideout.AddText(text);
    }

    public void ShowTipText(MapNodeTipInfo _toDisplay)
    {
        cmpTip.Add(_toDisplay);
    }

    public void CloseTipText(string text = "")
    {
        cmpTip.CloseText(text);
    }

    public void UpdatePlayerHeader()
    {
        // The header is refreshed only while the player panel is the one showing.
        if (curPanel == Panels.Player)
        {
            panelPlayer.UpdateHeader();

        }
    }

    public void ShowPanel(Panels panel, Context ctx = null)
    {


        curPanel = panel;

        // Every panel is hidden first, so afterwards exactly one panel or none is active. The
        // chosen panel is then initialised with the given context each time it is shown.
        for (int i = 0; i < panelObjects.Length; i++)
        {
            panelObjects[i].SetActive(false);
        }
        if (curPanel != Panels.none)
        {
            panelObjects[(int)curPanel].SetActive(true);
            panelObjects[(int)curPanel].GetComponent<Panel>().Init(ctx);
        }
    }

    public void HidePanel(bool hideCurrent = true)
    {
        for (int i = 0; i < panelObjects.Length; i++)
        {
            panelObjects[i].SetActive(false);
        }

        // Setting curPanel to none makes UpdateCurrentPanel and UpdatePlayerHeader do nothing
        // until a panel is shown again.
        curPanel = Panels.none;
    }

    public static void ShowNotEnoughCurrencyPopup(bool gold, System.Action updateCallback)
    {
        // True picks the gold popup and false the epic coin popup.
        if (gold)
        {
            ShowNotEnoughGoldPopup(updateCallback);
        }
        else
        {
            ShowNotEnoughEpicPopup(updateCallback);
        }
    }

    public void SetPromoState(bool state)
    {
        if (hud.containerPromo != null)
        {
            hud.containerPromo.SetActive(state);
        }
        if (panelPlayer.buttonPromo != null)
        {
            panelPlayer.buttonPromo.SetActive(state);
        }
    }

    public string GetQuestIconName(bool isHudIcon = true)
    {
        if (Game.QuestM.GetQuest() != null)
        {
            // Any quest type other than distance, enemy kill and spell use gets the item-use icon,
            // and the HUD variants add a "_HUD" suffix.
            switch (Game.QuestM.GetQuest().questType)
            {
                case (int)E.QuestType.Distance:
                    return isHudIcon ? "quest_distance_HUD" : "quest_distance";
                case (int)E.QuestType.EnemyKill:
                    return isHudIcon ? "quest_enemyKill_HUD" : "quest_enemyKill";
                case (int)E.QuestType.SpellUse:
                    return isHudIcon ? "quest_spellUse_HUD": "quest_spellUse";
                default: return isHudIcon ? "quest_itemUse_HUD" : "quest_itemUse";
            }
        }
        // Returns an empty string when there is no current quest.
        return string.Empty;
    }

    public static void ShowNotEnoughGoldPopup(System.Action callback = null)
    {
        // The shop opener is appended after the caller's callback, so when the combined delegate
        // is invoked the caller's code runs first. With a null callback only the shop opener
        // remains.
        callback += GoldAndEpicCoinsPopupCallback;
        Game.PopupM.CreateConfirmation(new object[]
        {
            "Need Gold",
            "Not enough Gold. Want to get some more?"
        }, false, callback);
    }

    public static void ShowNotEnoughEpicPopup(System.Action callback = null)
    {
        callback += GoldAndEpicCoinsPopupCallback;
        Game.PopupM.CreateConfirmation(new object[]
        {
            "Need Epic Coins",
            "Not enough Epic Coins. Want to get some more?"
        }, false, callback);
    }

    public static void ShowNotEnoughPetOrbPopup(System.Action callback = null)
    {
        callback += PetOrbPopupCallback;
        Game.PopupM.CreateConfirmation(new object[]
        {
            "Need Orbs",
            "Not enough Orbs. Want to get some more?"
        }, false, callback);
    }

    public static void ShowNotEnoughChallengeTickets(System.Action callback = null)
    {
        callback += ChallengeTicketPopupCallback;
        Game.PopupM.CreateConfirmation(new object[]
        {
            "Need Tickets",
            "Not enough Challenge Tickets. Want to get some more?"
        }, false, callback);
    }

    private static void GoldAndEpicCoinsPopupCallback()
    {
        // Gold and epic coins open the premium shop with 0, while orbs and tickets below open it
        // with 1.
        Game.PopupM.SetActivePopup(E.PopupList.PremiumShop).GetComponent<PopupPremiumShop>().Init(0);
    }

    private static void PetOrbPopupCallback()
    {
        Game.PopupM.SetActivePopup(E.PopupList.PremiumShop).GetComponent<PopupPremiumShop>().Init(1);
    }

    private static void ChallengeTicketPopupCallback()
    {
        Game.PopupM.SetActivePopup(E.PopupList.PremiumShop).GetComponent<PopupPremiumShop>().Init(1);
    }

    /// <summary>
    /// t moves by deltaTime divided by speed each frame, so speed is roughly the fade length in
    /// seconds, e.g. 2 gives a two-second fade. After a fade out, the named panel, if any, is
    /// hidden.
    /// </summary>
    IEnumerator FadeInPanel(UIPanel widget, bool fadeIn = true, float speed = 1, Panels panel = Panels.none)
    {
        float t = fadeIn ? 0 : 1;

        widget.alpha = t;

        if (fadeIn)
        {
            while (t < 1)
            {
                t += Game.Clock.deltaTime / speed;

                widget.alpha = t;
                yield return null;
            }
        }
        else
        {
            while (t > 0)
            {
                t -= Game.Clock.deltaTime / speed;

                widget.alpha = t;
                yield return null;
            }
            if (panel != Panels.none)
            {
                panelObjects[(int)panel].GetComponent<Panel>().Hide();
            }
        }

    }

    public void UpdateCurrentPanel()
    {
        switch (curPanel)
        {
            case UIManager.Panels.Player:
                panelPlayer.UpdateHeader();
                break;
            case UIManager.Panels.WorldMap:
                panelWorldMap.UpdateContents();
                break;
        }
    }

    public float GetAttribDisplayValue(E.Attribs attrib, float attribValue = -9999, bool isDiff = false, GearDef gear = null)
    {
        if (Game.Data == null)
            return 0;

        // Attribute data is indexed by the enum value.
        AttributeDef def = Game.Data.attributes.attributeData[(int)attrib];

        float displayValue;
        if (gear != null && gear.legendaryLevelCount > 0)
        {
            displayValue = GearManager.GetLegendaryGearAttribValue(attrib, gear);
        }
        else
        {
            // -9999 is the default meaning no value was passed, in which case the player's current
            // value is used.
            displayValue = attribValue == -9999 ? Game.PlayerM.GetAttribValue(attrib) : attribValue;
        }

        if (def.valueClamp != null)
        {
            // The lower bound of valueClamp is added when the value falls below it, or when the
            // value is a difference.
            if (displayValue < def.valueClamp[0] || isDiff)
            {
                displayValue += def.valueClamp[0];
            }
        }

        if (def.valueClamp != null && def.displayClamp != null)
        {
            // Applies only when both the value range and the display range exist, passing the
            // value with both ranges to Utils.Remap.
            displayValue = Utils.Remap(displayValue, def.valueClamp[0], def.valueClamp[1], def.displayClamp[0], def.displayClamp[1]);
        }

        if (def.displayClamp == null && def.displayValueModifier != 1)
        {
            // Without a display range, the value is scaled by displayValueModifier and rounded,
            // e.g. 0.15 with modifier 100 gives 15.
            displayValue = UnityEngine.Mathf.Round(displayValue * def.displayValueModifier);
        }

        if (def.isLowerBetter && def.displayClamp != null)
        {
            // Lower-is-better attributes that have a display range are negated, so a value that
            // maps to 25 is shown as -25.
            displayValue *= -1;
        }

        // The result is always a whole number, even though it is returned as a float.
        return UnityEngine.Mathf.RoundToInt(displayValue);
    }

    public void AreaFade(float accel, float stepSize, float dir, UnityEngine.Color color = default(UnityEngine.Color))
    {
        // The fade object is activated before the fade starts, so RetroFade runs even if the
        // object was disabled.
        screenFade.SetActive(true);
        uiFader.StartFade(accel, stepSize, dir, color);
    }

    public bool IsFading()
    {
        return uiFader.isFading;
    }

    public void NewAreaWipe(float accel, float size, UnityEngine.Color color = default(UnityEngine.Color))
    {
        // The wipe object is deactivated in Awake, so it is switched on before the UVShrinker
        // coroutine runs on this manager.
        screenWipe.SetActive(true);
        StartCoroutine(uvShrinker.ShinkTex(color, accel, size));
    }

    public void EndAreaWipe(float accel, float size, UnityEngine.Color color = default(UnityEngine.Color))
    {
        screenWipe.SetActive(true);
        StartCoroutine(uvShrinker.ShinkTex(color, accel, size));
    }

    /// <summary>
    /// Resets the UVShrinker after a wipe and leaves the wipe object active.
    /// </summary>
    public void EndAreaWipeReset()
    {
        uvShrinker.Reset();

    }

    public static void UIFollowTarget(UnityEngine.Transform UIElement, UnityEngine.Transform Target, UnityEngine.Vector3 Offset)
    {
        // The target's world position goes to viewport coordinates through the main camera, then
        // back to world space through the UI camera, so the element sits over the target on
        // screen. Offset is applied in UI camera world space.
        UnityEngine.Vector3 newPosViewport = UnityEngine.Camera.main.WorldToViewportPoint(Target.position);
        newPosViewport = Game.UI.uiCamera.ViewportToWorldPoint(newPosViewport);
        UIElement.position = newPosViewport + Offset;
    }
}
