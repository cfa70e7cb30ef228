using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Xml.Serialization;
using UnityEngine;
using Xunit;

// Tests reset the engine and the game's statics, so they must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program as the host does: the main scene's objects that the code looks up by name or tag,
/// then the Game component (its Awake builds every manager and the current player), then one frame so
/// Start runs. Each Boot gets a fresh engine, fresh statics and a fresh temp folder.
/// </summary>
public static class TestGame
{
    // The scene: "path[#tag][@x,y]: Component(field=value) ...". {a,b} and {0..2} expand; a name starting
    // with '!' is saved inactive; @x,y is the local position (the death line sits below the screen).
    // Roots are built inactive and activated when complete, so Awake finds children.
    const string M = "UI Root/Camera/", T = M + "panelPlayer/containerMain/containerActive/cmpPlayer/", R = M + "panelPlayer/containerMain/containerActive/cmpPrestige/";
    static readonly string[] Scene = new[]
    {
        "Main Camera#MainCamera: Camera CameraFollow", "Main Camera/cmpScreenWipe: MeshRenderer UVShrinker",
        "{prefabBounds,prefabSpellBounds}: BoxCollider2D", "Death#Death@0,-5", "_spawners/spawner{0..2}: BoxCollider2D",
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
        M + "panelMainMenu/containerButtons/button{1..3}/{labelProgress,labelNewGame}: UILabel",
        M + "panelMainMenu/containerButtons/button{1..3}/{spriteIcon,spriteArea,spriteActive}: UISprite",
        M + "panelMainMenu/containerButtons/button{1..3}/!spritePlayer: PlayerAnimation",
        M + "panelInstructions: Instructions", M + "panelInstructions/containerStep{0..2}",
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
        M + "panelHUD/{containerStamina/spriteHeart,containerMagic/spriteMana,containerGold/spriteIcon,spriteFlash}: UISprite",
        M + "panelHUD/containerProgress/{spriteEndIcon,spriteLoop,spriteBossNear}: UISprite",
        M + "panelHUD/{containerStamina/labelStamina,containerMagic/labelMagic,containerGold/labelGold,containerScore/labelScore}: UILabel",
        M + "panelHUD/{containerDistance/labelDistance,containerDailyDungeon/labelLevel,labelLevel,labelWave,labelEffect,labelAreaComplete,labelDebug}: UILabel",
        // the use buttons, which HUD.Awake collects: item slot 0, the dungeon's special item, spell slot 0, the pet
        M + "panelHUD/{buttonItem0,buttonSpecial,buttonSpell0,buttonPet}/{spriteIcon,spriteCooldown,spriteFlash,spriteMudGoop,spriteFrozen}: UISprite",
        M + "panelHUD/{buttonItem0/labelQuantity,buttonSpecial/labelQuantity,buttonSpell0/labelCost}: UILabel", M + "panelHUD/buttonItem0: UISprite ButtonHUDUseItem",
        M + "panelHUD/buttonSpecial: UISprite ButtonHUDUseItem(isSpecialItem=true)", M + "panelHUD/buttonSpell0: UISprite ButtonHUDUseSpell", M + "panelHUD/buttonPet: UISprite ButtonHUDUsePet",
        M + "panelLevelEnd: PanelLevelEnd", M + "panelLevelEnd/{containerStats/containerGold,containerStats/containerKills,containerStats/containerTime,containerLoop}: UIWidget",
        M + "panelLevelEnd/{containerStats/containerGold/labelGold,containerStats/containerKills/labelKills,containerStats/containerTime/labelTime}: UILabel",
        M + "panelLevelEnd/{containerStats/labelRate,containerLoop/labelLoops,labelTap}: UILabel",
        M + "panelLevelEnd/containerProgress/{spriteLichHead,spriteAreaComplete{0..5},spriteAreaCheck{0..5},spritePath{1..5}}: UISprite",
        M + "panelLevelEnd/{labelTap/spriteLoopLeft,labelTap/spriteLoopRight,containerStats/containerGold/spriteIcon}: UISprite",
        M + "panelIntro: PanelIntro", M + "panelIntro/buttonStart: UISprite ButtonNGUI",
        M + "panelPlayer: PanelPlayer", M + "panelPlayer/containerMain{,/containerTabs,/containerActive}: UIWidget",
        M + "panelPlayer/containerMain/containerTabs/containerLocked: UIPanel", M + "panelPlayer/containerMain/containerTabs/buttonPromo",
        M + "panelPlayer/containerMain/containerActive/cmpPlayer: CmpCharacter", M + "panelPlayer/containerMain/containerActive/cmpInventory: CmpInventory",
        M + "panelPlayer/containerMain/containerActive/cmpPets: CmpPets", M + "panelPlayer/containerMain/containerActive/cmpPrestige: CmpPrestige",
        M + "panelPlayer/containerMain/containerActive/cmpRelics: CmpRelics",
        M + "panelPlayer/containerMain/containerTabs/buttonTab{0..4}: UISprite ButtonPlayerTab",
        M + "panelPlayer/containerMain/containerTabs/{buttonTab{0..4}/spriteTabSelected,buttonTab3/spritePoints}: UISprite",
        // the character and prestige tabs' children
        T + "{containerDetails,containerShops,containerGear,containerMoreButtons,containerDailyDLock}: UIWidget", T + "buttonDailyD/spriteIndicator",
        T + "containerDetails/{containerPlayerIcon,containerStats}: UIWidget", T + "containerDetails/containerPlayerIcon/spritePlayer: PlayerAnimation",
        T + "containerDetails/containerPlayerIcon/{spriteAreaBG,spriteLoop,spriteDoubleXP,spriteBarFill,spriteBarFill/spriteBarFrame,spriteAreaFrame,spriteIcon,spriteBonus{0..2}}: UISprite",
        T + "containerDetails/containerPlayerIcon/{labelLevel,spriteBarFill/labelXP}: UILabel",
        T + "containerDetails/containerStats/{labelStats,labelStatValues,labelStatValuesTwo,labelHP,labelMP}: UILabel",
        T + "containerMoreButtons/buttonSkills/{spritePoints,spriteFlash}: UISprite", T + "containerMoreButtons/buttonSkills/spritePoints/labelPoints: UILabel",
        T + "containerShops/buttonGoldShop/spriteSale: UISprite", T + "containerShops/{buttonGear,buttonItems,buttonSpells}: ButtonNGUI",
        T + "containerShops/{buttonGear,buttonItems,buttonSpells}/lock", T + "containerDailyDLock/button: ButtonNGUI",
        T + "containerGear/cmpGear{0..3}: UISprite CmpGearIcon", T + "containerGear/cmpGear{0..3}/{spriteIcon,spriteBG}: UISprite",
        T + "containerGear/cmpGear1: CmpGearIcon(gearIndex=1)", T + "containerGear/cmpGear2: CmpGearIcon(gearIndex=2)", T + "containerGear/cmpGear3: CmpGearIcon(gearIndex=3)",
        R + "containerPerks: UIScrollView", R + "containerPerks/panelGrid: UIGrid", R + "{containerLegend,containerPerkInfo/buttonPerk/label}",
        R + "{containerLegend/buttonLegend,containerPerkInfo/buttonPerk,buttonTest,buttonTest1,buttonTest2}: UISprite ButtonNGUI",
        R + "{containerLegend/labelCant,containerLegend/buttonLegend/labelLegend,containerLevel/labelLevel,containerLevel/labelPoints}: UILabel",
        R + "containerPerkInfo/{labelDesc,labelLevel,labelName,buttonPerk/label,labelReqLegend,labelMaxed}: UILabel",
        R + "containerPerkInfo/labelPoints: UILabel TweenAlpha", R + "containerLevel/spriteLevelFrame: UISprite",
        M + "panelPlayer/cmpHeader: CmpHeader", M + "panelPlayer/cmpHeader/{containerGold,containerQuest,containerEpicCoins}: UIWidget",
        M + "panelPlayer/cmpHeader/{containerGold/labelGold,containerEpicCoins/labelAmount,containerQuest/spriteQuest/labelProgress}: UILabel",
        M + "panelPlayer/cmpHeader/containerQuest/spriteQuest: UISprite ButtonCharQuest", M + "panelPlayer/cmpHeader/containerQuest/spriteQuest/spriteNotif: UISprite",
        M + "panelGameMode: PanelGameMode", M + "panelGameMode/{containerClassic,containerHeroMode,containerAdventure}: UIWidget",
        M + "panelGameMode/{containerClassic/labelBest,containerHeroMode/labelBest,containerAdventure/labelProgress}: UILabel",
        M + "panelWorldMap: PanelWorldMap", M + "panelWorldMap/{cmpHeader,containerFooter,containerFooter/containerUpgrade}: UIWidget",
        M + "panelWorldMap/{cmpHeader/buttonTickets/label,cmpHeader/containerGold/labelGold,cmpHeader/containerEpicCoins/labelAmount}: UILabel",
        M + "panelWorldMap/containerFooter/{labelComplete,containerUpgrade/spritePoints/labelPoints}: UILabel",
        M + "panelWorldMap/containerFooter/{spriteComplete,containerShop/spriteSale}: UISprite", M + "panelWorldMap/containerFooter/spriteComplete/spriteGlass: UISprite ButtonNGUI",
        M + "panelWorldMap/containerMap: UIPanel", M + "panelWorldMap/containerMap/PrefabMapNodes/spriteArrow: UISprite TweenPosition", M + "panelWorldMap/spriteFade: TweenAlpha",
        M + "panelWorldMap/containerFooter/containerUpgrade/buttonUpgrade: UISprite ButtonNGUI", M + "panelWorldMap/containerMap/PrefabMapNodes/node{0..7}/labelStatus: UILabel",
        M + "panelMinigame: PanelMinigame", M + "panelMinigame/cmpMinigame0: CmpArrowGame",
    }.Concat(Enumerable.Range(0, 8).Select(i => // the map's nodes, down the map
        M + "panelWorldMap/containerMap/PrefabMapNodes/node" + i + "@" + 10 * i + "," + -100 * i + ": UISprite BoxCollider ButtonNode(nodeID=" + i + ")")).ToArray();

    // The engine's assets (prefabs) that the code loads, in the scene's style: "folder/|root/child: ...".
    // Each root is placed (Resources.Place) at folder + root name; a member set to a name of art
    // (e.g. sprite=fxCoinGold_0) gets the blank placeholder of that name.
    const string C = "UI/Popups/|popupConfirmation/containerBG";
    static readonly string[] Prefabs =
    {
        "Prefabs/FX/|fxCoinGold: SpriteRenderer(sprite=fxCoinGold_0)", "Prefabs/FX/|fxCoinEpic: SpriteRenderer(sprite=fxCoinEpic_0)",
        "Prefabs/FX/|fxRunSmoke/smoke: SpriteRenderer", "Prefabs/FX/|{fxSplat,fxBurst}: SpriteRenderer",
        "Prefabs/FX/|{fxGibs1,fxGibs2}: ParticleSystem Renderer", "UI/|cmpArcLabel/label: UILabel", "Enviros/|enviro_0: Enviro",
        "Prefabs/Enemy/|CollectItem: CollectItem", "Prefabs/Enemy/|CollectItem/{sprite0,sprite1,sprite2,sprite3_large,sprite4_large,sprite5,sprite6}",
        "UI/Popups/|popupConfirmation: PopupConfirmation", C + ": UIWidget", C + "/{labelTitle,labelDesc,buttonNo/label}: UILabel",
        C + "/{spriteBG,buttonYes,buttonNo}: UISprite", C + "/buttonYes: ButtonConfirm", C + "/buttonNo: ButtonClose",
    };

    /// <summary>The info popups that tips, news and purchases open.</summary>
    public static readonly string[] InfoPopup =
    {
        "UI/Popups/|popup{Info,PurchaseComplete}: PopupInfo", "UI/Popups/|popup{Info,PurchaseComplete}/containerBG/{labelTitle,labelDesc}: UILabel",
        "UI/Popups/|popup{Info,PurchaseComplete}/containerBG/spriteIcon: UISprite",
    };

    /// <summary>The prize popup of finished nodes, daily logins and the dungeon.</summary>
    const string Z = "UI/Popups/|popupPrize";
    public static readonly string[] PrizePopup =
    {
        Z + ": PopupPrize", Z + "/containerBG{,/containerCurrency,/containerItem}: UIWidget",
        Z + "/containerBG/{labelTitle,labelDesc,containerItem/labelName,containerItem/labelDesc,containerItem/labelItemQuantity,containerCurrency/labelAmount}: UILabel",
        Z + "/containerBG/{containerCurrency/spriteIcon,containerItem/spriteIcon{0..4}}: UISprite",
    };

    /// <summary>The prize chests of each tier, which prize popups show.</summary>
    public static readonly string[] Chests =
    {
        "UI/WorldMap/|cmpContainerChestTier{0..4}/chestClosed: TweenRotation", "UI/WorldMap/|cmpContainerChestTier{0..4}/{chestSparkle,chestBottom,chestMid,chestTop}",
        "UI/WorldMap/|cmpContainerChestTier{0..4}/spriteShine: TweenScale",
    };

    // Art loaded by LoadAll as animation frames (the coin, the weapon, the burst).
    static readonly string[] Frames = { "Sprites/FX/fxCoinGold", "Sprites/weapon0", "Sprites/FX/fxBurst" };

    public static string Folder { get; private set; }

    /// <summary>Where ServerManager reads time.txt and settings.xml (GAME_SERVER_ADDRESS points here).</summary>
    public static string ServerFolder
    {
        get { return Path.Combine(Folder, "Server"); }
    }

    /// <summary>
    /// Fresh engine, statics and folders; the prefabs (the table's and the test's), then setup (e.g.
    /// WriteServer, save files, prefab settings); then the scene, the Game component (Awake) and one
    /// frame (Start).
    /// </summary>
    public static Game Boot(Action setup = null, params string[] prefabs)
    {
        EngineLoop.Reset();
        ResetStatics();
        if (Folder != null && Directory.Exists(Folder))
        {
            Directory.Delete(Folder, true);
        }
        Folder = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Folder);
        Application.persistentDataPath = Folder;
        Application.dataPath = Folder;
        Environment.SetEnvironmentVariable("GAME_SERVER_ADDRESS", ServerFolder);
        Place(Prefabs);
        Place(prefabs);
        foreach (string art in Frames)
        {
            for (int i = 0; i < 4; i++)
            {
                Resources.Place(art + "/" + i, Resources.Load<Sprite>(art + "_" + i));
            }
        }
        if (setup != null)
        {
            setup();
        }
        Build(Scene)[""].ForEach(root => root.SetActive(true));

        Game game = null;
        Do(() => game = new GameObject("Game").AddComponent<Game>());
        Step();
        return game;
    }

    public static void Step(int frames = 1, float dt = 1f / 60f)
    {
        for (int i = 0; i < frames; i++)
        {
            Do(() => EngineLoop.Step(dt));
        }
    }

    /// <summary>
    /// Runs engine work or a host's call (a tap...) with the console's error stream captured (and
    /// still shown): an exception that the engine caught and logged (in Awake, Start, Update, a
    /// coroutine...) fails the test.
    /// </summary>
    public static void Do(Action run)
    {
        string log = Capture(run, true);
        Assert.False(log.Contains("Exception: "), log);
    }

    /// <summary>What the game logs (Debug.Log, Application.OpenURL...) while run runs.</summary>
    public static string Logged(Action run)
    {
        return Capture(run, false);
    }

    // What run writes to the console's error or output stream, which still shows it.
    static string Capture(Action run, bool error)
    {
        TextWriter was = error ? Console.Error : Console.Out;
        StringWriter log = new StringWriter();
        if (error) Console.SetError(log); else Console.SetOut(log);
        try
        {
            run();
        }
        finally
        {
            if (error) Console.SetError(was); else Console.SetOut(was);
            was.Write(log);
        }
        return log.ToString();
    }

    public static PlayerManager PM
    {
        get { return Game.PlayerM; }
    }

    public static PlayerDef Player
    {
        get { return Game.PlayerM.CurPlayer; }
    }

    /// <summary>Opens the player panel on a tab, as the tab buttons do.</summary>
    public static void ShowTab(E.PlayerTabs tab)
    {
        using (Context ctx = Context.Get())
        {
            ctx["Tab"] = (int)tab;
            Do(() => Game.UI.ShowPanel(UIManager.Panels.Player, ctx));
        }
    }

    /// <summary>A tap on the button at path under root (or on root itself), as Do runs it.</summary>
    public static void Click(UnityEngine.Object root, string path = null)
    {
        Do((path == null && root is ButtonNGUI button ? button : Find<ButtonNGUI>(path, root)).OnClick);
    }

    /// <summary>The player's yes on the newest confirmation.</summary>
    public static void Confirm()
    {
        Click(Popup("Confirmation"), "containerBG/buttonYes");
    }

    /// <summary>A Unity message the physics stand-in never sends (OnTriggerEnter2D...), or another private method.</summary>
    public static void Send(Component to, string message, params object[] args)
    {
        to.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(to, args);
    }

    // The object at path under root (a component's or a game object's; the UI camera when null), or root.
    static Transform At(UnityEngine.Object root, string path)
    {
        Transform t = root == null ? Game.UI.uiCamera.transform : root is GameObject go ? go.transform : ((Component)root).transform;
        return path == null ? t : t.Find(path);
    }

    /// <summary>The component at path under root (root itself when path is null; the UI camera when root is null).</summary>
    public static T Find<T>(string path, UnityEngine.Object root = null)
    {
        return At(root, path).GetComponent<T>();
    }

    /// <summary>A label's text under root.</summary>
    public static string Text(UnityEngine.Object root, string path)
    {
        return Find<UILabel>(path, root).text;
    }

    /// <summary>Whether the object at path under root is active itself.</summary>
    public static bool Active(UnityEngine.Object root, string path)
    {
        return At(root, path).gameObject.activeSelf;
    }

    /// <summary>The popup of that E.PopupList name (a child of the UI camera) opened last, or null.</summary>
    public static GameObject Popup(string name)
    {
        return Game.UI.uiCamera.transform.Cast<Transform>().LastOrDefault(t => t.name == "popup" + name)?.gameObject;
    }

    /// <summary>How many popups of that E.PopupList name are open.</summary>
    public static int Popups(string name)
    {
        return Game.UI.uiCamera.transform.Cast<Transform>().Count(t => t.name == "popup" + name);
    }

    /// <summary>The title of the popup of that name opened last.</summary>
    public static string Title(string popup)
    {
        return Text(Popup(popup), "containerBG/labelTitle");
    }

    /// <summary>Puts the server's files (time.txt, settings.xml) in ServerFolder.</summary>
    public static void WriteServer(DateTime utcNow, GameServerSettings settings)
    {
        Directory.CreateDirectory(ServerFolder);
        File.WriteAllText(Path.Combine(ServerFolder, "time.txt"), utcNow.ToString("o"));
        using (StreamWriter w = new StreamWriter(Path.Combine(ServerFolder, "settings.xml")))
        {
            new XmlSerializer(typeof(GameServerSettings)).Serialize(w, settings);
        }
    }

    /// <summary>Builds prefabs ("folder/|root/child: ...") and places each root where the code loads it.</summary>
    public static void Place(params string[] rows)
    {
        foreach (KeyValuePair<string, List<GameObject>> folder in Build(rows))
        {
            folder.Value.ForEach(root => Resources.Place(folder.Key + root.name, root));
        }
    }

    /// <summary>Builds rows (the scene's style) under a live object (path under the UI camera) and returns it.</summary>
    public static Transform Attach(string path, params string[] rows)
    {
        Transform parent = Find<Transform>(path);
        foreach (GameObject root in Build(rows)[""])
        {
            root.transform.SetParent(parent, false);
            root.SetActive(true);
        }
        return parent;
    }

    // Builds a table's objects; the roots (inactive) by the text before '|' (the Resources folder; "" if none).
    static Dictionary<string, List<GameObject>> Build(string[] table)
    {
        Dictionary<string, List<GameObject>> roots = new Dictionary<string, List<GameObject>>();
        foreach (string line in table)
        {
            string[] parts = line.Split(new[] { ": " }, 2, StringSplitOptions.None);
            foreach (string full in Expand(parts[0]))
            {
                string[] at = full.Contains('|') ? full.Split('|') : new[] { "", full };
                if (!roots.ContainsKey(at[0]))
                {
                    roots[at[0]] = new List<GameObject>();
                }
                GameObject go = Node(at[1], roots[at[0]]);
                foreach (string comp in parts.Length > 1 ? parts[1].Split(' ') : new string[0])
                {
                    Add(go, comp);
                }
            }
        }
        return roots;
    }

    // The object at path (created with its parents when missing; new roots start inactive).
    static GameObject Node(string path, List<GameObject> roots)
    {
        Transform parent = null;
        foreach (string raw in path.Split('/'))
        {
            string[] nameTag = raw.TrimStart('!').Split('@')[0].Split('#');
            Transform t = parent == null ? roots.Select(r => r.transform).FirstOrDefault(r => r.name == nameTag[0]) : parent.Find(nameTag[0]);
            if (t == null)
            {
                GameObject go = new GameObject(nameTag[0]);
                if (parent == null)
                {
                    go.SetActive(false);
                    roots.Add(go);
                }
                else
                {
                    go.transform.SetParent(parent);
                    go.SetActive(!raw.StartsWith("!"));
                }
                t = go.transform;
            }
            if (nameTag.Length > 1)
            {
                t.gameObject.tag = nameTag[1];
            }
            if (raw.Contains('@'))
            {
                float[] xy = raw.Split('@')[1].Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                t.localPosition = new Vector3(xy[0], xy[1], 0);
            }
            parent = t;
        }
        return parent.gameObject;
    }

    // "Type" or "Type(member=value,...)"; the type is the game's own or the engine's; an engine object's
    // value is the name of art, loaded as its placeholder.
    static void Add(GameObject go, string spec)
    {
        string[] p = spec.TrimEnd(')').Split('(');
        Assembly asm = typeof(Game).Assembly;
        Type type = asm.GetType(p[0]) ?? asm.GetType("UnityEngine." + p[0]);
        Component c = go.GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType) ?? go.AddComponent(type);
        foreach (string set in p.Length > 1 ? p[1].Split(',') : new string[0])
        {
            string[] kv = set.Split('=');
            MemberInfo m = type.GetMember(kv[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)[0];
            PropertyInfo prop = m as PropertyInfo;
            Type t = prop != null ? prop.PropertyType : ((FieldInfo)m).FieldType;
            object v = typeof(UnityEngine.Object).IsAssignableFrom(t) ? Resources.Load(kv[1], t) : Convert.ChangeType(kv[1], t);
            if (prop != null) prop.SetValue(c, v); else ((FieldInfo)m).SetValue(c, v);
        }
    }

    // Expands the first {a,b} or {0..2} group (groups may nest) and recurses.
    static IEnumerable<string> Expand(string s)
    {
        int open = s.IndexOf('{');
        if (open < 0)
        {
            return new[] { s };
        }
        int depth = 0, close = open;
        List<int> commas = new List<int>();
        for (int i = open; i < s.Length; i++)
        {
            if (s[i] == '{') depth++;
            if (s[i] == '}' && --depth == 0) { close = i; break; }
            if (s[i] == ',' && depth == 1) commas.Add(i);
        }
        string body = s.Substring(open + 1, close - open - 1);
        List<string> options = new List<string>();
        if (commas.Count == 0 && body.Contains(".."))
        {
            string[] r = body.Split(new[] { ".." }, StringSplitOptions.None);
            for (int i = int.Parse(r[0]); i <= int.Parse(r[1]); i++) options.Add(i.ToString());
        }
        else
        {
            int start = open + 1;
            foreach (int comma in commas.Concat(new[] { close }))
            {
                options.Add(s.Substring(start, comma - start));
                start = comma + 1;
            }
        }
        string head = s.Substring(0, open), tail = s.Substring(close + 1);
        return options.SelectMany(o => Expand(head + o + tail));
    }

    // Statics of the game's own (and NGUI's) global-namespace types back to their first values.
    static void ResetStatics()
    {
        foreach (Type t in typeof(Game).Assembly.GetTypes())
        {
            if (t.Namespace != null || t.ContainsGenericParameters)
            {
                continue;
            }
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!f.IsLiteral && !f.IsInitOnly)
                {
                    f.SetValue(null, null);
                }
            }
            if (t.TypeInitializer != null)
            {
                // Reflection won't run a type initializer twice; a call to it from emitted code does.
                DynamicMethod rerun = new DynamicMethod("cctor", null, Type.EmptyTypes, t.Module, true);
                ILGenerator il = rerun.GetILGenerator();
                il.Emit(OpCodes.Call, t.TypeInitializer);
                il.Emit(OpCodes.Ret);
                rerun.Invoke(null, null);
            }
        }
    }
}
