/*
 * Builds in code the object trees that the game's scripts expect, from tables of text rows that
 * each give a path and the components to put on it. Build reads a row, Expand turns its brace
 * groups into one path each, Node finds or creates every object along that path, and Add attaches
 * each component and passes its member=value pairs to Set, which assigns them by reflection.
 * LoadAssets builds the named prefab table before the others so that later rows can load what it
 * placed, then places the art frames and patches values a row can't express. Load builds the
 * scene, activates its roots and only then wires the buttons' click actions onto the awake
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The host's assets, built in code: the main scene's objects that the scripts look up by name or tag,
/// with the fields the scene's prefabs set, and the placeholder prefabs and art that the code
/// instantiates or loads. The example and the tests (which link this file) load this one copy.
/// </summary>
public static class MainScene
{
    // The scene: "path[#tag][@x,y]: Component(field=value) ...". {a,b} and {0..2} expand; a name starting
    // with '!' is saved inactive; @x,y is the local position (the death line sits below the screen); a
    // field a.b is b of a's value; a first word Plane or Cube makes the object that primitive, with its mesh.
    // Roots are built inactive and activated when complete, so Awake finds children.
    const string M = "UI Root/Camera/", A = M + "panelPlayer/containerMain/containerActive/", T = A + "cmpPlayer/", R = A + "cmpPrestige/";
    /// <summary>
    /// More path prefixes, each ending in '/', so a row appends a child name directly; all are
    /// compile-time constants built on M and A, so changing M moves every UI row at once, and
    /// Load's Substring(M.Length) depends on every Clicks key starting with M.
    /// </summary>
    const string Tab = M + "panelPlayer/containerMain/containerTabs/", Pet = A + "cmpPets/", Inv = A + "cmpInventory/", Arrow = M + "panelMinigame/cmpMinigame0/";
    /// <summary>
    /// Rows are built in order, and a later row that names an existing path reuses that object and
    /// any component of the same type. For example, cmpGear1 first gets CmpGearIcon from the {0..3}
    /// row and then has gearIndex set on that same component. A row with no ": " only makes the
    /// objects along its path. The Concat appends one row per map node; for i = 3 it yields
    /// "…/node3@30,-300: UISprite BoxCollider ButtonNode(nodeID=3)", so each node sits 10 further
    /// right and 100 further down than the one before.
    /// </summary>
    static readonly string[] Scene = new[]
    {
        "Main Camera#MainCamera: Camera CameraFollow", "Main Camera/cmpScreenWipe: MeshRenderer UVShrinker",
        "{prefabBounds,prefabSpellBounds}: BoxCollider2D", "Death#Death@0,-5: BoxCollider2D", "_spawners/spawner{0..2}: BoxCollider2D",
        "_background/enviroDDHub: Enviro", "_background/enviroDDHub/staticSection/Fountain", "_background/fxPlayerFog: SpriteRenderer",
        "UI Root/Camera#UICamera: Camera", M + "cmpFade: UISprite RetroFade",
        M + "panelComponents/{cmpAchievementUnlocked,cmpItemFound,cmpTip}: UIWidget",
        M + "panelComponents/cmpAchievementUnlocked: CmpAchievementUnlocked", M + "panelComponents/cmpItemFound: CmpItemFound",
        M + "panelComponents/cmpTip: CmpTip", M + "panelComponents/cmpTextSlideout: CmpTextSlideout",
        M + "panelComponents/{cmpAchievementUnlocked/labelName,cmpAchievementUnlocked/labelDesc,cmpItemFound/labelName,cmpTextSlideout/label,cmpTip/labelText}: UILabel",
        M + "panelComponents/{cmpAchievementUnlocked,cmpItemFound,cmpTip}/spriteIcon: UISprite",
        // panels
        M + "panelMainMenu: MainMenu", M + "panelMainMenu/labelVersion: UILabel",
        M + "panelMainMenu/containerButtons/button1: UISprite ButtonSelectPlayer(playerSlot=0)",
        M + "panelMainMenu/containerButtons/button2: UISprite ButtonSelectPlayer(playerSlot=1)",
        M + "panelMainMenu/containerButtons/button3: UISprite ButtonSelectPlayer(playerSlot=2)",
        M + "panelMainMenu/containerButtons/button{1..3}/labelProgress: UILabel", M + "panelMainMenu/containerButtons/button{1..3}/labelNewGame: UILabel(text=New Game)",
        M + "panelMainMenu/containerButtons/button{1..3}/{spriteIcon,spriteArea,spriteActive}: UISprite",
        M + "panelMainMenu/containerButtons/button{1..3}/!spritePlayer: PlayerAnimation",
        M + "panelInstructions: Instructions", M + "panelInstructions/containerStep0/label: UILabel(text=Attack)",
        M + "panelInstructions/containerStep1/label: UILabel(text=Block)", M + "panelInstructions/containerStep2/label: UILabel(text=Charge attack)",
        M + "panelGameOver: GameOver", M + "panelGameOver/{containerWatchAd,containerTips,containerButtons,containerStats/containerGold,containerStats/containerKills,containerStats/containerTime}: UIWidget",
        M + "panelGameOver/containerStats/{labelTitle,containerKills/labelKills,containerTime/labelTime,containerGold/labelGold,containerGold/labelMultiplier}: UILabel",
        M + "panelGameOver/containerStats/{containerTime/spriteLoop,containerGold/spriteIcon}: UISprite",
        M + "panelGameOver/containerWatchAd/buttonWatchAd: UISprite ButtonGetItem", M + "panelGameOver/containerWatchAd/buttonWatchAd/labelRareChance: UILabel",
        M + "panelGameOver/{containerTips/labelTip,containerQuest/labelTitle,containerQuest/labelDesc,labelNewBest}: UILabel",
        M + "panelGameOver/containerQuest/{spriteQuest,spriteCollect,spriteFill}: UISprite",
        M + "panelGameOver/containerButtons/buttonOkay: UISprite ButtonNGUI", M + "panelGameOver/containerButtons/{buttonTweet,buttonLeaderboard}",
        M + "panelHUD: HUD", M + "panelHUD/containerLoot: UIWidget", M + "panelHUD/containerLoot/labelLoot: UILabel",
        M + "panelHUD/{containerPromo,containerFirstEntryArrows,containerGuideBlock,containerUseArrows,containerSplat,buttonSkills}",
        M + "panelHUD/{containerStamina,containerMagic,containerGold}: UIObject",
        M + "panelHUD/{containerFrozen,containerDehydrate,containerStamina,containerMagic,containerProgress,containerBossHP}/spriteFill: UISprite",
        M + "panelHUD/{containerStamina/spriteHeart,containerMagic/spriteMana,containerGold/spriteIcon,spriteFlash,containerSplat/splat{0..2}}: UISprite",
        M + "panelHUD/containerProgress/{spriteEndIcon,spriteLoop,spriteBossNear}: UISprite",
        M + "panelHUD/{containerStamina/labelStamina,containerMagic/labelMagic,containerGold/labelGold,containerScore/labelScore}: UILabel",
        M + "panelHUD/{containerDistance/labelDistance,containerDailyDungeon/labelLevel,labelLevel,labelWave,labelEffect,labelAreaComplete,labelDebug}: UILabel",
        // the use buttons, which HUD.Awake collects: item slot 0, the dungeon's special item, spell slot 0, the pet
        M + "panelHUD/{buttonItem0,buttonSpecial,buttonSpell0,buttonPet}/{spriteIcon,spriteCooldown,spriteFlash,spriteMudGoop,spriteFrozen}: UISprite",
        M + "panelHUD/{buttonItem0/labelQuantity,buttonSpecial/labelQuantity,buttonSpell0/labelCost}: UILabel", M + "panelHUD/buttonItem0: UISprite ButtonHUDUseItem",
        M + "panelHUD/buttonSpecial: UISprite ButtonHUDUseItem(isSpecialItem=true)", M + "panelHUD/buttonSpell0: UISprite ButtonHUDUseSpell", M + "panelHUD/buttonPet: UISprite ButtonHUDUsePet",
        M + "panelHUD/buttonQuit: UISprite ButtonQuit", M + "panelHUD/buttonPause: UISprite ButtonNGUI", M + "panelHUD/buttonDungeonMod: UISprite ButtonDungeonMod",
        M + "panelLevelEnd: PanelLevelEnd", M + "panelLevelEnd/{containerStats/containerGold,containerStats/containerKills,containerStats/containerTime,containerLoop}: UIWidget",
        M + "panelLevelEnd/{containerStats/containerGold/labelGold,containerStats/containerKills/labelKills,containerStats/containerTime/labelTime}: UILabel",
        M + "panelLevelEnd/{containerStats/labelRate,containerLoop/labelLoops,labelTap}: UILabel",
        M + "panelLevelEnd/containerProgress/{spriteLichHead,spriteAreaComplete{0..5},spriteAreaCheck{0..5},spritePath{1..5}}: UISprite",
        M + "panelLevelEnd/{labelTap/spriteLoopLeft,labelTap/spriteLoopRight,containerStats/containerGold/spriteIcon}: UISprite",
        M + "panelIntro: PanelIntro", M + "panelIntro/buttonStart: UISprite ButtonNGUI", M + "panelIntro/buttonStart/label: UILabel(text=Start)",
        M + "panelPlayer: PanelPlayer", M + "panelPlayer/containerMain{,/containerTabs,/containerActive}: UIWidget", M + "panelPlayer/buttonWorldMap: UISprite ButtonNGUI",
        Tab + "containerLocked: UIPanel", Tab + "containerLocked/spriteIcon: UISprite", Tab + "containerLocked/labelDesc: UILabel", Tab + "buttonPromo",
        A + "cmpPlayer: CmpCharacter", A + "cmpInventory: CmpInventory", A + "cmpPets: CmpPets", A + "cmpPrestige: CmpPrestige", A + "cmpRelics: CmpRelics",
        // the tab buttons, each opening its tab (E.PlayerTabs)
        Tab + "buttonTab0: UISprite ButtonPlayerTab", Tab + "buttonTab1: UISprite ButtonPlayerTab(tabIndex=1)", Tab + "buttonTab2: UISprite ButtonPlayerTab(tabIndex=2)",
        Tab + "buttonTab3: UISprite ButtonPlayerTab(tabIndex=3)", Tab + "buttonTab4: UISprite ButtonPlayerTab(tabIndex=4)",
        Tab + "{buttonTab{0..4}/spriteTabSelected,buttonTab3/spritePoints}: UISprite",
        // the character, key item, pet and prestige tabs' children
        T + "{containerDetails,containerShops,containerGear,containerMoreButtons,containerDailyDLock}: UIWidget", T + "buttonDailyD/spriteIndicator",
        T + "containerDetails/{containerPlayerIcon,containerStats}: UIWidget", T + "containerDetails/containerPlayerIcon/spritePlayer: PlayerAnimation",
        T + "containerDetails/containerPlayerIcon/{spriteAreaBG,spriteLoop,spriteDoubleXP,spriteBarFill,spriteBarFill/spriteBarFrame,spriteAreaFrame,spriteIcon,spriteBonus{0..2}}: UISprite",
        T + "containerDetails/containerPlayerIcon/{labelLevel,spriteBarFill/labelXP}: UILabel",
        T + "containerDetails/containerStats/{labelStats,labelStatValues,labelStatValuesTwo,labelHP,labelMP}: UILabel",
        T + "containerMoreButtons/{buttonSkills,buttonStats,buttonAttributes}: UISprite ButtonNGUI", T + "containerMoreButtons/buttonSkills/{spritePoints,spriteFlash}: UISprite", T + "containerMoreButtons/buttonSkills/spritePoints/labelPoints: UILabel",
        T + "containerShops/buttonGoldShop: UISprite ButtonGoPremiumShop", T + "containerShops/buttonGoldShop/spriteSale: UISprite", T + "containerShops/{buttonGear,buttonItems,buttonSpells}: ButtonNGUI",
        T + "containerShops/{buttonGear,buttonItems,buttonSpells}/lock", T + "containerDailyDLock/button: ButtonNGUI",
        T + "containerGear/cmpGear{0..3}: UISprite CmpGearIcon", T + "containerGear/cmpGear{0..3}/{spriteIcon,spriteBG}: UISprite",
        T + "containerGear/cmpGear1: CmpGearIcon(gearIndex=1)", T + "containerGear/cmpGear2: CmpGearIcon(gearIndex=2)", T + "containerGear/cmpGear3: CmpGearIcon(gearIndex=3)",
        Inv + "{containerInfo,containerUpgrade,containerFind}: UIWidget", Inv + "containerSelect: UIPanel UIScrollView", Inv + "containerSelect/panelGrid: UIGrid",
        Inv + "{labelCollected,containerInfo/labelName,containerInfo/labelDesc,containerInfo/labelLevel,containerInfo/buttonToggle/label}: UILabel",
        Inv + "{containerUpgrade/labelUpgrade,containerUpgrade/buttonUpgrade/labelOkay,containerFind/labelFind}: UILabel",
        Inv + "{containerInfo/spriteIcon,containerInfo/spriteFrame/Sprite,containerUpgrade/buttonUpgrade/spriteIcon}: UISprite",
        Inv + "containerInfo/buttonToggle: UISprite ButtonToggleKeyItem", Inv + "containerUpgrade/buttonUpgrade: UISprite ButtonUpgradeKeyItem",
        Pet + "{containerCharms,containerUpgrade,containerPetInfo,containerOrbs,containerPetSelect,containerFind}: UIWidget",
        Pet + "containerPetInfo/{labelName,labelDesc,labelLevel,spriteBarFill/labelXP}: UILabel",
        Pet + "containerPetInfo/{spriteBarFill,spritePetIcon,spritePetFrame,labelLevel/spriteFrame}: UISprite",
        Pet + "{labelUpgrade,containerUpgrade/labelUpgrade,containerUpgrade/buttonUpgrade/labelOkay,containerOrbs/labelOrbs,containerFind/labelFind}: UILabel",
        Pet + "containerUpgrade/buttonUpgrade: UISprite ButtonUpgradePet", Pet + "containerOrbs/buttonOrbs: UISprite ButtonGetOrbs",
        Pet + "buttonEquip: UISprite ButtonEquipPet", Pet + "buttonEquip/{labelEquip,labelCost}: UILabel", Pet + "buttonEquip/spriteFlash: UISprite",
        Pet + "containerPetSelect/cmpPetIcon{0..7}/{spriteIcon,spriteSelected,spriteEquipped,spriteLock}: UISprite",
        Pet + "containerPetSelect/cmpPetIcon0: CmpPetIcon(petID=0) ButtonSelectPet", Pet + "containerPetSelect/cmpPetIcon1: CmpPetIcon(petID=1) ButtonSelectPet",
        Pet + "containerPetSelect/cmpPetIcon2: CmpPetIcon(petID=2) ButtonSelectPet", Pet + "containerPetSelect/cmpPetIcon{3..7}: CmpPetIcon ButtonSelectPet",
        Pet + "containerCharms/cmpPetCharmIcon{0..4}: CmpPetCharmIcon", Pet + "containerCharms/cmpPetCharmIcon{0..4}/spriteIcon: UISprite ButtonSelectCharm",
        Pet + "containerCharms/cmpPetCharmIcon{0..4}/spriteSelect: UISprite TweenAlpha", Pet + "containerCharms/cmpPetCharmIcon{0..4}/spriteLock: UISprite",
        R + "containerPerks: UIScrollView", R + "containerPerks/panelGrid: UIGrid", R + "{containerLegend,containerPerkInfo/buttonPerk/label}",
        R + "{containerLegend/buttonLegend,containerPerkInfo/buttonPerk,buttonLegendBonus,buttonTest,buttonTest1,buttonTest2}: UISprite ButtonNGUI",
        R + "{containerLegend/labelCant,containerLegend/buttonLegend/labelLegend,containerLevel/labelLevel,containerLevel/labelPoints}: UILabel",
        R + "containerPerkInfo/{labelDesc,labelLevel,labelName,buttonPerk/label,labelReqLegend,labelMaxed}: UILabel",
        R + "containerPerkInfo/labelPoints: UILabel TweenAlpha", R + "containerLevel/spriteLevelFrame: UISprite",
        M + "panelPlayer/cmpHeader: CmpHeader", M + "panelPlayer/cmpHeader/{containerGold,containerQuest,containerEpicCoins}: UIWidget",
        M + "panelPlayer/cmpHeader/{containerGold/labelGold,containerEpicCoins/labelAmount,containerQuest/spriteQuest/labelProgress}: UILabel",
        M + "panelPlayer/cmpHeader/containerQuest/spriteQuest: UISprite ButtonCharQuest", M + "panelPlayer/cmpHeader/containerQuest/spriteQuest/spriteNotif: UISprite",
        M + "panelGameMode: PanelGameMode", M + "panelGameMode/{containerClassic,containerHeroMode,containerAdventure}: UIWidget",
        M + "panelGameMode/{containerClassic/labelBest,containerHeroMode/labelBest,containerAdventure/labelProgress}: UILabel",
        M + "panelGameMode/containerHeroMode/{containerLocked,containerActive}",
        M + "panelWorldMap: PanelWorldMap(maxSpeed=100)", M + "panelWorldMap/{cmpHeader,containerFooter,containerFooter/containerUpgrade}: UIWidget",
        M + "panelWorldMap/{cmpHeader/buttonTickets/label,cmpHeader/containerGold/labelGold,cmpHeader/containerEpicCoins/labelAmount}: UILabel",
        M + "panelWorldMap/containerFooter/{labelComplete,containerUpgrade/spritePoints/labelPoints}: UILabel",
        M + "panelWorldMap/containerFooter/{spriteComplete,containerShop/spriteSale}: UISprite", M + "panelWorldMap/containerFooter/spriteComplete/spriteGlass: UISprite ButtonNGUI",
        M + "panelWorldMap/containerMap: UIPanel", M + "panelWorldMap/containerMap/PrefabMapNodes/spriteArrow: UISprite TweenPosition", M + "panelWorldMap/spriteFade: TweenAlpha",
        M + "panelWorldMap/containerFooter/containerUpgrade/buttonUpgrade: UISprite ButtonNGUI", M + "panelWorldMap/containerMap/PrefabMapNodes/node{0..7}/labelStatus: UILabel",
        M + "panelMinigame: PanelMinigame", M + "panelMinigame/cmpMinigame0: CmpArrowGame",
        Arrow + "{containerArrows,containerTime,containerScore,containerText}: UIWidget UIObject", Arrow + "containerTime/spriteTimeFill: UISprite",
        Arrow + "{containerArrows/labelArrows,containerTime/labelTime,containerScore/labelScore,containerText/label,containerText/label/labelShadow}: UILabel",
    }.Concat(Enumerable.Range(0, 8).Select(i => // the map's nodes, down the map
        M + "panelWorldMap/containerMap/PrefabMapNodes/node" + i + "@" + 10 * i + "," + -100 * i + ": UISprite BoxCollider ButtonNode(nodeID=" + i + ")")).ToArray();

    // What the scene's buttons call on a click (their NGUI click events), by the scene's path; a button
    // whose lock child shows does nothing (the lock's collider takes the tap). The item shop button is left
    // out: E.PopupList.Items has no script or prefab, and PopupItemShop is the merchant's (its node fills it).
    // The legend bonus popup fills itself only when told (Initialize, SetContent).
    static readonly Dictionary<string, Action> Clicks = new Dictionary<string, Action>
    {
        { M + "panelPlayer/buttonWorldMap", () => Game.UI.ShowPanel(UIManager.Panels.WorldMap) },
        { M + "panelHUD/buttonPause", () => Game.PopupM.SetActivePopup(E.PopupList.Pause) },
        { T + "containerShops/buttonGear", () => Game.PopupM.SetActivePopup(E.PopupList.GearShop) },
        { T + "containerShops/buttonSpells", () => Game.PopupM.SetActivePopup(E.PopupList.Spells) },
        { T + "containerMoreButtons/buttonSkills", () => Game.PopupM.SetActivePopup(E.PopupList.Skills) },
        { T + "containerMoreButtons/buttonStats", () => Game.PopupM.SetActivePopup(E.PopupList.Stats) },
        { T + "containerMoreButtons/buttonAttributes", () => Game.PopupM.SetActivePopup(E.PopupList.AllAttributes) },
        { R + "buttonLegendBonus", () =>
            {
                // SetActivePopup's result is asked for its PopupLegendBonus, so the LegendBonus
                // prefab must carry that component (the Prefabs table gives it one), or the next
                // line fails on a null.
                PopupLegendBonus popup = Game.PopupM.SetActivePopup(E.PopupList.LegendBonus).GetComponent<PopupLegendBonus>();
                // Initialize runs before SetContent, and the callback keeps that order on every
                // click, because the popup does neither of these by itself.
                popup.Initialize();
                popup.SetContent();
            } },
    };

    // The engine's assets (prefabs) that the code loads, in the scene's style: "folder/|root/child: ...".
    // Each root is placed (Resources.Place) at folder + root name; a member set to a name of art
    // (e.g. sprite=fxCoinGold_0) gets the blank placeholder of that name.
    const string P = "UI/Popups/|popup", C = P + "Confirmation/containerBG", Z = P + "Prize", Pl = "Prefabs/|Player", E0 = "Enviros/|enviro_{0,2,3,4,5}/";
    /// <summary>
    /// The '|' in each constant marks where the Resources folder ends and the root's name begins.
    /// For P + "DungeonFountain" that is folder "UI/Popups/" and root "popupDungeonFountain", the
    /// path LoadAssets later loads the fountain from. Appending "/containerBG" and the like only
    /// deepens the path below that root.
    /// </summary>
    const string D = P + "DungeonMain/containerBG", DR = P + "DungeonReward/container", DS = P + "DungeonShop/container", F = P + "DungeonFountain";
    /// <summary>
    /// Ch ends in '/' so its rows append child names straight onto containerBG, while O, K, DL and
    /// DP name popup roots whose rows add ": Type" or "/child" themselves.
    /// </summary>
    const string O = P + "ChallengeOver", K = P + "ConsolationPrize", DL = P + "DailyLogin", DP = P + "DailyPrize", Ch = P + "PetCharm/containerBG/";
    /// <summary>
    /// LB carries a brace group, so every row built on it expands to the five items item0 to item4,
    /// each with the same children.
    /// </summary>
    const string PC = "UI/Cmps/|cmpPerkIcon", L = P + "Legend/containerBG", LB = P + "LegendBonus/parentItems/item{0..4}", LC = P + "LegendComplete";
    /// <summary>
    /// These groups nest. Ev expands to enviro_0, enviro_2, enviro_3 and enviro_4 with event_0,
    /// plus enviro_0 with event_1. Sec adds each of the five endless areas' start, end and two loop
    /// sections to those, so one Sec row gives every section the same child.
    /// </summary>
    const string Ev = "Enviros/|{enviro_{0,2,3,4}/event_0,enviro_0/event_1}", Sec = "Enviros/|{enviro_{0,2,3,4,5}/{start,end,loop_0,loop_1},enviro_{0,2,3,4}/event_0,enviro_0/event_1}";
    /// <summary>
    /// E7 has no trailing '/', so its rows either type the root itself or add "/target".
    /// </summary>
    const string PS = P + "PremiumShop", PI = "UI/Cmps/|cmpPremiumShopItem", E7 = "Enviros/|enviro_7", Op = P + "Options";
    /// <summary>
    /// GI and GC lie in different folders: GI's text before '|' is that of P, so the gear info
    /// lives inside the gear shop popup's tree, while GC is its own root under "UI/Cmps/".
    /// </summary>
    const string G = P + "GearShop", GI = G + "/containerInfo/cmpShopGearInfo", GC = "UI/Cmps/|cmpShopGearIcon";
    /// <summary>
    /// The spell shop follows the gear shop's pattern: SI is a child path inside popupSpells and SC
    /// is a separate cell prefab under "UI/Cmps/".
    /// </summary>
    const string S = P + "Spells", SI = S + "/containerInfo/cmpShopSpellInfo", SC = "UI/Cmps/|cmpShopSpellIcon";
    /// <summary>
    /// KeyCell is a root under "UI/Cmps/" like the shop cells, not a part of any popup.
    /// </summary>
    const string Sk = P + "Skills", KI = Sk + "/containerInfo/cmpSkillInfo", KC = "UI/Cmps/|cmpSkillIcon", KeyCell = "UI/Cmps/|cmpKeyItemIcon";
    /// <summary>
    /// ST ends in '/', so its single row appends the two stats labels directly below
    /// containerStats.
    /// </summary>
    const string ST = P + "Stats/containerStats/", AA = P + "AllAttributes", AC = "UI/Cmps/|cmpAttribute";
    /// <summary>
    /// These three are bare folders ending in '|', so a row's whole text after them is the root's
    /// path, e.g. Sp + "Spell_5/spriteGround" gives root Spell_5 in "Prefabs/Spells/".
    /// </summary>
    const string Sp = "Prefabs/Spells/|", B = "Prefabs/BattleEffects/|", Pets = "Prefabs/Pets/|";
    /// <summary>
    /// Every row here uses a '|', so Build files each root under its folder. A first word of Plane
    /// (solidBG) makes that object a primitive with its mesh. Rows repeating a path, such as the
    /// tornado's sprite0, only add or set members on components that an earlier row made.
    /// </summary>
    static readonly string[] Prefabs =
    {
        "Prefabs/FX/|fxCoinGold: SpriteRenderer(sprite=fxCoinGold_0)", "Prefabs/FX/|fxCoinEpic: SpriteRenderer(sprite=fxCoinEpic_0)",
        "Prefabs/FX/|fxRunSmoke/smoke: SpriteRenderer", "Prefabs/FX/|{fxSplat,fxBurst}: SpriteRenderer",
        "Prefabs/FX/|{fxGibs1,fxGibs2}: ParticleSystem Renderer", "UI/|cmpArcLabel/label: UILabel",
        "Prefabs/Enemy/|CollectItem: CollectItem", "Prefabs/Enemy/|CollectItem/{sprite0,sprite1,sprite2,sprite3_large,sprite4_large,sprite5,sprite6}",
        P + "Confirmation: PopupConfirmation", C + ": UIWidget", C + "/{labelTitle,labelDesc,buttonNo/label}: UILabel",
        C + "/{spriteBG,buttonYes,buttonNo}: UISprite", C + "/buttonYes: ButtonConfirm", C + "/buttonNo: ButtonClose",
        // the info popups that tips, news and purchases open (a tap on one closes it); the prize popup and its chests of each tier
        P + "{Info,PurchaseComplete,Dialog}: PopupInfo", P + "{Info,PurchaseComplete,Dialog}/containerBG/{labelTitle,labelDesc}: UILabel",
        P + "{Info,PurchaseComplete,Dialog}/containerBG/spriteIcon: UISprite", P + "{Info,PurchaseComplete,Dialog}/containerBG: ButtonClose",
        Z + ": PopupPrize", Z + "/containerBG{,/containerCurrency,/containerItem}: UIWidget",
        Z + "/containerBG/{labelTitle,labelDesc,containerItem/labelName,containerItem/labelDesc,containerItem/labelItemQuantity,containerCurrency/labelAmount}: UILabel",
        Z + "/containerBG/{containerCurrency/spriteIcon,containerItem/spriteIcon{0..4}}: UISprite",
        "UI/WorldMap/|cmpContainerChestTier{0..4}/chestClosed: TweenRotation", "UI/WorldMap/|cmpContainerChestTier{0..4}/{chestSparkle,chestBottom,chestMid,chestTop}",
        "UI/WorldMap/|cmpContainerChestTier{0..4}/spriteShine: TweenScale",
        // the world map's node popups and the merchant's shop
        P + "NodeStory: PopupNodeStory", P + "NodeStory/buttonClose: ButtonClose", P + "NodeStory/containerBG: UIWidget",
        P + "NodeStory/containerBG/labelDesc: UILabel", P + "NodeStory/containerBG/labelDesc/buttonText",
        P + "NodeBattle: PopupNodeBattle", P + "NodeBattle/buttonClose: ButtonClose", P + "NodeBattle/containerBG{,/containerMastery}: UIWidget",
        P + "NodeBattle/containerBG/{labelTitle,labelArea,labelDesc,containerMastery/label}: UILabel",
        P + "NodeBattle/containerBG/{spriteHeader,spriteArea,containerMastery/spriteFill,button{Normal,Master}/spriteFrame/spriteLocked}: UISprite",
        P + "NodeBattle/containerBG/buttonNormal: ButtonPopupNodeBattle", P + "NodeBattle/containerBG/buttonMaster: ButtonPopupNodeBattle(isMaster=True)",
        P + "NodeEndless: PopupNodeEndless", P + "NodeEndless/containerBG{,/containerClassic,/containerHeroMode}: UIWidget",
        P + "NodeEndless/containerBG/containerHeroMode/containerLocked", P + "NodeEndless/containerBG/buttonClose: ButtonClose",
        P + "NodeEndless/containerBG/containerClassic/buttonNormal: ButtonPopupNodeBattle",
        P + "NodeEndless/containerBG/containerHeroMode/containerActive/buttonHeromode: ButtonPopupNodeBattle(isMaster=True)",
        P + "NodeMerchant: PopupNodeMerchant", P + "NodeMerchant/buttonClose: ButtonClose", P + "NodeMerchant/containerBG: UIWidget",
        P + "NodeMerchant/containerBG/labelDesc: UILabel", P + "NodeMerchant/containerBG/labelDesc/buttonText", P + "NodeMerchant/containerBG/{buttonYes,buttonNo}: UISprite ButtonNGUI",
        P + "ItemShop: PopupItemShop", P + "ItemShop/containerItems: UIScrollView", P + "ItemShop/containerItems/panelGrid: UIGrid",
        P + "ItemShop/spriteGoldIcon: UISprite", P + "ItemShop/{spriteGoldIcon/labelGold,containerInfo/labelName,containerInfo/labelDesc}: UILabel",
        P + "ItemShop/containerInfo/{spriteIcon,buttonBuy,buttonBuy/spriteGoldIcon,buttonBuy/spriteFlash}: UISprite",
        P + "ItemShop/containerInfo/buttonBuy: ButtonBuyShopItem", P + "ItemShop/containerInfo/buttonBuy/{labelCost,labelEquip}: UILabel",
        P + "Node{Challenge,Minigame}: PopupNodeChallenge", P + "Node{Challenge,Minigame}/containerBG{,/containerPrize}: UIWidget",
        P + "Node{Challenge,Minigame}/containerBG/{labelTitle,labelDesc,labelBest,containerPrize/labelNextScore,buttonPlay/label}: UILabel",
        P + "Node{Challenge,Minigame}/containerBG/spriteIcon: UISprite", P + "Node{Challenge,Minigame}/containerBG/buttonPlay: ButtonPopupNodeChallenge",
        P + "Node{Challenge,Minigame}/containerBG/buttonLeaderboard: ButtonPopupNodeLeaderboard", P + "Node{Challenge,Minigame}/containerBG/buttonClose: ButtonClose",
        P + "NodeChallenge/containerBG/containerConditions: UIWidget", P + "NodeChallenge/containerBG/containerConditions/labelCondition{0..3}: UILabel",
        "UI/Cmps/|cmpShopIcon: CmpShopIcon", "UI/Cmps/|cmpShopIcon/{spriteIcon,spriteSelected}: UISprite", "UI/Cmps/|cmpShopIcon/buttonSelect: ButtonSelectShopIcon",
        // a run: the player, the placeholder enemy (every battle object whose own prefab isn't there falls back on it), effects
        Pl + "#Player: BoxCollider2D PlayerController", Pl + "/{airstream,shield,fxStunned,fxPoison,fxSlow,fxGooed,fxHaste,fxDodge,dummyFXRunSmoke}",
        Pl + "/charge: AudioSource", Pl + "/weaponPivot/weaponCol: BoxCollider2D Weapon", Pl + "/fxFreeze: SpriteRenderer",
        Pl + "/!weaponSprite: SpriteRenderer(sprite=weapon0_0) AnimatedSprite(resourcePath=Sprites/)",
        Pl + "/playerAnimCont: SpriteRenderer Animator PlayerAnimation",
        "Prefabs/|ChargeAttack: BoxCollider2D ChargeAttack", "Prefabs/|{prefabLevelUp,prefabBestDistance}", "Prefabs/|EventItem_{Hero,Knight,Mage,Note,KeyItem{EpicWallet,GladiatorsCoin,Leash,SorcerersMark,WanderersTrinket,Whistle,WorldMap}}: BoxCollider2D EventItem", "Prefabs/Spells/|PlayerBlast",
        "Prefabs/Enemy/|Enemy_PH#Enemy: BoxCollider2D Enemy", "Prefabs/Enemy/|Enemy_PH/sprite: SpriteRenderer Animator",
        "UI/Cmps/|cmpHPBar: cmpEnemyHPBar", "UI/Cmps/|cmpHPBar/spriteFill: UISprite", "Prefabs/FX/|{fxDustBurst,fxFreezeBreak,fxBurstShort,fxKeyItem,fxChakra}",
        // the places: the endless run's areas, the meadow (0), Gloom Caverns (2), Deadly Marsh (3), Castle (4) and Dark
        // Castle (5), each with its start, end and two loop sections, and the event sections their EnviroDef picks
        // (the meadow's birds and rabbits, the caverns' oozes, the marsh's bugs, the castle's globe); the dark forest
        // (1); the target range (7); a section is a 10 x 10 background
        "Enviros/|enviro_{0..5}: Enviro", E0 + "start: EnviroSection(settings.type=Start)", E0 + "end: EnviroSection(settings.type=End)",
        E0 + "{loop_0,loop_1}: EnviroSection(settings.type=Loop)", Ev + ": EnviroSection(settings.type=Event)",
        Sec + "/Entities", Sec + "/background/solidBG: Plane",
        // what the places' events (Game's *CR) fly or drop: birds, bunnies, fish, bats, bugs; the globe, broken by attacks
        "Prefabs/Enviro/Event/|{FlyingBird,FollowingBunny,JumpingFish,BatFlying,BugFlying}: SpriteRenderer SpriteAnimMoveTo",
        "Prefabs/Enviro/Breakables/|BreakableGlobe: SpriteRenderer ClickBreakable(MaxHealth=3,AttackToBreak=true)",
        E7 + ": Enviro", E7 + "/target: BoxCollider2D TargetRange(arrowPrefab=Prefabs/TargetArrow,totalArrows=2)",
        // each Spell_N with the children its Awake looks up; what spells and effects fire
        Sp + "Spell_0: Spell_0", Sp + "Spell_0/vfx", Sp + "Spell_1: Spell_1", Sp + "Spell_2: Spell_2", Sp + "Spell_2/vfx",
        Sp + "Spell_3: Spell_3", Sp + "Spell_4: Spell_4", Sp + "Spell_5: Spell_5", Sp + "Spell_5/spriteGround: SpriteRenderer", Sp + "Spell_6: Spell_6", Sp + "Spell_7: Spell_7", Sp + "Spell_7/vfx: Spell_Blades",
        Sp + "Spell_7/vfx/2DGameFix", Sp + "Spell_8: BoxCollider2D Projectile Spell_8",
        Sp + "Spell_8/{spriteParticles/leftSide,spriteParticles/rightSide,spriteBlast,spriteBeam/spriteBottom}",
        Sp + "Spell_8/spriteBeam/spriteCenter: SpriteRenderer(sprite=fxHolyBeam_0) AnimatedSprite(resourcePath=Sprites/FX/)", Sp + "Spell_9: Spell_9", Sp + "Spell_10: Spell_10",
        Sp + "Spell_11: Spell_11", Sp + "Spell_12: Spell_12", Sp + "Spell_13: Spell_13", Sp + "Spell_14: Spell_14", Sp + "Spell_15: Spell_15", Sp + "Spell_16: Spell_16", Sp + "Spell_17: Spell_17",
        Sp + "MagicMissile: BoxCollider2D Projectile", "Prefabs/Projectiles/|{Fireball,Iceblast,LightningBall,Snowball,ThrowingAxe,Debris,DaggerFan,Poison}: BoxCollider2D Projectile",
        "Prefabs/UseItems/|{NinjaStar,Death}: BoxCollider2D Projectile", Sp + "LightningStrike: LightningStrike",
        "Prefabs/FX/|{fxBeamsGold,fxLightningScorch,fxAppearRear,fxAppear,fxDustCircle,fxCometCrater,fxBeamsPurple,fxMagicMissileHit,fxSnowballHit,fxLightningballHit,HitEffect_Poison}", "Prefabs/FX/|Explosion: BoxCollider2D Explosion",
        B + "{BattleEffectAcidRain,BattleEffectMegaAcidRain,BattleEffectChakra}: BattleEffect", B + "BattleEffectLightningBall: BattleEffectLightningBall",
        // the tornado's animations in turn: start, loop (until its time is up, then it throws its debris), end
        B + "BattleEffectTornado: BattleEffectTornado", B + "BattleEffectTornado/sprite{0..2}: SpriteRenderer(sprite=fxTornado_0) AnimatedSprite(resourcePath=Sprites/FX/,destroyOnFinished=false,hideWhenFinished=true)",
        B + "BattleEffectTornado/sprite0: AnimatedSprite(repeatTimes=0,playAnimSpriteWhenFinished=sprite1)", B + "BattleEffectTornado/sprite1: AnimatedSprite(playAnimSpriteWhenFinished=sprite2)",
        B + "BattleEffectTornado/sprite2: AnimatedSprite(repeatTimes=0)",
        B + "BattleEffectNinjitsu: BattleEffectNinjitsu", B + "BattleEffectHydra: BattleEffectHydra", B + "BattleEffectHydra/sprite: Animator",
        B + "BattleEffectGhostKnight#Ghost Knight: BattleEffectGhostKnight", B + "BattleEffectGhostKnight/{sprite,spriteShadow}: Animator",
        B + "BattleEffectGhostKnight/sprite: BattleEffect_AnimController", B + "DamageAoE: DamageAoE",
        B + "BattleEffectSnowball: BattleEffectSnowBall", B + "BattleEffectSmash: BattleEffectSmash", B + "BattleEffectMeteor: BattleEffectMeteor",
        B + "BattleEffectFlameStaff: BattleEffectFlameStaff(numBalls=5,waitBetweenBalls=0.1)", B + "BattleEffectHerosBow: BattleEffectHerosBow(numArrows=5)",
        B + "BattleEffectSlingShot: BattleEffectSlingShot", B + "BattleEffectThrowingAxe: BattleEffectThrowingAxe", "Prefabs/UseItems/|FlameStaff: BoxCollider2D FlameStaffLauncher", "Prefabs/UseItems/|{HerosBow,HerosBowEpic}: BoxCollider2D HerosBowLauncher",
        // the epic items' effects (ids 58, 59, 65), the staff's poison
        B + "BattleEffectHerosBowEpic: BattleEffectHerosBow(numArrows=5,isEpic=true)", B + "BattleEffectSlingShotEpic: BattleEffectSlingShotEpic", B + "BattleEffectPoison: BattleEffectPoison",
        B + "BattleEffectFlameStaffHero: BattleEffectFlameStaff(numBalls=5,waitBetweenBalls=0.1,heroVersion=true)", "Prefabs/UseItems/|SlingShotEpic: BoxCollider2D SlingShotLauncher(isEpic=true)",
        "Prefabs/UseItems/|SlingShot: BoxCollider2D SlingShotLauncher", "Prefabs/UseItems/|Starburst: Starburst", "Prefabs/UseItems/|BombBrigade: BoxCollider2D BombBrigade",
        "Prefabs/UseItems/|{BoomerangBasic,Boomerang}: BoxCollider2D BoomerangLauncher", "Prefabs/UseItems/|Boomerang: BoomerangLauncher(isEpic=true)", "Prefabs/UseItems/|Bomb: ObjectLauncher",
        "Prefabs/UseItems/|MegaBomb: ObjectLauncher(useItemId=23)", "Prefabs/UseItems/|HolyBomb: ObjectLauncher(useItemId=29,isHoly=true)",
        // pets (PetManager.SpawnPet finds them by petDefID) and what they make; the bat boss, and the other bosses,
        // whose own scripts aren't in src/, as placeholders with its script
        Pets + "PetFairy: PetFairy(petDefID=0)", Pets + "PetOwl: PetOwl(petDefID=1)", Pets + "PetBear: PetBear(petDefID=2)", Pets + "PetDragon: PetDragon(petDefID=3)",
        Pets + "PetGhost: PetGhost(petDefID=4)", Pets + "{PetFairy,PetOwl,PetBear,PetDragon,PetGhost}/sprite: Animator PetAnimController",
        Pets + "PetActionBear: PetActionBear", Pets + "PetActionOwl", Pets + "PetActionDragon: BoxCollider2D Projectile", "Prefabs/FX/|{fxPetAppear,fxFairySpark,fxReap}", "Prefabs/FX/|fxPetAppear/sprite: SpriteRenderer",
        "Prefabs/Enemy/|Enemy_{MoBat,GoblinKingBoss,OozeQueen,SwampMonster,DemonKnight,Lich}#Enemy: BoxCollider2D Enemy BossBat",
        "Prefabs/Enemy/|Enemy_{MoBat,GoblinKingBoss,OozeQueen,SwampMonster,DemonKnight,Lich}/sprite: SpriteRenderer Animator BossAnimEvent",
        "Prefabs/Enemy/|Proj_{BatSpit,SonicWave}: BoxCollider2D EnemyProjectile",
        // a run's popups: level up, pause, the end of a node's challenge and its consolation chest
        P + "LevelUp: PopupLevelUp", P + "LevelUp/buttonSkills: UISprite ButtonLevelUpSkills", P + "LevelUp/buttonClose: UISprite ButtonLevelUpClose", P + "Pause: PopupPause",
        O + ": PopupChallengeOver", O + "/containerBG{,/containerPrize,/containerChests}: UIWidget", O + "/containerBG/buttonPlay/label: UILabel",
        O + "/containerBG/buttonPlay: ButtonPopupNodeChallenge", O + "/containerBG/buttonLeaderboard: ButtonPopupNodeLeaderboard",
        O + "/containerBG/buttonClose: ButtonClose", O + "/containerBG/buttonTweet: ButtonTweet",
        O + "/containerBG/{labelTitle,labelScore,labelNewBest,containerPrize/labelNextScore}: UILabel",
        O + "/containerBG/{spriteHeader,containerChests/spriteBurst,containerChests/spritePrize{0..4}}: UISprite",
        K + ": PopupConsolationPrize", K + "/{containerBG,containerBG/containerNextChest,containerPrizeAwarded}: UIWidget",
        K + "/{spriteFlash,containerBG/spritePrize,containerPrizeAwarded/spriteItem}: UISprite", K + "/containerBG/spritePrize: TweenPosition",
        K + "/containerBG/{labelScore,labelClaimPrize}: UILabel",
        // the daily dungeon's popups
        P + "DungeonMain: PopupDungeonMain", D + "/buttonPlay: UISprite BoxCollider ButtonNGUI", D + "/buttonPlay/{spriteLock,labelPlay}",
        D + "/parentRefresh/buttonRefresh: UISprite ButtonNGUI", D + "/parentDesc/parentMod/mod{0..3}/spriteBullet: UISprite",
        D + "/{parentRefresh/buttonRefresh/labelGold,parentRefresh/labelReady,labelNext,parentDesc/labelName,parentDesc/labelDesc}: UILabel",
        D + "/{parentDesc/parentMod/mod{0..3}/labelAttribute,parentTargetDistance/labelTargetDistance,parentItem/parentProgressBar/labelProgress}: UILabel",
        D + "/parentItem/parentProgressBar/spriteBar{,/spriteChest0,/spriteChest1}: UISprite",
        D + "/parentItem/buttonItem: ButtonNGUI", D + "/parentItem/buttonItem/{spriteItem,spriteCheckmark}: UISprite",
        P + "DungeonReward: PopupDungeonReward", DR + "/buttonOkay: UISprite ButtonNGUI",
        DR + "/{labelItemStatus,labelItemName,buttonOkay/labelOkay,header/labelHeader,parentProgressBar/labelProgress}: UILabel",
        DR + "/parentItem/{labelAccessoryDesc,labelLevel,labelReward,parentStats/labelStats{0..2},parentAttribs/attrib{0..2}/labelAttribute}: UILabel",
        DR + "/{parentProgressBar/spriteBar,parentItem/spriteItem,parentItem/spriteBGInnerBorder}: UISprite",
        P + "DungeonShop: PopupDungeonShop", DS + "/parentShop/buttonBuy: UISprite BoxCollider ButtonNGUI",
        DS + "/{labelGold,labelEpic,parentShop/labelItemName,parentShop/labelItemDesc,parentShop/buttonBuy/labelGold}: UILabel",
        DS + "/parentShop/{spriteIcon,buttonBuy/spriteLock,buttonBuy/spriteGold}: UISprite",
        DS + "/parentShop/parentItems/item{0..3}: UISprite ButtonNGUI", DS + "/parentShop/parentItems/item{0..3}/spriteBorder: UISprite",
        DS + "/parentRefill/refill{0..2}/buttonRefill: UISprite BoxCollider ButtonNGUI", DS + "/parentRefill/refill2/spriteItem: UISprite",
        DS + "/parentRefill/refill{0..2}/{labelRefill,buttonRefill/labelGold}: UILabel", DS + "/parentRefill/refill{0..2}/buttonRefill/{spriteCoin,spriteLock}: UISprite",
        P + "DungeonMod: PopupDungeonMod", P + "DungeonMod/container/parentMod/mod{0..3}/labelDesc: UILabel",
        F + ": PopupFountain", F + "/{spawnPos,centerPos,container/buttonClose}", F + "/container/ChooseTitle/labelsub: UILabel",
        F + "/container/parentChests/spriteGirl: SpriteRenderer", F + "/container/parentChests/chest{0..2}: BoxCollider2D",
        F + "/container/parentChests/chest1@100,0", F + "/container/parentChests/chest2@200,0",
        F + "/container/parentChests/chest{0..2}/{price,spritePrize/amount}: UILabel",
        F + "/container/parentChests/chest{0..2}/{spritePrize,spritePrize/Shine/glow}: SpriteRenderer",
        F + "/container/parentChests/chest{0..2}/spriteBG: SpriteRenderer Animator",
        P + "DungeonLevSetDesc: PopupDungeonLevSetDesc", P + "DungeonLevSetDesc/containerBG/labelDesc: UILabel",
        // the daily login and its prize, the quest
        DL + ": PopupDailyLogin", DL + "/spriteFlash: UISprite", DL + "/parentStreak/{labelNextStreak,labelStreak}: UILabel",
        DL + "/parentStreak/{spriteProgress,spriteGoldLeft,spriteGoldRight}: UISprite",
        DL + "/parentStreak/{spriteGoldLeft/labelGoldLeft,spriteGoldRight/labelGoldRight}: UILabel",
        DL + "/parentItems/item{0..4}: UISprite ButtonDailyReward", DL + "/parentItems/item{0..4}/state: UISprite",
        DP + ": PopupDailyPrize", DP + "/containerBG: UIWidget", DP + "/{spriteFlash,containerBG/spritePrize}: UISprite",
        DP + "/containerBG/{labelPrize,labelClaimPrize}: UILabel",
        P + "Quest: PopupQuest", P + "Quest/containerBG/{labelTitle,labelDesc}: UILabel", P + "Quest/containerBG/spriteIcon: UISprite",
        // the pet charm; the legend, its bonuses and its perks; the premium shop
        P + "PetCharm: PopupPetCharm", Ch + "{labelTitle,labelDesc,container0/buttonBuy/labelCost,container1/labelStatus,container2/label}: UILabel",
        Ch + "spriteIcon: UISprite", Ch + "container0/buttonBuy: UISprite ButtonBuyCharm", Ch + "container1/buttonOkay: UISprite ButtonToggleCharm",
        PC + ": CmpPerkIcon ButtonNGUI", PC + "/{spriteIcon,spriteSelected,spriteLock}: UISprite", PC + "/spriteLock/labelLevel: UILabel",
        P + "Legend: PopupLegend", L + "/labelDesc: UILabel(text=[value1]:[value])", L + "/buttonYes: UISprite ButtonNGUI",
        P + "LegendBonus: PopupLegendBonus", LB + "/{labelDesc,spriteItem/labelItem}: UILabel", LB + "/spriteItem: UISprite",
        LC + ": PopupLegendComplete UIPanel", LC + "/containerBG: UIWidget", LC + "/{ClickShieldActive,containerBG/containerNoSpecial}",
        LC + "/{containerBG/labelDesc,containerBG/labelLevel,containerBG/containerSpecial/labelBonusDesc}: UILabel",
        LC + "/{spriteFlash,containerBG/spriteIcon}: UISprite", LC + "/containerBG/containerSpecial/buttonYes: UISprite ButtonPurchasePerks",
        LC + "/containerBG/containerSpecial/buttonYes/label: UILabel",
        PS + ": PopupPremiumShop", PS + "/{containerSale,containerTabs}: UIWidget", PS + "/{containerClickShield,containerWatchAd}",
        PS + "/containerItems: UIScrollView", PS + "/containerItems/panelGrid: UIGrid",
        PS + "/{labelDesc,labelSubtitle,containerSale/labelTitle,containerSale/labelTimeLeft}: UILabel",
        PS + "/containerTabs/buttonTab{0..2}: ButtonNGUI", PS + "/containerTabs/buttonTab{0..2}/spriteOn",
        PI + ": CmpPremiumShopItem", PI + "/{containerSale,containerBestValue}", PI + "/{labelCost,labelAmount,labelOld,labelSoldOut,labelDesc}: UILabel",
        PI + "/{spriteIcon,spriteShadow,labelAmount/spriteCurrencyIcon}: UISprite", PI + "/buttonSelect: ButtonPremiumShopItem",
        // the server's news and sale, the options, the cheats
        P + "News: PopupNews", P + "News/containerBG/{labelDate,labelTitle,scrollView/labelDesc}: UILabel",
        P + "SaleActive: PopupSaleActive", P + "SaleActive/containerBG/{labelTitle,labelDesc}: UILabel",
        Op + ": NGUIPopup", Op + "/{debug,story,damage}/spriteChecked: UISprite", Op + "/debug/button: ButtonOptionToggles(option=ShowDebugInfo)",
        Op + "/damage/button: ButtonOptionToggles(option=HideDamageNumbers)",
        Op + "/story/button: ButtonShowStory", Op + "/buttonOkay: ButtonOptionsOkay", Op + "/buttonClear: ButtonCharacterClearData",
        P + "Cheats: PopupCheats", P + "Cheats/{containerXP,containerCurrency}/{buttonSm,buttonLg,buttonSub}: ButtonNGUI", P + "Cheats/containerSpecialUnlocks/button: ButtonNGUI",
        // the gear, spell and skill shops, the key item cell, the stats
        G + ": PopupShopGear", G + "/containerGear: UIScrollView", G + "/containerGear/panelGrid: UIGrid", G + "/spriteGoldIcon: UISprite",
        G + "/spriteGoldIcon/labelGold: UILabel", G + "/containerTabs/buttonTab{0..4}/{spriteTabIcon,spriteHighlight}: UISprite",
        G + "/containerTabs/buttonTab0: UISprite ButtonSelectTab", G + "/containerTabs/buttonTab1: UISprite ButtonSelectTab(tabIndex=1)",
        G + "/containerTabs/buttonTab2: UISprite ButtonSelectTab(tabIndex=2)", G + "/containerTabs/buttonTab3: UISprite ButtonSelectTab(tabIndex=3,isEpicShopTab=true)",
        G + "/containerTabs/buttonTab4: UISprite ButtonSelectTab(tabIndex=4)",
        GI + ": CmpShopGearInfo", GI + "/{labelName,labelDesc,labelLevel,labelNext,containerValue{0..2}/{labelStat,labelValue},containerSpecial{0..2}/labelSpecial}: UILabel",
        GI + "/{containerValue0/spriteMagicDamage,containerSpecial{0..2}/spriteSpecialIcon,spriteIconType}: UISprite",
        GI + "/buttonBuy: UISprite ButtonBuyGear", GI + "/buttonBuy/{labelCost,labelEquip}: UILabel", GI + "/buttonBuy/{spriteGoldIcon,spriteFlash}: UISprite",
        GC + ": CmpShopGearIcon", GC + "/{spriteGearIcon,spriteLock,spriteLegendLock,spriteSelected,spriteEquipped,spriteFrame,spriteFlash}: UISprite",
        GC + "/{spriteLegendLock/labelLevel,labelLegendaryLevel}: UILabel", GC + "/buttonSelect: UISprite ButtonSelectGear",
        G + "/buttonClose: UISprite ButtonShopGearClose",
        S + ": PopupSpells", S + "/spriteGold: UISprite", S + "/spriteGold/labelGold: UILabel", S + "/containerGear: UIScrollView",
        S + "/containerGear/panelGrid: UIGrid", SI + ": CmpShopSpellInfo",
        SI + "/{labelName,labelDesc,labelLevel,labelNext,labelNextTitle,containerManaCost/labelManaCost,buttonBuy/labelCost}: UILabel",
        SI + "/buttonBuy: UISprite ButtonBuySpell", SI + "/buttonBuy/spriteGoldIcon: UISprite",
        SI + "/containerEquippedSpells/buttonSpell{0..2}/{spriteSelect,spriteRemove,spriteLock}: UISprite",
        SI + "/containerEquippedSpells/buttonSpell0: UISprite ButtonEquipSpell", SI + "/containerEquippedSpells/buttonSpell1: UISprite ButtonEquipSpell(index=1)",
        SI + "/containerEquippedSpells/buttonSpell2: UISprite ButtonEquipSpell(index=2)",
        SC + ": CmpShopSpellIcon", SC + "/{spriteIcon,spriteLock,spriteSelected,spriteEquipped,spriteMysteryLock,spriteFlash}: UISprite",
        SC + "/containerLevel/spriteFillBG/spriteFill: UISprite", SC + "/containerLevel/spriteFillBG: UISprite", SC + "/containerLevel/spriteFillBG/spriteDivider",
        SC + "/buttonSelect: UISprite ButtonSelectSpell",
        Sk + ": PopupSkills", Sk + "/containerSkills: UIScrollView", Sk + "/containerSkills/panelGrid: UIGrid",
        Sk + "/containerSkillPoints/{labelSkillPoints,buttonRespec/labelButton}: UILabel", Sk + "/containerSkillPoints/buttonRespec: UISprite ButtonRespec",
        KI + ": CmpSkillInfo", KI + "/{labelName,labelDesc,labelLevel,labelNext,labelNextTitle,buttonBuy/labelButton,labelReqSkill}: UILabel",
        KI + "/spriteArrow: UISprite", KI + "/buttonBuy: UISprite ButtonUpgradeSkill",
        KC + ": CmpSkillIcon", KC + "/{spriteSkillIcon,spriteLock,spriteSelected,spriteFlash,containerLevel/spriteFillBG,containerLevel/spriteFillBG/spriteFill}: UISprite",
        KC + "/containerLevel/spriteFillBG/spriteDivider", KC + "/buttonSelect: UISprite ButtonSelectSkill",
        KeyCell + ": CmpKeyItemIcon", KeyCell + "/labelOff: UILabel", KeyCell + "/{spriteIcon,spriteSelected,spriteFrame}: UISprite",
        KeyCell + "/buttonSelect: UISprite ButtonSelectKeyItem",
        P + "Stats: PopupStats", ST + "{labelStatsOverall,labelStatsOverallValues}: UILabel",
        AA + ": PopupAllAttributes", AA + "/containerGrid: UIScrollView", AA + "/containerGrid/panelGrid: UIGrid",
        AC + ": CmpAttribute", AC + "/{labelName,labelDesc,labelValue}: UILabel",
        // the close button of the popups that nothing else closes
        P + "{Quest,PremiumShop,PetCharm,Legend,LegendBonus,LegendComplete,Stats,AllAttributes,Spells,Skills,ItemShop,DungeonShop,DungeonMod,DungeonReward,News,SaleActive}/buttonClose: ButtonClose",
    };

    // The prefabs that other prefabs' rows name, placed first.
    static readonly string[] Named = { "Prefabs/|TargetArrow: BoxCollider2D TargetRangeArrow" };

    // Art loaded by LoadAll as animation frames (the coins, the weapon, the burst, the holy beam, the tornado).
    static readonly string[] Frames = { "Sprites/FX/fxCoinGold", "Sprites/FX/fxCoinEpic", "Sprites/weapon0", "Sprites/FX/fxBurst", "Sprites/FX/fxHolyBeam", "Sprites/FX/fxTornado" };

    /// <summary>Places the prefabs and the art frames where the code loads them.</summary>
    public static void LoadAssets()
    {
        // Named is built and placed first because a Prefabs row sets TargetRange's arrowPrefab to
        // "Prefabs/TargetArrow", and Set loads that value through Resources.Load while the row is
        // being built. Each table gets its own Build call, so a path in one table never finds a
        // root made by the other.
        foreach (string[] table in new[] { Named, Prefabs })
        {
            // Build's result maps each folder text to the roots made under it, in the order their
            // first rows appear.
            foreach (KeyValuePair<string, List<GameObject>> folder in Build(table))
            {
                // The key ends in '/' and the root's name is the last part of the text after '|',
                // so "UI/Popups/" plus "popupConfirmation" gives the place the code loads
                // "UI/Popups/popupConfirmation" from.
                folder.Value.ForEach(root => Resources.Place(folder.Key + root.name, root));
            }
        }
        // Each Frames entry names a strip of art that the animation code loads as a folder.
        foreach (string art in Frames)
        {
            // Four frames per strip, indices 0 to 3; the count is fixed here and does not depend
            // on the art.
            for (int i = 0; i < 4; i++)
            {
                // The sprite named with an underscore is placed again under a slash path. For
                // "Sprites/FX/fxTornado" and i = 2, "Sprites/FX/fxTornado_2" is placed at
                // "Sprites/FX/fxTornado/2".
                Resources.Place(art + "/" + i, Resources.Load<Sprite>(art + "_" + i));
            }
        }
        // The prefabs' values that a row can't hold: the fountain's curves, the boomerangs' path, the globe's
        // art (a sprite for its health, no break frames).
        PopupFountain fountain = Resources.Load<PopupFountain>("UI/Popups/popupDungeonFountain");
        // Both fields receive one shared curve instance rising linearly from 0 at time 0 to 1 at
        // time 1, so a change to one of them is seen through the other.
        fountain.animCurve = fountain.prizeAnimCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        // Both boomerang launcher prefabs get the same path; BoomerangBasic and Boomerang are
        // built from one row and differ only in isEpic.
        foreach (string boomerang in new[] { "BoomerangBasic", "Boomerang" })
        {
            // Two points, straight up 3 and then 6 units; a new array is made for each prefab, so
            // the two launchers don't share it.
            Resources.Load<BoomerangLauncher>("Prefabs/UseItems/" + boomerang).destinationsBig = new[] { new Vector3(0, 3, 0), new Vector3(0, 6, 0) };
        }
        // The globe prefab's row sets MaxHealth=3 and AttackToBreak; its art arrays can't be
        // written in a row because they hold more than one loaded value.
        ClickBreakable globe = Resources.Load<ClickBreakable>("Prefabs/Enviro/Breakables/BreakableGlobe");
        // One health sprite, loaded by name from the root of Resources.
        globe.healthSprites = new[] { Resources.Load<Sprite>("breakableGlobe_0") };
        // An empty array rather than null, so code that reads its Length or loops over it gets
        // zero frames.
        globe.breakAnimation = new Sprite[0];
    }

    /// <summary>Builds the scene's objects and activates its roots (Awake runs).</summary>
    public static void Load()
    {
        // No scene row has a '|', so Build files every root under the empty folder key "". The
        // roots are still inactive at this point.
        List<GameObject> roots = Build(Scene)[""];
        // The world map's intro sweep: a steady maxSpeed a frame.
        roots.First(r => r.name == "UI Root").GetComponentInChildren<PanelWorldMap>(true).animCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1));
        // Activating each root only after every row has built its children means an Awake that
        // looks up a child by name finds it. Roots are activated in the order their first rows
        // appear, so Main Camera comes first and UI Root after the background roots.
        roots.ForEach(root => root.SetActive(true));
        // Every Clicks key begins with M ("UI Root/Camera/"), so the clicks are found below this
        // Camera transform.
        Transform camera = roots.First(r => r.name == "UI Root").transform.Find("Camera");
        foreach (KeyValuePair<string, Action> click in Clicks)
        {
            // Cutting M off the key leaves the path below the Camera, e.g. "panelHUD/buttonPause".
            // Only buttonGear and buttonSpells have a "lock" child among these buttons (the
            // containerShops row), so shut is null for the rest. A key with no matching object
            // leaves button null, and this line fails.
            Transform button = camera.Find(click.Key.Substring(M.Length)), shut = button.Find("lock");
            // Every key's scene row gives that button a ButtonNGUI. The lock's activeSelf is read
            // when the button is clicked, not when it is wired, so code that shows or hides the
            // lock later changes what a click does. Each lambda captures its own shut and click
            // from this iteration.
            button.GetComponent<ButtonNGUI>().ClickCallback = () => { if (shut == null || !shut.gameObject.activeSelf) click.Value(); };
        }
    }

    // Builds a table's objects; the roots (inactive) by the text before '|' (the Resources folder; "" if none).
    static Dictionary<string, List<GameObject>> Build(string[] table)
    {
        // One list of roots per folder text, which is also how Node keeps roots of different
        // folders apart even when their names match.
        Dictionary<string, List<GameObject>> roots = new Dictionary<string, List<GameObject>>();
        // Rows are handled strictly in order, so a row can only find or extend objects that its
        // own or an earlier row created.
        foreach (string line in table)
        {
            // The split is at the first ": " only, so the component part may hold later colons, as
            // in the legend popup's "text=[value1]:[value]", which has no space after its colon.
            string[] parts = line.Split(new[] { ": " }, 2, StringSplitOptions.None);
            // The lookahead refuses to split at a space followed by a ')' with no '(' in between,
            // i.e. a space inside parentheses. "UILabel(text=New Game)" stays one spec, while
            // "UISprite ButtonPlayerTab(tabIndex=1)" becomes two.
            List<string> comps = parts.Length > 1 ? Regex.Split(parts[1], @" (?![^(]*\))").ToList() : new List<string>(); // spaces outside (...)
            // a first word naming a primitive (Plane, Cube) makes the object as CreatePrimitive does, with its mesh
            PrimitiveType shape;
            // Only the first word is tried as a PrimitiveType name; a row like
            // "Sec/background/solidBG: Plane" gets Plane, while names such as UISprite don't parse
            // and leave primitive null.
            PrimitiveType? primitive = comps.Count > 0 && Enum.TryParse(comps[0], out shape) ? shape : null;
            // Each expanded path is built on its own with the same components, so "spawner{0..2}:
            // BoxCollider2D" gives three objects each with a BoxCollider2D.
            foreach (string full in Expand(parts[0]))
            {
                // A path without '|' has the folder "". With one '|', the text before it is the
                // folder and the text after it is the object's path.
                string[] at = full.Contains('|') ? full.Split('|') : new[] { "", full };
                // The folder's list is made on first use so that Node always gets a list to search
                // and add to.
                if (!roots.ContainsKey(at[0]))
                {
                    roots[at[0]] = new List<GameObject>();
                }
                // Node returns the object at the end of the path, creating anything missing.
                GameObject go = Node(at[1], roots[at[0]], primitive);
                // The primitive's name is not a component, so it is skipped; the components that
                // CreatePrimitive adds are already on the object.
                foreach (string comp in comps.Skip(primitive == null ? 0 : 1))
                {
                    // Components are added in the row's order, so a later spec on the same row
                    // sees the earlier ones on the object.
                    Add(go, comp);
                }
            }
        }
        return roots;
    }

    // The object at path (created with its parents when missing, the last as the primitive if given;
    // new roots start inactive).
    static GameObject Node(string path, List<GameObject> roots, PrimitiveType? primitive)
    {
        // A null parent means the current segment is searched for among this folder's roots rather
        // than below a transform.
        Transform parent = null;
        // Each '/' separated name is one level; the markers '!', '#' and '@' ride on the name they
        // belong to.
        string[] names = path.Split('/');
        // The walk goes from the root down, so every level exists before its child is looked up or
        // made.
        for (int i = 0; i < names.Length; i++)
        {
            // The raw segment keeps its markers, which are read again below for the inactive flag,
            // the tag and the position.
            string raw = names[i];
            // The '!' is stripped, then everything from '@' on, then the rest is split at '#'.
            // "Death#Death@0,-5" gives name "Death" and tag "Death". A '#' must come before '@',
            // or the tag would be cut off with the position.
            string[] nameTag = raw.TrimStart('!').Split('@')[0].Split('#');
            // Roots are matched by name in this folder's list, and children through Find on the
            // parent by a bare name, which looks only at direct children. The first match wins, so
            // rows that name the same path always meet the same object.
            Transform t = parent == null ? roots.Select(r => r.transform).FirstOrDefault(r => r.name == nameTag[0]) : parent.Find(nameTag[0]);
            // Only a missing object is made. An existing one keeps its type and its active state,
            // whatever this row's markers say.
            if (t == null)
            {
                // The primitive is used only for the last segment and only when that object is
                // new; the parents along the way are always empty objects.
                GameObject go = primitive != null && i == names.Length - 1 ? GameObject.CreatePrimitive(primitive.Value) : new GameObject();
                // The name without markers, which is what the next row's lookup compares against.
                go.name = nameTag[0];
                // A new root stays inactive until Load activates it, so no Awake runs while its
                // children are still being added.
                if (parent == null)
                {
                    // Roots are set inactive whether or not their segment carries '!', so the flag
                    // has no effect on a root.
                    go.SetActive(false);
                    // Adding the root to the list lets later segments and rows find it by name.
                    roots.Add(go);
                }
                else
                {
                    // Parenting happens before the active flag is set, so the child's active state
                    // is decided under the right parent.
                    go.transform.SetParent(parent);
                    // A new child is active unless its segment begins with '!'; under an inactive
                    // root it only becomes active in the hierarchy when the root is activated.
                    go.SetActive(!raw.StartsWith("!"));
                }
                // From here on t is the segment's object, whether it was found or made.
                t = go.transform;
            }
            // A tag is applied every time a segment carries one, including to an object an earlier
            // row made, so the last row that tags it decides the tag.
            if (nameTag.Length > 1)
            {
                // The tag string is assigned as written, e.g. "MainCamera" or "Enemy".
                t.gameObject.tag = nameTag[1];
            }
            // The position is likewise set every time the segment carries '@', not only on
            // creation.
            if (raw.Contains('@'))
            {
                // InvariantCulture makes '.' the decimal mark whatever the machine's locale. For
                // "node3@30,-300" this reads 30 and -300; a missing y value throws.
                float[] xy = raw.Split('@')[1].Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                // Only x and y come from the row; z is always set to 0.
                t.localPosition = new Vector3(xy[0], xy[1], 0);
            }
            // The current object becomes the parent for the next segment.
            parent = t;
        }
        // The path's last object, the one the row's components are put on.
        return parent.gameObject;
    }

    // "Type" or "Type(member=value,...)"; the type is the game's own or the engine's.
    static void Add(GameObject go, string spec)
    {
        // TrimEnd removes the closing ')' and the split at '(' leaves the type name and the list
        // of settings. "ButtonEquipSpell(index=1)" gives "ButtonEquipSpell" and "index=1". A value
        // can't contain '(', ',' or '=' or end in ')'.
        string[] p = spec.TrimEnd(')').Split('(');
        // Both lookups below search only the assembly that holds Game.
        Assembly asm = typeof(Game).Assembly;
        // The bare name is tried first, then the same name under the UnityEngine namespace. A name
        // found in neither leaves type null, and the next line throws.
        Type type = asm.GetType(p[0]) ?? asm.GetType("UnityEngine." + p[0]);
        // An existing component that is an instance of the type is reused, so a row that repeats a
        // type on an object only sets members on it. A new one is added otherwise.
        Component c = go.GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType) ?? go.AddComponent(type);
        // A spec without parentheses sets nothing and only ensures the component.
        foreach (string set in p.Length > 1 ? p[1].Split(',') : new string[0])
        {
            // Each setting must hold an '='; the name is the text before it and the value the text
            // after.
            string[] kv = set.Split('=');
            // The component's own type is passed, so members are looked up on the type the row
            // named, not on a derived type that a reused component might have.
            Set(c, type, kv[0], kv[1]);
        }
    }

    // Sets the member (a.b: b of a's value, made when null) to the value: an engine object's value is
    // the name of art, loaded as its placeholder; an enum's a name.
    static void Set(object target, Type type, string member, string value)
    {
        // Only the first '.' splits, so "settings.type" gives "settings" and "type", and a deeper
        // path is handled by the recursion.
        string[] path = member.Split(new[] { '.' }, 2);
        // Public and non-public instance members are searched and the first match is used. A name
        // with no match throws here.
        MemberInfo m = type.GetMember(path[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)[0];
        // The member is a property or a field; anything else makes the cast on the next line fail.
        PropertyInfo prop = m as PropertyInfo;
        // The member's declared type decides how the value text is read.
        Type t = prop != null ? prop.PropertyType : ((FieldInfo)m).FieldType;
        object v;
        // A dotted member sets a member of this member's value rather than the member itself.
        if (path.Length > 1)
        {
            // The current value is used when present, otherwise a new instance of the member's
            // type. For a struct, GetValue hands back a boxed copy, which is why the value is
            // written back at the end.
            v = (prop != null ? prop.GetValue(target) : ((FieldInfo)m).GetValue(target)) ?? Activator.CreateInstance(t);
            // The recursion sets the inner member on that value, e.g. type = Start on an enviro
            // section's settings.
            Set(v, t, path[1], value);
        }
        else
        {
            // Three readings. A UnityEngine.Object type loads the value as a Resources path
            // ("sprite=fxCoinGold_0", "arrowPrefab=Prefabs/TargetArrow"). An enum parses the name
            // ("option=ShowDebugInfo"). Anything else goes through Convert.ChangeType with
            // InvariantCulture, so "0.1" gives 0.1, both "True" and "true" give true, and a string
            // member takes the text as written ("New Game").
            v = typeof(UnityEngine.Object).IsAssignableFrom(t) ? Resources.Load(value, t) : t.IsEnum ? Enum.Parse(t, value) : Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
        }
        // Writing back here serves both cases: the plain value, and for a dotted member the
        // changed inner value, which a struct needs.
        if (prop != null) prop.SetValue(target, v); else ((FieldInfo)m).SetValue(target, v);
    }

    // Expands the first {a,b} or {0..2} group (groups may nest) and recurses.
    static IEnumerable<string> Expand(string s)
    {
        // Only the first '{' is handled per call, and the recursion takes care of the rest.
        int open = s.IndexOf('{');
        // A string with no group is its own single result.
        if (open < 0)
        {
            // This ends the recursion, and every path Build uses passes through it.
            return new[] { s };
        }
        // Depth counts the open braces from the first '{', so the matching '}' is the one that
        // brings it back to 0.
        int depth = 0, close = open;
        // Positions of the commas that split this group's own options.
        List<int> commas = new List<int>();
        // The scan starts at the '{' itself, which raises depth to 1 on the first step.
        for (int i = open; i < s.Length; i++)
        {
            // A nested '{' raises the depth, so its commas aren't taken as this group's.
            if (s[i] == '{') depth++;
            // The first '}' that brings the depth back to 0 closes the group. An unclosed '{'
            // leaves close at open, and the Substring below throws.
            if (s[i] == '}' && --depth == 0) { close = i; break; }
            // Only depth-1 commas count. In "{enviro_{0,2,3,4}/event_0,enviro_0/event_1}" that
            // gives two options, and the first is expanded again on recursion.
            if (s[i] == ',' && depth == 1) commas.Add(i);
        }
        // The body is the text between the group's braces.
        string body = s.Substring(open + 1, close - open - 1);
        // The options are filled in order, which fixes the order of the expanded paths and so the
        // order in which objects are created.
        List<string> options = new List<string>();
        // A range needs ".." and no top-level comma; "{0..2}" qualifies, while "{1..3}" inside a
        // comma group is left to the recursion.
        if (commas.Count == 0 && body.Contains(".."))
        {
            // The text on each side of ".." is read as a whole number.
            string[] r = body.Split(new[] { ".." }, StringSplitOptions.None);
            // The range includes both ends: "{0..5}" gives 0 through 5, six options. A first bound
            // above the second gives no options, so the row builds nothing.
            for (int i = int.Parse(r[0]); i <= int.Parse(r[1]); i++) options.Add(i.ToString());
        }
        else
        {
            // Options are cut between the '{', each top-level comma and the closing '}'.
            int start = open + 1;
            // The close position is appended so that the text after the last comma becomes the
            // last option.
            foreach (int comma in commas.Concat(new[] { close }))
            {
                // An empty option is kept. "containerMain{,/containerTabs,/containerActive}" gives
                // containerMain itself, then containerMain/containerTabs and
                // containerMain/containerActive.
                options.Add(s.Substring(start, comma - start));
                // The next option starts just past the comma.
                start = comma + 1;
            }
        }
        // Head and tail are the text before and after the group; any later group in the tail is
        // expanded by the recursive call.
        string head = s.Substring(0, open), tail = s.Substring(close + 1);
        // Each option is substituted and the whole string expanded again, so the first group
        // varies slowest. "button{1..3}/{a,b}" yields button1/a, button1/b, button2/a and so on.
        return options.SelectMany(o => Expand(head + o + tail));
    }
}
