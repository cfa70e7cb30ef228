/*
 * Acts as the game's static hub. Awake builds every manager, caches camera-world bounds, registers
 * pooled prefabs and starts server, store, save and ad setup; other code then reaches the managers
 * through static fields. A run goes from StartGame, through the per-frame ticks in Update, to the
 * StopGame coroutine and then ProcessGameOver, which records scores, stats and currency and shows
 * the end panel. Name-keyed pools for projectiles, effects and generic components, plus an enemy
 * pool keyed by definition ID, keep inactive objects in queues for reuse. CleanUp and CleanUpPools
 * empty these pools between runs, and environment events run as string-named coroutines so they
 * can be stopped by name.
 */
using UnityEngine;
using UnityEngine.Assertions;
using System.Collections;
using System.Collections.Generic;

public class Game : MonoBehaviour
{
    /// <summary>
    /// Set true by StartGame once the player is spawned, and false by StopGameCR after
    /// ProcessGameOver has run.
    /// </summary>
    [System.NonSerialized]
    public static bool playerActive = false;
    [System.NonSerialized]
    public static bool instructionsActive = false;

    /// <summary>
    /// Holds objects handed to DelayedDestroy. They are already deactivated and are destroyed in
    /// bulk by the next CleanUp.
    /// </summary>
    [System.NonSerialized]
    public static List<GameObject> cleanupDestroyList = new List<GameObject>();

    /// <summary>
    /// Assigned in Awake. The static coroutine helpers and InitPools go through it, so they need
    /// Awake to have run first.
    /// </summary>
    [System.NonSerialized]
    public static Game Instance;
    [System.NonSerialized]
    public static DataManager Data;
    [System.NonSerialized]
    public static UIManager UI;
    [System.NonSerialized]
    public static AdsManager Ads;
    [System.NonSerialized]
    public static SoundManager SoundM;
    [System.NonSerialized]
    public static PopupManager PopupM;
    [System.NonSerialized]
    public static GearManager GearM;
    [System.NonSerialized]
    public static UseItemManager UseItemM;
    [System.NonSerialized]
    public static SkillManager SkillM;
    [System.NonSerialized]
    public static SpellManager SpellM;
    [System.NonSerialized]
    public static AchievementManager AchievementM;
    [System.NonSerialized]
    public static StoreItemManager StoreItemM;
    [System.NonSerialized]
    public static QuestManager QuestM;
    [System.NonSerialized]
    public static PetManager PetM;
    [System.NonSerialized]
    public static KeyItemManager KeyItemM;
    [System.NonSerialized]
    public static BattleEffectManager BattleEffectM;
    [System.NonSerialized]
    public static BonusManager BonusM;
    [System.NonSerialized]
    public static MapManager MapM;
    [System.NonSerialized]
    public static PrestigeManager PrestigeM;
    [System.NonSerialized]
    public static ServerManager Server;
    [System.NonSerialized]
    public static UnityServices Services;
    [System.NonSerialized]
    public static LevelManager LevelM;
    [System.NonSerialized]
    public static PlayerManager PlayerM;
    [System.NonSerialized]
    public static EnvironmentManager EnviroM;
    [System.NonSerialized]
    public static StatusEffectManager StatusEffectM;

    [System.NonSerialized]
    public static Clock Clock;

    /// <summary>
    /// Feeds dropTablePath, which LoadUpLootTables reads from Resources.
    /// </summary>
    public static string curDropTableFileName = "DropTables_0";
    /// <summary>
    /// Shared scratch list: HandleLootDrop fills it from table rolls, turns each entry into a
    /// bought use-item, and then clears it.
    /// </summary>
    public static List<Item> curLootDrops = new List<Item>();

    /// <summary>
    /// Projectile prefabs registered by name. Names that are never registered make GetProjectile
    /// return null.
    /// </summary>
    public static Dictionary<string, Projectile> projectilePrefabs = new Dictionary<string, Projectile>();
    /// <summary>
    /// Per-name queues of deactivated projectiles. GetProjectile creates a name's queue on first
    /// use, and ProjectileDead pools an object only if its queue exists; otherwise it destroys it.
    /// </summary>
    public static Dictionary<string, Queue<Projectile>> projectilePoolNotActive = new Dictionary<string, Queue<Projectile>>();
    /// <summary>
    /// Parent of every pooled projectile. CleanUpPools destroys it together with its children and
    /// InitPools makes a new one.
    /// </summary>
    static Transform projectilePoolT;
    [System.NonSerialized]
    public static GameObject EffectsParent;
    public static Dictionary<string, GameObject> effectPrefabs = new Dictionary<string, GameObject>();
    /// <summary>
    /// Per-name queues of inactive effects, created by GetEffect on its first request for that
    /// name.
    /// </summary>
    public static Dictionary<string, Queue<GameObject>> effectPoolNotActive = new Dictionary<string, Queue<GameObject>>();

    [System.NonSerialized]
    public static GameObject GenericsParent;
    /// <summary>
    /// Generic components that CleanUp must return to their pool if they are still active at the
    /// end of a run.
    /// </summary>
    public static List<GenericCleanupEntry> genericCleanupList = new List<GenericCleanupEntry>();
    public static Dictionary<string, Component> genericPoolPrefabs = new Dictionary<string, Component>();
    /// <summary>
    /// Per-name queues of inactive generic components. GenericDead only deactivates a component
    /// whose name has no queue here.
    /// </summary>
    public static Dictionary<string, Queue<Component>> genericPoolNotActive = new Dictionary<string, Queue<Component>>();

    /// <summary>
    /// Seconds of cooldown per metre reached in a dungeon run. ProcessGameOver multiplies it by the
    /// rounded distance to get the next allowed entry time.
    /// </summary>
    const int kDungeonSecondsPerMeter = 4;

    [System.NonSerialized]
    public static System.DateTime LoginTime;
    [System.NonSerialized]
    public static DailyDungeonSettings DungeonSettings;
    [System.NonSerialized]
    public static DailyDungeonShop DungeonShop;
    [System.NonSerialized]
    public static DailyDungeonDef DailyDungeon;

    [System.NonSerialized]
    public static CameraFollow cameraFollow;
    [System.NonSerialized]
    public static Bounds bounds;
    [System.NonSerialized]
    public static Bounds boundsSpells;
    [System.NonSerialized]
    public static Transform dummyDeath;

    /// <summary>
    /// Set in StopGameCR when a challenge or minigame node gives a consolation prize.
    /// ProcessGameOver then skips the ChallengeOver popup.
    /// </summary>
    static bool consolationPrizeAwarded;

    [System.NonSerialized]
    public static GameModeDef ActiveGameMode;

    [System.NonSerialized]
    public static MapNodeDef ActiveMapNode;

    [System.NonSerialized]
    public static GameObject spawnedInEnviroEffectPrefab;

    /// <summary>
    /// Guards the Escape handler so that only one quit confirmation is open at a time. Quit and
    /// Resume clear it.
    /// </summary>
    [System.NonSerialized]
    public static bool showingQuitConfirmation;

    [System.NonSerialized]
    public static DropTables curDropTables;

    /// <summary>
    /// Camera edges and size in world units, cached once in Awake. The event coroutines use them to
    /// place things just off screen.
    /// </summary>
    [System.NonSerialized]
    public static float maxX;
    [System.NonSerialized]
    public static float minX;
    [System.NonSerialized]
    public static float maxY;
    [System.NonSerialized]
    public static float minY;
    [System.NonSerialized]
    public static float camH;
    [System.NonSerialized]
    public static float camW;

    /// <summary>
    /// Filled in Awake with every EnviroEventType name plus "CR", which matches the coroutine
    /// method names, so StopAllEventCoroutines can stop each one by string.
    /// </summary>
    [System.NonSerialized]
    public string[] eventCoroutines;

    public static Color DamageColor;

    /// <summary>
    /// Builds the Resources path for the drop tables, for example "LootTable/DropTables_0" for the
    /// default file name.
    /// </summary>
    public static string dropTablePath
    {
        get
        {
            return "LootTable/" + curDropTableFileName;
        }
    }

    /// <summary>
    /// Reads the player object's transform directly, so it can be used only while PlayerM has a
    /// spawned player.
    /// </summary>
    public static Vector3 PlayerPos
    {
        get { return PlayerM.goPlayer.transform.position; }
    }

    public static int CurPlayerIndex
    {
        get { return PlayerM.CurPlayerIndex; }
    }

    /// <summary>
    /// Builds the whole service graph in an order the code depends on. Instance is set before
    /// InitPools and before any coroutine helper needs it. InitPools runs before GenericFill,
    /// because MakeGeneric parents new objects under GenericsParent. CR.Init comes last.
    /// </summary>
    void Awake()
    {
        DamageColor = Utils.HexToColor("DD1D1DFF");

        // Turned off so that the Assert calls in this class only log and never throw. For example,
        // LoadUpLootTables can leave curDropTables null instead of throwing.
        Assert.raiseExceptions = false;
        // Checks that only one Game is created; a second Awake logs here and then overwrites
        // Instance.
        Assert.IsNull(Instance);
        Instance = this;
        Cursor.visible = true;

        Application.targetFrameRate = 60;

        LoginTime = System.DateTime.Now;

        Clock = new Clock();

        FXManager.FXInit();

        Data = new DataManager();
        Ads = new AdsManager();
        PopupM = new PopupManager();
        GearM = new GearManager();
        SkillM = new SkillManager();
        AchievementM = new AchievementManager();
        StoreItemM = new StoreItemManager();
        QuestM = new QuestManager();
        PetM = new PetManager();
        KeyItemM = new KeyItemManager();
        BonusM = new BonusManager();
        MapM = new MapManager();
        PrestigeM = new PrestigeManager();
        StatusEffectM = new StatusEffectManager();
        EnviroM = new EnvironmentManager();
        SoundM = new SoundManager();

        // These managers are components on this GameObject, unlike the plain objects created
        // above.
        UI = gameObject.AddComponent<UIManager>();
        UseItemM = gameObject.AddComponent<UseItemManager>();
        Services = gameObject.AddComponent<UnityServices>();
        LevelM = gameObject.AddComponent<LevelManager>();
        PlayerM = gameObject.AddComponent<PlayerManager>();

        // Only the main camera's CameraFollow is cached. GlobeFallRollToPlayerTapToDestroyCR uses
        // it for camera shake.
        cameraFollow = Camera.main.GetComponent<CameraFollow>();

        {
            // Spell manager gets its own child object so its objects are grouped under one parent.
            Transform root = new GameObject("SpellManager").transform;
            root.SetParent(transform);

            SpellM = root.gameObject.AddComponent<SpellManager>();
            SpellM.Init();
        }

        {
            Transform root = new GameObject("BattleEffectManager").transform;
            root.SetParent(transform);

            // Battle effect manager is a plain object, so it is given a child transform to parent
            // its objects under.
            BattleEffectM = new BattleEffectManager();
            BattleEffectM.Init(root);
        }

        InitPools();

        Server = gameObject.AddComponent<ServerManager>();
        // HandleServerSettings runs when the download finishes; popups, ad network order, promos
        // and the dungeon allocation all depend on the server settings it receives.
        Server.Init(HandleServerSettings);

        SaveDataManager.Init();

        // Sets the timesPlayed key on each launch. HandleServerSettings reads this value to decide
        // whether to show a sale.
        SaveDataManager.SetKey(SaveDataManager.DataKey.timesPlayed, 1);

        GameObject soundRoot = new GameObject("Sounds");
        soundRoot.transform.SetParent(transform);
        SoundM.Init(soundRoot);

        Ads.Init();
        // These scene objects must exist in the scene; their collider bounds are cached for later
        // use.
        bounds = GameObject.Find("prefabBounds").GetComponent<BoxCollider2D>().bounds;
        boundsSpells = GameObject.Find("prefabSpellBounds").GetComponent<BoxCollider2D>().bounds;
        dummyDeath = GameObject.FindGameObjectWithTag("Death").transform;

        EnviroM.SetEnviroBG(0, true);

        // Camera extents are computed once here and are not updated if the camera changes later.
        maxX = Utils.CamToWorldMaxX();
        minX = Utils.CamToWorldMinX();
        maxY = Utils.CamToWorldMaxY();
        minY = Utils.CamToWorldMinY();
        camH = Utils.CamWorldHeight();
        camW = Utils.CamWorldWidth();

        // Registers the collect-item prefab and pre-fills its pool with 20 instances, so the first
        // pickups do not create objects.
        AddGenericPrefabToDic<CollectItem>("Prefabs/Enemy/", "CollectItem");
        GenericFill<CollectItem>("CollectItem", 20);

        AddEffectPrefabToDic("fxAppear");
        AddEffectPrefabToDic("fxPetAppear");
        AddEffectPrefabToDic("fxDustCircle");
        AddEffectPrefabToDic("fxDustBurst");
        AddEffectPrefabToDic("fxBurstShort");
        AddEffectPrefabToDic("fxDustCircle");
        AddEffectPrefabToDic("fxLightningScorch");
        AddEffectPrefabToDic("fxAppearRear");
        AddEffectPrefabToDic("fxKeyItem");
        AddEffectPrefabToDic("fxChakra");
        AddEffectPrefabToDic("fxCometCrater");

        // The path and the name are joined, for example "Prefabs/Projectiles/" and "Debris" give
        // "Prefabs/Projectiles/Debris". The name alone becomes the pool key.
        AddProjPrefabToDic("Prefabs/Spells/", "MagicMissile");
        AddProjPrefabToDic("Prefabs/Pets/", "PetActionDragon");
        AddProjPrefabToDic("Prefabs/Projectiles/", "Debris");
        AddProjPrefabToDic("Prefabs/Projectiles/", "ThrowingAxe");
        AddProjPrefabToDic("Prefabs/Projectiles/", "Snowball");
        AddProjPrefabToDic("Prefabs/Projectiles/", "Poison");
        AddProjPrefabToDic("Prefabs/Projectiles/", "LightningBall");
        AddProjPrefabToDic("Prefabs/UseItems/", "NinjaStar");
        AddProjPrefabToDic("Prefabs/UseItems/", "Death");
        AddProjPrefabToDic("Prefabs/Projectiles/", "Fireball");
        AddProjPrefabToDic("Prefabs/Projectiles/", "Iceblast");
        AddProjPrefabToDic("Prefabs/Projectiles/", "DaggerFan");

        AddGenericPrefabToDic<ObjectLauncher>("Prefabs/UseItems/", "Bomb");
        AddGenericPrefabToDic<ObjectLauncher>("Prefabs/UseItems/", "HolyBomb");
        AddGenericPrefabToDic<ObjectLauncher>("Prefabs/UseItems/", "MegaBomb");
        AddGenericPrefabToDic<EnemyProjectile>("Prefabs/Enemy/", "Proj_GroundPound");
        AddGenericPrefabToDic<EnemyProjectile>("Prefabs/Enemy/", "Proj_SonicWave");
        AddGenericPrefabToDic<LightningStrike>("Prefabs/Spells/", "LightningStrike");

        AddGenericPrefabToDic<BombBrigade>("Prefabs/UseItems/", "MegaBombBrigade");
        AddGenericPrefabToDic<BombBrigade>("Prefabs/UseItems/", "BombBrigade");
        AddGenericPrefabToDic<BoomerangLauncher>("Prefabs/UseItems/", "BoomerangBasic");
        AddGenericPrefabToDic<BoomerangLauncher>("Prefabs/UseItems/", "Boomerang");
        AddGenericPrefabToDic<FlameStaffLauncher>("Prefabs/UseItems/", "FlameStaff");
        AddGenericPrefabToDic<HerosBowLauncher>("Prefabs/UseItems/", "HerosBow");
        AddGenericPrefabToDic<HerosBowLauncher>("Prefabs/UseItems/", "HerosBowEpic");
        AddGenericPrefabToDic<SlingShotLauncher>("Prefabs/UseItems/", "SlingShot");
        AddGenericPrefabToDic<SlingShotLauncher>("Prefabs/UseItems/", "SlingShotEpic");
        AddGenericPrefabToDic<SpriteAnimMoveTo>("Prefabs/Enviro/Event/", "FlyingBird");
        AddGenericPrefabToDic<SpriteAnimMoveTo>("Prefabs/Enviro/Event/", "FollowingBunny");
        AddGenericPrefabToDic<SpriteAnimMoveTo>("Prefabs/Enviro/Event/", "JumpingFish");
        AddGenericPrefabToDic<Starburst>("Prefabs/UseItems/", "Starburst");
        AddGenericPrefabToDic<Explosion>("Prefabs/FX/", "Explosion");

        // Drop tables load only when loot drops are enabled. Otherwise curDropTables stays null
        // and HandleLootDrop returns at once.
        if (GameDetails.UsingLootDrops)
        {
            LoadUpLootTables();
        }

        // Turns the enum names into coroutine names, for example SpawnItem becomes "SpawnItemCR",
        // so StopAllEventCoroutines can stop them by string.
        eventCoroutines = System.Enum.GetNames(typeof(EnviroEventType));
        for (int i = 0; i < eventCoroutines.Length; ++i)
        {
            eventCoroutines[i] += "CR";
        }

        // The delay uses WaitForSeconds, which runs on Unity time and not on the game Clock.
        DelayedFunction(2f,() => { // Fade music in after a bit
            SoundM.SetMusicTrackFaded(E.MusicList.Menu, 0.25f);
        });

        if (GameDetails.isDebug)
        {
            gameObject.AddComponent<FrameStepper>();
        }

        CR.Init(this);
    }

    /// <summary>
    /// Store and authentication setup waits for Start, after every Awake, so the StoreItemM
    /// callbacks it passes are already built.
    /// </summary>
    void Start()
    {
        Services.Init(HandleAuthentication, StoreItemM.HandlePurchaseSucceded, StoreItemM.HandlePurchaseFailed, HandleStoreInitializationFailed);
    }

    /// <summary>
    /// Shows the failure in a confirmation popup. Resume is passed as a callback so the clock
    /// resumes when the popup closes.
    /// </summary>
    void HandleStoreInitializationFailed(UnityEngine.Purchasing.InitializationFailureReason error)
    {
        PopupM.CreateConfirmation(
            "Failed!",
            string.Format("Couldn't initialize purchasing: {0}", error),
            true,
            null,
            Resume
        );
    }

    /// <summary>
    /// A successful login is reported to the server. A failure shows a popup with Resume as its
    /// callback.
    /// </summary>
    void HandleAuthentication(bool success)
    {
        if (success)
        {
            ServerManager.ReportLogin();
        }
        else
        {
            PopupM.CreateConfirmation(
                "Failed!",
                string.Format("Couldn't authenticate"),
                true,
                Resume,
                null
            );
        }
    }

    /// <summary>
    /// Clears the confirmation flag before quitting, so platforms where Quit returns do not leave
    /// the Escape handler blocked.
    /// </summary>
    public static void Quit()
    {
        showingQuitConfirmation = false;
        Application.Quit();
    }

    /// <summary>
    /// Passed as a popup callback in several places. It reopens the Escape handler and unpauses
    /// Clock.
    /// </summary>
    public static void Resume()
    {
        showingQuitConfirmation = false;
        Clock.Resume();
    }

    static void RateUsCallback()
    {
        // Setting hasRated stops ProcessGameOver from showing the rating prompt again.
        Application.OpenURL(GameDetails.GetAppStoreLink(false));

        // stop rating in general until game is updated
        SaveDataManager.Settings.hasRated = true;
        SaveDataManager.SaveSettings();
    }

    void UpdateCallback()
    {
        Application.OpenURL(
			GameDetails.GetAppStoreLink(false)
        );
    }

    /// <summary>
    /// Applies downloaded settings in this order: a one-time news popup, an update notice, ad
    /// network order, a sale popup, promo state, and finally the daily dungeon allocation. A failed
    /// download only logs and returns, so none of these steps run.
    /// </summary>
    void HandleServerSettings(GameServerSettings Settings, bool Success, DownloadFailureReason Reason)
    {
        if (!Success)
        {
            Debug.Log("[Error] Failed to download settings from server. Reason: " + Reason);
            return;
        }

        GameNotification note = Settings.Notification;
        // System.Version compares part by part as numbers, so "1.10.0" counts as newer than
        // "1.2.0", which a string comparison would reverse.
        System.Version currentVersion = new System.Version(GameDetails.CurrentVersion);
        System.Version minimumVersion = new System.Version(note.MinVersion);
        // A news item is shown only once per Id: the Id is saved as lastNotificationId. An Id of
        // -1 means there is nothing to show, and builds older than MinVersion skip the item.
        if (note.Id != -1 && SaveDataManager.Settings.lastNotificationId != note.Id && currentVersion >= minimumVersion)
        {
            SaveDataManager.Settings.lastNotificationId = note.Id;

            GameObject popup = PopupM.SetActivePopup(E.PopupList.News);
            PopupNews news = popup.GetComponent<PopupNews>();
            news.SetContents(note.Date, note.Title, note.Message);
        }

        GamePlatform platform = Settings.CurrentPlatform;
        System.Version availableVersion = new System.Version(platform.LatestVersion);
        // Offers the update only when the server's latest version is strictly greater, so equal
        // versions show nothing.
        if (availableVersion > currentVersion)
        {
            string msg = string.Format("v{0} Available!", availableVersion.ToString());
            PopupInfo popup = PopupM.SetActivePopup(E.PopupList.Info).GetComponent<PopupInfo>();
            popup.SetValues(msg, "There's a new version available with much awesomeness. Let's get it!", "icon_quests", UpdateCallback, false);
        }

        // The arrays set the network priority order. The log lines below read index 0, so each
        // list must have at least one entry.
        Ads.interNetworks = Settings.Ads.Inter;
        Ads.videoNetworks = Settings.Ads.Video;

        Debug.Log("[Game] Video Priority: " + Ads.videoNetworks[0]);
        Debug.Log("[Game] Inter Priority: " + Ads.interNetworks[0]);

        // A sale needs an active sale index (not -1) and a saved timesPlayed above 0.
        bool shouldShowSale = Settings.ActiveSaleIndex != -1;
        shouldShowSale &= SaveDataManager.Settings.timesPlayed > 0;
        if (shouldShowSale)
        {
            GameSale sale = Settings.CurrentSale;
            GameObject popup = PopupM.SetActivePopup(E.PopupList.SaleActive);
            PopupSaleActive sale_popup = popup.GetComponent<PopupSaleActive>();
            sale_popup.Init(sale.Amount);
        }

        UI.SetPromoState(Settings.CurrentPromo.Active);

        // Runs on every successful settings download, so the dungeon is rebuilt, and reset if the
        // day changed, as soon as the settings arrive.
        AllocateDungeonFromSettings();
    }

    /// <summary>
    /// Grants key items whose status is still 0 when the matching purchase flag or player condition
    /// holds. Each grant happens only once, because the status is no longer 0 afterwards.
    /// </summary>
    public static void CheckKeyItems()
    {
        if (KeyItemM.GetKeyItemStatus(4) == 0 && SaveDataManager.Settings.purchaseDoubleXP)
        {
            KeyItemM.AddKeyItemLevel(4, false);
        }
        if (KeyItemM.GetKeyItemStatus(5) == 0 && SaveDataManager.Settings.purchaseRemovedAds)
        {
            KeyItemM.AddKeyItemLevel(5, false);
        }
        if (KeyItemM.GetKeyItemStatus(10) == 0 && SaveDataManager.Settings.purchaseEpicCoinDoubler)
        {
            KeyItemM.AddKeyItemLevel(10, false);
        }
        if (KeyItemM.GetKeyItemStatus((int)E.KeyItems.EpicShop) == 0 && PlayerM.CurPlayer.CurrencyEpicCoins > 0)
        {
            KeyItemM.AddKeyItemLevel((int)E.KeyItems.EpicShop, false);
        }
        if (KeyItemM.GetKeyItemStatus(19) == 0 && PlayerM.CurPlayer.level >= GameDetails.legendMinLevel)
        {
            KeyItemM.AddKeyItemLevel(19, false);
        }
    }

    /// <summary>
    /// Runs Function after Delay seconds, using a coroutine on Instance, so destroying or disabling
    /// Instance stops pending calls.
    /// </summary>
    public static void DelayedFunction(float Delay, System.Action Function)
    {
        StartCR(DelayedFunctionCR(Delay, Function));
    }
    static IEnumerator DelayedFunctionCR(float Delay, System.Action Function)
    {
        yield return new WaitForSeconds(Delay);
        Function();
    }

    /// <summary>
    /// tipsSeen works as a per-tip flag: 0 shows the tip popup and sets it to 1, so each tip
    /// appears once per player.
    /// </summary>
    public static void CheckTip(int id)
    {
        if (PlayerM.CurPlayer.tipsSeen[id] == 0)
        {
            PlayerM.CurPlayer.tipsSeen[id] = 1;
            TipDef tip = Data.tips.tipData[id];
            GameObject popup = PopupM.SetActivePopup(E.PopupList.Info);
            PopupInfo popupTip = popup.GetComponent<PopupInfo>();
            popupTip.SetValues(tip.title, tip.desc, tip.iconName);
        }
    }

    public static void AwardPrize(int prizeId, bool popup = true)
    {
        MapM.AwardPrize(prizeId, popup);
    }

    /// <summary>
    /// Hero mode opens when the EpicShop key item has a status above 0. CheckKeyItems grants that
    /// item once the player holds any epic coins.
    /// </summary>
    public static bool GetHeroModeUnlocked()
    {
        return KeyItemM.GetKeyItemStatus((int)E.KeyItems.EpicShop) > 0;
    }

    /// <summary>
    /// Looks up the rule by its enum value in the mode's modeRules array, where 1 means on. Any
    /// other value, or no active mode, gives false.
    /// </summary>
    public static bool GetRule(ModeRules modeRule)
    {
        if (ActiveGameMode != null)
        {
            return ActiveGameMode.modeRules[(int)modeRule] == 1;
        }

        return false;
    }

    // Do this once at end of game. Grab whatever stats are needed out of PlayerM.
    static void ReportGameOverMetrics()
    {
        // -1 means "no metric", so modes not listed in the switch report nothing.
        int distanceType = -1;
        int earnedType = -1;
        switch (ActiveGameMode.gameType)
        {
            case E.GameModes.Endless:
                distanceType = (int)E.MetricType.DistanceTraveledNormal;
                earnedType = (int)E.MetricType.GoldEarnedClassic;
                break;
            case E.GameModes.Hero:
                distanceType = (int)E.MetricType.DistanceTraveledHero;
                earnedType = (int)E.MetricType.EpicEarnedHero;
                break;
            case E.GameModes.DailyDungeon:
                distanceType = (int)E.MetricType.DistanceTraveledAdventure;
                earnedType = (int)E.MetricType.GoldEarnedDungeon;
                break;
        }

        if (earnedType != -1)
        {
            float amount;
            E.MetricType curType = (E.MetricType)earnedType;

            // Special case in main game for Epic currency in Hero mode
            if (curType == E.MetricType.EpicEarnedHero)
            {
                // Hero mode reports the epic coins earned in the run; the other mapped modes
                // report gold.
                amount = PlayerM.currencyEpicCoins;
            }
            else
            {
                amount = PlayerM.gold;
            }

            ServerManager.ReportMetric(curType, amount);
        }

        if (distanceType != -1)
        {
            float distance = PlayerM.GetDistance();
            ServerManager.ReportMetric((E.MetricType)distanceType, distance);
        }
    }

    /// <summary>
    /// With Assert.raiseExceptions off, a failed load only logs and curDropTables becomes null,
    /// which HandleLootDrop checks for.
    /// </summary>
    static void LoadUpLootTables()
    {
        DropTables temp = XMLUtil.LoadXMLAsFromResources<DropTables>(dropTablePath, false);
        Assert.IsNotNull(temp, "Drop Tables Deserialization Failed!");
        curDropTables = temp;
    }

    /// <summary>
    /// Clears all three inactive queues and destroys their parent objects, which also destroys
    /// every pooled instance. InitPools then makes new parents. The registered prefab dictionaries
    /// are kept.
    /// </summary>
    public static void CleanUpPools()
    {
        projectilePoolNotActive.Clear();
        effectPoolNotActive.Clear();
        genericPoolNotActive.Clear();
        Object.Destroy(EffectsParent.gameObject);
        Object.Destroy(GenericsParent.gameObject);
        Object.Destroy(projectilePoolT.gameObject);
        InitPools();
    }

    /// <summary>
    /// Creates the three pool parents under Instance, so it needs Awake to have set Instance.
    /// </summary>
    public static void InitPools()
    {
        EffectsParent = new GameObject("EffectsParent");
        EffectsParent.transform.SetParent(Instance.transform);

        GenericsParent = new GameObject("GenericsParent");
        GenericsParent.transform.SetParent(Instance.transform);

        projectilePoolT = new GameObject("ProjectilePool").transform;
        projectilePoolT.SetParent(Instance.transform);
    }

    /// <summary>
    /// Clock and sound tick before the pause check, so they keep running while paused. FX,
    /// environment, player and enemies are skipped during a pause.
    /// </summary>
    void Update()
    {
        // The flag blocks a second popup while one is already open. Quit or Resume clears it.
        if (Input.GetKeyDown(KeyCode.Escape) && !showingQuitConfirmation)
        {
            showingQuitConfirmation = true;
            PopupM.CreateConfirmation("Confirm", "Are you sure you want to Quit the app?  You will lose all unsaved progress", false, Quit, Resume);
        }

        if (Input.GetKeyDown(KeyCode.L))
        {
            DailyLoginManager.LoginCheck(PlayerM.CurPlayer);
        }

        Clock.Tick();
        SoundM.Tick();

        if (Clock.isPaused)
        {
            return;
        }

        FXManager.Tick();

        // Enemies still tick while the player is dead or dying, but they get true passed in, which
        // tells them the player is not updatable.
        bool canUpdateEnemies = PlayerM.isAlive && !PlayerM.isDying;

        EnviroM.Tick();

        // The player, its controller and the fog only update while the player is alive, not dying,
        // and not invisible.
        if (canUpdateEnemies && !PlayerM.isInvisible)
        {
            PlayerM.Tick();
            PlayerM.Controller.Tick();
            EnviroM.SetFog(PlayerM.GetAttribValue(E.Attribs.Visibility));
        }

        foreach (KeyValuePair<int, List<BattleObject>> X in ActiveEnemies)
        {
            List<BattleObject> ActiveList = X.Value;
            for (int i = 0; i < ActiveList.Count; ++i)
            {
                BattleObject ActiveObject = ActiveList[i];
                // Unity's overloaded bool test skips entries whose object has been destroyed.
                if (ActiveObject)
                {
                    ActiveObject.Tick(!canUpdateEnemies);
                }
            }
        }
    }

    static void DestroyObjectsWithTag(string Tag)
    {
        GameObject[] Targets = GameObject.FindGameObjectsWithTag(Tag);
        for (int i = 0; i < Targets.Length; ++i)
        {
            GameObject Target = Targets[i];
            Object.Destroy(Target);
        }
    }

    /// <summary>
    /// The string overloads start and stop coroutines by method name on Instance. FireEventCR
    /// relies on this so StopAllEventCoroutines can stop events by name.
    /// </summary>
    public static void StartCR(string Routine)
    {
        Instance.StartCoroutine(Routine);
    }

    public static void StartCR(IEnumerator Routine)
    {
        Instance.StartCoroutine(Routine);
    }

    public static void StopCR(IEnumerator Routine)
    {
        Instance.StopCoroutine(Routine);
    }

    public static void StopCR(string Routine)
    {
        Instance.StopCoroutine(Routine);
    }

    public static DailyDungeonInfo CurDungeonInfo
    {
        get
        {
            return PlayerM.CurPlayer.DungeonInfo;
        }
    }

    /// <summary>
    /// Creates the dungeon shop the first time only, rebuilds DailyDungeon from the current
    /// settings, and sets the run distance to zero before starting the selected level set's mode.
    /// CheckDamageModifier runs only after StartGame has set up the player.
    /// </summary>
    public static void StartDailyD()
    {
        ServerManager.ReportMetric(E.MetricType.GameStartDailyDungeon, 1);

        if (DungeonShop == null)
        {
            DungeonShop = new DailyDungeonShop();
        }

        AllocateDungeonFromSettings();

        DailyDungeon.currentAccumulatedDist = 0;
        
        StartGame(DailyDungeon.levelSets[DailyDungeon.curLevelSetIndex]._GameModeDef);

        DailyDungeon.CheckDamageModifier();
    }

    /// <summary>
    /// When the server's active day differs from the saved one, every player's dungeon progress is
    /// reset and saved before the new dungeon is built. DungeonSettings must already be assigned.
    /// </summary>
    public static void AllocateDungeonFromSettings()
    {
        int DayIndex = DungeonSettings.ActiveDayIndex;
        if (DayIndex != SaveDataManager.Settings.dungeonDay)
        {
            Debug.Log("New dungeon day: " + DayIndex);

            SaveDataManager.Settings.dungeonDay = DayIndex;

            foreach (var player in SaveDataManager.SaveData.Players)
            {
                player.DungeonInfo.Reset();
            }

            SaveDataManager.SaveSettings();
            SaveDataManager.SavePlayerData(false);
        }

        AllocateDungeonDirect(DungeonSettings.ActiveDungeonId, DungeonSettings.ActiveItemId, DungeonSettings.ActiveDistance);
    }

    /// <summary>
    /// Builds a new dungeon definition. Any exception from loading or resetting is logged and marks
    /// the settings invalid; it is not rethrown.
    /// </summary>
    public static void AllocateDungeonDirect(int dungeonId, int itemId, float targetDistance)
    {
        try
        {
            DailyDungeon = new DailyDungeonDef();
            DailyDungeon.LoadAndInit(dungeonId, itemId, targetDistance);
            DailyDungeon.Reset();
        }
        catch (System.Exception e)
        {
            LogError("[Dungeon] Error couldn't load dungeon: " + dungeonId + " Message: " + e.Message);
            DungeonSettings.Valid = false;
        }
    }

    /// <summary>
    /// Runs the start of a run in this order: set the active mode and node, log analytics, show the
    /// right panel, set up the level (unless the tutorial applies), clean up the last run, spawn
    /// the player, apply item and spell loadouts, lock in the final attributes, and resume the
    /// clock.
    /// </summary>
    public static void StartGame(GameModeDef _gameMode, MapNodeDef _mapNode = null)
    {
        ActiveGameMode = _gameMode;
        ActiveMapNode = _mapNode;

        // The dungeon modifier button is hidden for every mode except the daily dungeon.
        if (ActiveGameMode.gameType != E.GameModes.DailyDungeon && ButtonDungeonMod.Instance)
        {
            ButtonDungeonMod.Instance.Hide();
        }

        // Each mode sends its own analytics event with a count of 1 per start.
        switch (ActiveGameMode.gameType)
        {
            case E.GameModes.Challenge:
                {
                    Dictionary<string, object> gameModeInfo = new Dictionary<string, object>();
                    gameModeInfo["Number of times played"] = 1;
                    UnityEngine.Analytics.Analytics.CustomEvent("Start Mode - Challenge", gameModeInfo);
                }
                break;
            case E.GameModes.Endless:
                {
                    Dictionary<string, object> gameModeInfo = new Dictionary<string, object>();
                    gameModeInfo["Number of times played"] = 1;
                    UnityEngine.Analytics.Analytics.CustomEvent("Start Mode - Endless", gameModeInfo);
                }
                break;
            case E.GameModes.Hero:
                {
                    Dictionary<string, object> gameModeInfo = new Dictionary<string, object>();
                    gameModeInfo["Number of times played"] = 1;
                    UnityEngine.Analytics.Analytics.CustomEvent("Start Mode - Hero", gameModeInfo);
                }
                break;
            case E.GameModes.Minigame:
                {
                    Dictionary<string, object> gameModeInfo = new Dictionary<string, object>();
                    gameModeInfo["Number of times played"] = 1;
                    UnityEngine.Analytics.Analytics.CustomEvent("Start Mode - Minigame", gameModeInfo);
                }
                break;
            case E.GameModes.WorldMapBattle:
                {
                    Dictionary<string, object> gameModeInfo = new Dictionary<string, object>();
                    gameModeInfo["Number of times played"] = 1;
                    UnityEngine.Analytics.Analytics.CustomEvent("Start Mode - WorldMapBattle", gameModeInfo);
                }
                break;
            case E.GameModes.DailyDungeon:
                {
                    Dictionary<string, object> gameModeInfo = new Dictionary<string, object>();
                    gameModeInfo["Number of times played"] = 1;
                    UnityEngine.Analytics.Analytics.CustomEvent("Start Mode - Daily Dungeon", gameModeInfo);
                }
                break;
        }

        // Minigames get their own panel with the minigame ID passed in a Context; every other mode
        // shows the HUD.
        if (ActiveGameMode.gameType == E.GameModes.Minigame)
        {
            using (Context context = Context.Get())
            {
                context["MinigameID"] = ActiveGameMode.minigameID;
                UI.ShowPanel(UIManager.Panels.Minigame, context);
            }

            MinigameDef minigameDef = Data.minigameData.data[ActiveGameMode.minigameID];
            switch (minigameDef.name)
            {
                case "TargetRange":
                    {
                        // Force target range
                        EnviroM.SetEnviroBG(7, false);
                        // Looks up the environment by key; the key string must match the index
                        // passed to SetEnviroBG.
                        Enviro enviro = EnviroM.Enviros["enviro_7"];
                        TargetRange rangeEnviro = enviro.gameObject.GetComponentInChildren<TargetRange>(true);
                        // Changes the level list on the GameModeDef that was passed in, and clears
                        // the current wave, before the level is set up. StartArena sets up its
                        // mode the same way.
                        _gameMode.levelIds = new[] { -2 };
                        LevelM.curWaveDef = null;

                        if (rangeEnviro)
                        {
                            rangeEnviro.RestartGame();
                        }
                    }
                    break;
            }
        }
        else
        {
            UI.ShowPanel(UIManager.Panels.HUD, null);
        }

        // An Endless run before the tutorial has been seen hides the panel and skips InitLevel.
        // Every other start sets up the level.
        if (ActiveGameMode.gameType == E.GameModes.Endless && !PlayerM.CurPlayer.sawTutorial)
        {
            UI.HidePanel(true);
        }
        else
        {
            InitLevel();
        }

        // Runs after InitLevel and before the player spawns. It removes enemies, generics and
        // tagged items left from the previous run.
        CleanUp();

        playerActive = true;
        PlayerM.Init();
        PlayerM.SpawnPlayer();
        
        // Items are applied before spells. Then SetAllFinalAttribValues computes the attributes,
        // and the usingFinalAttribValues flag is set so later reads use them.
        int[] spellLoadout = PlayerM.CurPlayer.curSpells;
        int[] itemLoadout = PlayerM.CurPlayer.curUseItems;
        for (int i = 0; i < itemLoadout.Length; ++i)
        {
            UseItemM.UseItem(itemLoadout[i], true);
        }
        for (int i = 0; i < spellLoadout.Length; ++i)
        {
            SpellM.UseSpell(spellLoadout[i]);
        }

        PlayerM.SetAllFinalAttribValues();
        PlayerM.usingFinalAttribValues = true;

        Clock.Resume();
    }

    public static void StartArena()
    {
        // Builds a throwaway arena mode each call and gives it the same level setup as the target
        // range minigame.
        GameModeDef Arena = new GameModeDef(0, E.GameModes.Arena, 1, 1);
        Arena.levelIds = new[] { -2 };
        LevelM.curWaveDef = null;
        StartGame(Arena);
    }

    /// <summary>
    /// Resets world state between runs. Enemies release their UI elements before their parent
    /// object is destroyed, the enemy dictionaries are cleared, registered generics go back to
    /// their pools, objects queued by DelayedDestroy are destroyed, and objects tagged Item or
    /// Event are removed.
    /// </summary>
    public static void CleanUp()
    {
        FXManager.FXKillAll();

        foreach (KeyValuePair<int, List<BattleObject>> X in ActiveEnemies)
        {
            List<BattleObject> ActiveList = X.Value;
            foreach (BattleObject ActiveEnemy in ActiveList)
            {
                if (ActiveEnemy.enemy != null)
                {
                    ActiveEnemy.enemy.PoolUIElements();
                }
            }
        }

        // Destroying the old Enemies parent destroys every enemy under it, pooled or active, so
        // all three enemy collections are cleared to match.
        NewEnemyParent();
        ActiveEnemyMap.Clear();
        ActiveEnemies.Clear();
        InactiveEnemies.Clear();

        LevelM.enemiesAtPlayer = 0;

        for (int i = 0; i < genericCleanupList.Count; ++i)
        {
            GenericCleanupEntry Entry = genericCleanupList[i];
            // Only generics still active are returned; ones already returned to their pool are
            // skipped, so none is queued twice.
            if (Entry.Value && Entry.Value.gameObject.activeSelf)
            {
                GenericDead(Entry.Value, Entry.Name);
            }
        }

        genericCleanupList.Clear();

        for (int i = 0; i < cleanupDestroyList.Count; ++i)
        {
            GameObject Target = cleanupDestroyList[i];
            // this will happen if an error is thrown in the middle of a StopGame
            if (!Target || !Target.gameObject)
            {
                continue;
            }

            GameResources.Destroy(Target.gameObject);
        }

        cleanupDestroyList.Clear();
        DestroyObjectsWithTag("Item");
        DestroyObjectsWithTag("Event");
    }

    public static void InitLevel()
    {
        LevelM.Init(ActiveGameMode);
    }

    /// <summary>
    /// Runs the shutdown as a coroutine because prize popups make it wait for a mouse click before
    /// it continues.
    /// </summary>
    public static void StopGame(bool finishedGameMode = false, int finishStatus = 0)
    {
        StartCR(StopGameCR(finishedGameMode, finishStatus));
    }

    static IEnumerator StopGameCR(bool finishedGameMode = false, int finishStatus = 0)
    {
        // show ad if needed
        if (PlayerM.deathAdCounts != 0)
        {
            ++SaveDataManager.Settings.adCounter;

            int adRate = Server.Settings.Misc.AdRate;

            if (PlayerM.CurPlayer.level >= GameDetails.adPlayerLevelThreshold
                && SaveDataManager.Settings.adCounter % adRate == 0
                && ActiveGameMode.gameType != E.GameModes.Minigame
                && ActiveGameMode.gameType != E.GameModes.Challenge
                && ActiveGameMode.gameType != E.GameModes.DailyDungeon
            )
            {
                SaveDataManager.Settings.adCounter = 0;
                Ads.ShowInterstitial(false);
            }
        }

        // Map-node results are handled before ProcessGameOver, so its popups do not clash with
        // prize popups.
        if (ActiveMapNode != null)
        {
            // A finishStatus of -1 leaves the node status and completion count unchanged.
            if (finishedGameMode && finishStatus != -1)
            {
                MapM.SetNodeStatus(ActiveMapNode.id, finishStatus);
                ++PlayerM.CurPlayer.MapInfo.modeCompleted[ActiveGameMode.id];
            }

            bool prize;

            // A finish prize set on the mode takes the place of the node's own prize check.
            if (finishedGameMode && ActiveGameMode.finishPrizeID != -1)
            {
                prize = MapM.AwardPrize(ActiveGameMode.finishPrizeID);
            }
            else
            {
                prize = MapM.CheckNodePrize(ActiveMapNode);
            }

            if (prize)
            {
                // Waits for a mouse click to close the prize popup, then one more frame so the
                // click does not reach whatever opens next.
                while (!Input.GetMouseButtonDown(0))
                {
                    yield return null;
                }
                PopupM.RemoveActivePopup(false);
                yield return new WaitForEndOfFrame();
            }

            consolationPrizeAwarded = false;
            // A consolation prize is checked only when no other prize was given, and only for
            // challenge or minigame nodes.
            if (!prize)
            {
                if (ActiveMapNode.nodeType == E.NodeType.Challenge || ActiveMapNode.nodeType == E.NodeType.Minigame)
                {
                    consolationPrizeAwarded = MapM.CheckForConsolationPrize(ActiveMapNode);
                }
            }

            prize = false;
            // The mastered prize needs a finished master mode with a prize set and a finishStatus
            // of exactly 6.
            if (finishedGameMode && ActiveGameMode.isMaster && ActiveGameMode.masteredPrizeID != -1 && finishStatus == 6)
            {
                prize = MapM.AwardPrize(ActiveGameMode.masteredPrizeID);
            }

            if (prize)
            {
                while (!Input.GetMouseButtonDown(0))
                {
                    yield return null;
                }
                PopupM.RemoveActivePopup(false);
                yield return new WaitForEndOfFrame();
            }
        }

        // The player is marked inactive and dead only after ProcessGameOver, which still reads
        // PlayerM's run values.
        ProcessGameOver(finishedGameMode, finishStatus);

        playerActive = false;
        PlayerM.isAlive = false;

        LevelM.Stop();

        if (ActiveGameMode.isMaster && finishedGameMode)
        {
            AchievementM.UpdateProgress(14, 1);
        }

        SaveDataManager.SavePlayerData(false);
    }

    /// <summary>
    /// Records and reports results, tears down run objects, updates bests, stats, pet XP and
    /// currency, submits achievements, may ask for a rating, and then shows the end popup or panel
    /// for the mode. ActiveGameMode must be set.
    /// </summary>
    public static void ProcessGameOver(bool finishedMode = false, int finishStatus = 0)
    {
        // Turns off final attribute values before anything else reads attributes during teardown.
        PlayerM.usingFinalAttribValues = false;

        SetBestScore();

        if (GameDetails.ShouldReportMetrics)
        {
            ReportGameOverMetrics();
        }

        PromoManager.CheckGoldAndEpic();

        PlayerDef Player = PlayerM.CurPlayer;
        SpellM.DestroyAllSpells();
        BattleEffectM.DestroyAllBattleEffects();
        // Pools are rebuilt here, so any effect or projectile still live is destroyed with its
        // parent.
        CleanUpPools();

        switch (ActiveGameMode.gameType)
        {
            case E.GameModes.Endless:

                // Bests are stored per mode: Endless updates highScore and Hero updates
                // highScoreHero, each only when the new distance is greater.
                Player.highScore = System.Math.Max(Player.highScore, PlayerM.GetDistance());

                break;
            case E.GameModes.Hero:

                Player.highScoreHero = System.Math.Max(Player.highScoreHero, PlayerM.GetDistance());

                break;
            case E.GameModes.DailyDungeon:

                // Leaving a dungeon run stops level coroutines and restores the normal player and
                // hub state, including the pet object that was hidden during the run.
                LevelM.StopCoroutines();

                PlayerM.useRelativeSpeed = true;
                PlayerM.atDailyDungeonHub = false;
                PlayerM.specialItemId = -1;
                if (PetM.curPetGO != null)
                {
                    PetM.curPetGO.SetActive(true);
                }
                EnviroM.ShowDailyDungeonHub(false, false);
                UI.hud.HideStuffForHub(false);

                // challenge completed or not, set next allowed time to try at the next 4 second mark / meter mark
                {
                    // Adding 0.5 before the int cast rounds to the nearest metre: 12.6 becomes 13,
                    // which gives 4 × 13 = 52 seconds added to the current time.
                    int AchievedDistance = (int)(DailyDungeon.currentAccumulatedDist + 0.5f);
                    int Adjust = kDungeonSecondsPerMeter * AchievedDistance;

                    CurDungeonInfo.SetLastExitTime(System.DateTime.Now.AddSeconds(Adjust));
                }

                break;
        }

        if (spawnedInEnviroEffectPrefab != null)
        {
            GameResources.Destroy(spawnedInEnviroEffectPrefab);
        }

        if (QuestM.GetQuest() != null && QuestM.GetQuest().questType == (int)E.QuestType.Distance)
        {
            QuestM.UpdateQuestProgress(PlayerM.GetDistance(), (int)E.QuestType.Distance);
        }

        if (PetM.GetEquippedPetDef() != null)
        {
            // Pet XP is the run distance times the distance modifier, plus a share from the PetXP
            // attribute. For example, runStats[0] = 200 and a modifier of 0.5 give 100; with the
            // attribute at 0.2 that adds 20, for 120 in total.
            int PetXP = Mathf.RoundToInt(PlayerM.runStats[0] * GameDetails.petXPDistanceModifier);
            PetXP += Mathf.RoundToInt(PetXP * PlayerM.GetAttribValue(E.Attribs.PetXP));
            PetM.AddXP(PetXP);
        }
        // Best stats are raised only when the run beats them. Totals add this run's gold,
        // distance, dash time and completed loops.
        CheckNewBestStat(E.StatsOverall.BestGold, PlayerM.gold);
        CheckNewBestStat(E.StatsOverall.BestDistance, PlayerM.GetDistance());
        Player.statsOverall[(int)E.StatsOverall.TotalGold] += PlayerM.gold;
        Player.statsOverall[(int)E.StatsOverall.TotalDistance] += PlayerM.GetDistance();
        Player.statsOverall[(int)E.StatsOverall.TotalDashTime] += PlayerM.dashTime;
        Player.statsOverall[(int)E.StatsOverall.LoopsCompleted] += LevelM.completionLoops;

        PlayerM.GiveCurrency();
        // Only epic coins not already granted during the run are added. For example, 12 earned
        // with 5 granted adds 7.
        int epicToAdd = PlayerM.currencyEpicCoins - PlayerM.currencyEpicCoinsGranted;
        PlayerM.IncreaseCurrency(E.Currency.Epic, epicToAdd);
        SaveDataManager.SavePlayerDataToCloud();

        for (int i = 0; i < Player.achievementProgress.Count; ++i)
        {
            // CheckProgress is turned into a percentage, so 0.5 is submitted as 50.
            float progress = AchievementM.CheckProgress(AchievementM.GetAchievementDefByID(i)) * 100;
            string id = AchievementM.GetAchievementDefByID(i).GetAchievementId();
            UnityServices.SubmitAchievement(progress, id);
        }

        SaveDataManager.SetKey(SaveDataManager.DataKey.ratingCountdown, -1);

        // The rating prompt needs a player above level 7, no quit on the last run, no rating given
        // yet, and a countdown of 0 or below. Showing it sets the countdown back to 5 and saves.
        if (!PlayerM.quitLast && !SaveDataManager.Settings.hasRated && Player.level > 7 && SaveDataManager.Settings.ratingCountdown <= 0)
        {
            PopupM.CreateConfirmation("ENJOYING?", "If you're enjoying the game, please rate us! :)", false, RateUsCallback);
            SaveDataManager.Settings.ratingCountdown = 5;
            SaveDataManager.SaveSettings();
        }

        switch (ActiveGameMode.gameType)
        {
            case E.GameModes.Challenge:
            case E.GameModes.Minigame:
                // Challenge and minigame runs end with the ChallengeOver popup unless a
                // consolation prize popup has already been shown. Every other mode shows the
                // GameOver panel with the finish details in a Context.
                if (!consolationPrizeAwarded)
                {
                    GameObject popup = PopupM.SetActivePopup(E.PopupList.ChallengeOver);
                    PopupChallengeOver popupOver = popup.GetComponent<PopupChallengeOver>();
                    popupOver.SetValue(ActiveMapNode, PlayerM.GetScore());
                }
                break;
            default:
                {
                    using (Context context = Context.Get())
                    {
                        context["FinishedMode"] = finishedMode;
                        context["FinishStatus"] = finishStatus;
                        context["IsDailyD"] = ActiveGameMode.gameType == E.GameModes.DailyDungeon;
                        UI.ShowPanel(UIManager.Panels.GameOver, context);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Calls Function for each enemy still alive in every active list, skipping destroyed entries.
    /// </summary>
    public static void ForeachActiveEnemy(System.Action<BattleObject> Function)
    {
        foreach (KeyValuePair<int, List<BattleObject>> X in ActiveEnemies)
        {
            List<BattleObject> ActiveList = X.Value;
            for (int i = 0; i < ActiveList.Count; ++i)
            {
                BattleObject ActiveObject = ActiveList[i];
                if (ActiveObject)
                {
                    Function(ActiveObject);
                }
            }
        }
    }

    /// <summary>
    /// Hides the object now and destroys it at the next CleanUp, so it disappears without being
    /// destroyed during a run.
    /// </summary>
    public static void DelayedDestroy(GameObject go)
    {
        go.SetActive(false);
        cleanupDestroyList.Add(go);
    }

    /// <summary>
    /// Converts raw distance into metres by dividing by distanceFactor; for example, a value of 10
    /// with a factor of 2 adds 5. In a daily dungeon, distance counts only outside the hub. The
    /// spawn timer and achievement progress still advance in every case.
    /// </summary>
    public static void ModifyDistance(float value)
    {
        float adjustedValue = value / PlayerM.distanceFactor;
        if (ActiveGameMode.gameType == E.GameModes.DailyDungeon)
        {
			if (DailyDungeon != null && !PlayerM.atDailyDungeonHub)
            {
                DailyDungeon.totalAccumulatedDist += adjustedValue;
                DailyDungeon.currentAccumulatedDist += adjustedValue;
                PlayerM.distance += adjustedValue;
                PlayerM.runStats[0] += adjustedValue;
            }
        }
        else
        {
            PlayerM.distance += adjustedValue;
            PlayerM.runStats[0] += adjustedValue;
        }
        
        LevelM.UpdateSpawnTimer(adjustedValue);

        if (UI.curPanel == UIManager.Panels.HUD)
        {
            UI.hud.UpdateDistance();
            UI.hud.UpdateProgress();
        }

        // The best-distance flag appears once per level, when the player is within 8 of a high
        // score of at least 25. For example, with a high score of 40 it appears at distance 32.
        if (PlayerM.CurPlayer.highScore >= 25 && PlayerM.distance + 8 >= PlayerM.CurPlayer.highScore && !LevelM.createdFlag)
        {
            LevelM.CreateBestFlag();
        }

        // The cheer animation plays once per run, the first time the distance reaches the high
        // score.
        if (PlayerM.distance >= PlayerM.CurPlayer.highScore && !PlayerM.didNewBestEffect)
        {
            PlayerM.didNewBestEffect = true;
            PlayerM.Controller.AnimCheer();
        }

        // Hero runs add progress to one distance achievement and every other mode to another.
        int AchievementId = ActiveGameMode.gameType == E.GameModes.Hero ? 9 : 0;
        AchievementM.UpdateProgress(AchievementId, value / PlayerM.distanceFactor);
    }

    /// <summary>
    /// A count of 0 places the coin exactly at pos. Any other count moves it by up to 0.35 on each
    /// axis, so coins spawned together do not stack.
    /// </summary>
    public static void CreateGoldFX(Vector3 pos, int count)
    {
        float dx;
        float dy;
        if (count == 0)
        {
            dx = 0;
            dy = 0;
        }
        else
        {
            dx = Random.Range(-0.35f, 0.35f);
            dy = Random.Range(-0.35f, 0.35f);
        }

        Game.SoundM.Play2DSound(E.SoundList.GoldPickup);
        FXManager.SpawnCoin(ActiveGameMode.currency, new Vector3(pos.x + dx, pos.y + dy, pos.z), Quaternion.identity);
    }

    static void CheckNewBestStat(E.StatsOverall stat, float val)
    {
        if (PlayerM.CurPlayer.statsOverall[(int)stat] < val)
        {
            PlayerM.CurPlayer.statsOverall[(int)stat] = val;
        }
    }

    /// <summary>
    /// Daily dungeons are skipped. Other modes keep the higher of the old and new best, where Hero
    /// and Endless compare distance and the rest compare score. A leaderboard submission happens
    /// only on a strict improvement, and only when the mode has a leaderboard ID.
    /// </summary>
    static void SetBestScore()
    {
        if (ActiveGameMode != null)
        {
            if (ActiveGameMode.gameType == E.GameModes.DailyDungeon)
            {
                // no leaderboards
                // no modeBest because of state machine dungeon
                return;
            }

            int prev = PlayerM.CurPlayer.MapInfo.modeBest[ActiveGameMode.id];
            int next = ActiveGameMode.gameType == E.GameModes.Hero || ActiveGameMode.gameType == E.GameModes.Endless ? PlayerM.GetDistance() : PlayerM.GetScore();
            PlayerM.CurPlayer.MapInfo.modeBest[ActiveGameMode.id] = prev > next ? prev : next;

            if (next > prev && !string.IsNullOrEmpty(ActiveGameMode.GetLeaderboardID()))
            {
                UnityServices.SubmitScore(next, ActiveGameMode.GetLeaderboardID());
            }
        }
    }

    /// <summary>
    /// Rolls loot from the enemy's tables, the current level's tables and any promo table, then
    /// turns each dropped item into a use-item purchase.
    /// </summary>
    public static void HandleLootDrop(BattleObjectDef enemyDef)
    {
        // Early out if we don't have a drops data object
        if (curDropTables == null)
        {
            return;
        }

        // enemy tables
        int[] enemyTableIds = enemyDef.lootTableIds;
        // The current level definition must be set before any enemy drops loot.
        int[] levelTableIds = LevelM.curLevelDef.lootTableIds;

        // add any promo tables
        GamePromo curPromo = Game.Server.Settings.CurrentPromo;
        int promoTableId = curPromo != null ? curPromo.LootTableId : -1;

        LootTable[] enemyTables = null;
        if (enemyTableIds != null)
        {
            curDropTables.GetTablesOfIds(enemyTableIds, out enemyTables);
        }
        LootTable[] levelTables = null;
        if (levelTableIds != null)
        {
            curDropTables.GetTablesOfIds(levelTableIds, out levelTables);
        }
        LootTable promoTable = promoTableId != -1 ? Game.curDropTables.GetTableOfId(promoTableId) : null;

        // we want to make sure if the current level has specific enemies in the room that are supposed to drop certain items
        // we don't want them dropping extra items from the wave table
        if (levelTables != null)
        {
            for (int i = 0; i < levelTables.Length; ++i)
            {
                // A first level table ID of -1 skips the condition check, so the level tables stay
                // as looked up. Otherwise each table that fails DoesTablePass for this enemy and
                // level is set to null.
                if (levelTableIds[0] != -1)
                {
                    levelTables[i] = levelTables[i].DoesTablePass(enemyDef, LevelM.curLevelDef) ? levelTables[i] : null;
                }
            }
        }
        // make sure promo table's conditions are met 
        promoTable = curPromo != null && promoTable != null ? (promoTable.DoesTablePass(enemyDef, curPromo) ? promoTable : null) : null;

        if (enemyTables != null)
        {
            curDropTables.TablesRoll(enemyTables, ref curLootDrops, enemyDef);
        }
        if (levelTables != null)
        {
            curDropTables.TablesRoll(levelTables, ref curLootDrops, enemyDef);
        }
        // The promo table makes at most one roll, and only after its own condition check has
        // passed.
        Item promoTablePrize = promoTable != null ? promoTable.TableRoll() : null;
        if (promoTablePrize != null)
        {
            curLootDrops.Add(promoTablePrize);
        }

        if (curLootDrops.Count == 0)
        {
            return; // nothing to drop
        }

        for (int i = 0; i < Game.curLootDrops.Count; ++i)
        {
            // Each drop's type is used as the index into the use-item data, so each drop type must
            // be a valid index there.
            Game.UseItemM.BoughtItem(Game.UseItemM.useItemData.useItemData[(int)Game.curLootDrops[i].type]);
        }
        Game.curLootDrops.Clear();
    }

    /// <summary>
    /// Stops every event coroutine by its string name. This works only because FireEventCR started
    /// them by name, not with an IEnumerator. The controller is then released from the stop that
    /// the events set.
    /// </summary>
    public void StopAllEventCoroutines()
    {
        for (int i = 0; i < eventCoroutines.Length; ++i)
        {
            StopCoroutine(eventCoroutines[i]);
        }
        if (PlayerM.Controller != null)
        {
            PlayerM.Controller.IsStopped = false;
        }
    }

    /// <summary>
    /// Runs on this instance, so event coroutines live and die with the Game object.
    /// </summary>
    public void FireEnviroEvent(EnviroEventType theEvent)
    {
        StartCoroutine(FireEventCR(theEvent));
    }

    IEnumerator FireEventCR(EnviroEventType theEvent)
    {
        // LevelM stays in the Event state while the event runs and gets its earlier state back
        // once the event coroutine finishes.
        E.LevelState previousState = LevelM.activeState;
        LevelM.activeState = E.LevelState.Event;
        string eventCR = string.Empty;
        switch (theEvent)
        {
            case EnviroEventType.None:
                break;
            case EnviroEventType.SpawnItem:
                eventCR = "SpawnItemCR";
                break;
            case EnviroEventType.EnemySpawn:
                eventCR = "EnemySpawnCR";
                break;
            case EnviroEventType.BirdsFlyingAbove:
                eventCR = "BirdsFlyingAboveCR";
                break;
            case EnviroEventType.RabbitsFollowDash:
                eventCR = "RabbitsFollowDashCR";
                break;
            case EnviroEventType.BabyBatSpawning:
                eventCR = "BabyBatSpawningCR";
                break;
            case EnviroEventType.OozeSpawnEvent:
                eventCR = "OozeSpawnEventCR";
                break;
            case EnviroEventType.BugsFlyingAround:
                eventCR = "BugsFlyingAroundCR";
                break;
            case EnviroEventType.HeadsPoppingOutOfPuddles:
                eventCR = "HeadsPoppingOutOfPuddlesCR";
                break;
            case EnviroEventType.FishJumpingOutOfWaterOverPath:
                eventCR = "FishJumpingOutOfWaterOverPathCR";
                break;
            case EnviroEventType.KnightsComingAlive:
                eventCR = "KnightsComingAliveCR";
                break;
            case EnviroEventType.GlobeFallRollToPlayerTapToDestroy:
                eventCR = "GlobeFallRollToPlayerTapToDestroyCR";
                break;
            case EnviroEventType.MiniBossGargoyle:
                eventCR = "MiniBossGargoyleCR";
                break;
            default:
                Debug.LogError("Invalid event type: " + theEvent);
                break;
        }

        // Starting by string is what lets StopAllEventCoroutines stop the event by name. A
        // coroutine stopped that way does not return here, so the level state is not restored in
        // that case.
        yield return StartCoroutine(eventCR);
        LevelM.activeState = previousState;
    }

    IEnumerator SpawnItemCR()
    {
        // Freezes the player, waits 2 seconds, uses the StarChunk item, and waits 2 more seconds
        // before the event ends.
        PlayerM.Controller.IsFrozen = true;
        yield return new WaitForSeconds(2.0f);
        UseItemM.HandleUseItemExecution((int)E.UseItemTypes.StarChunk);
        yield return new WaitForSeconds(2.0f);
    }

    IEnumerator EnemySpawnCR()
    {
        PlayerM.Controller.IsFrozen = true;

        // The player's speed is zeroed while 30 enemies spawn one second apart, about 30 seconds
        // in all. Random.Range with ints excludes the top, so IDs run from 30 to 59. Throwing axes
        // fire afterwards and the old speed comes back.
        float previousSpeed = PlayerM.relativeSpeed;
        PlayerM.relativeSpeed = 0;
        for (int i = 0; i < 30; ++i)
        {
            LevelM.SpawnSpecific(Random.Range(30, 60), 1);
            yield return new WaitForSeconds(1f);
        }
        UseItemM.HandleUseItemExecution((int)E.UseItemTypes.ThrowingAxes);
        PlayerM.relativeSpeed = previousSpeed;
    }

    IEnumerator BirdsFlyingAboveCR()
    {
        // Ten birds each start 2 units beyond one screen edge and fly past the opposite edge.
        // randY decides whether a bird changes height or keeps its start height, and start delays
        // of up to 5 seconds spread them out.
        for (int i = 0; i < 10; ++i)
        {
            bool randY = TinyRand.Bool();

            Vector3 pos;
            Vector3 target;
            if (TinyRand.Bool())
            {
                pos = new Vector3(minX - 2, Random.Range(minY, maxY), 0);
                target = new Vector3(maxX + 2, randY ? Random.Range(minY, maxY) : pos.y, 0);
            }
            else
            {
                pos = new Vector3(maxX + 2, Random.Range(minY, maxY), 0);
                target = new Vector3(minX - 2, randY ? Random.Range(minY, maxY) : pos.y, 0);
            }

            SpriteAnimMoveTo bird = GetGeneric<SpriteAnimMoveTo>("FlyingBird", pos, Quaternion.identity);
            bird.GoToPos = target;
            bird.moveDelay = Random.Range(0, 5f);
        }
        yield return null;
    }

    /// <summary>
    /// Six bunnies enter from the sides, run to just below the player, and then join one of two
    /// follower lines by side. Each follows for 14 seconds before heading to an exit point on its
    /// own side.
    /// </summary>
    IEnumerator RabbitsFollowDashCR()
    {
        string line1 = "bunnyLine1";
        string line2 = "bunnyLine2";
        Gang.NewFollowersList(line1);
        Gang.NewFollowersList(line2);

        int BunnyCount = 6;
        SpriteAnimMoveTo[] bunnys = new SpriteAnimMoveTo[BunnyCount];

        float chaseTime = 14.0f;

        for (int i = 0; i < BunnyCount; ++i)
        {
            Vector3 target = PlayerM.goPlayer.transform.position;
            bool leftSide = TinyRand.Bool();
            Vector3 pos;
            if (leftSide)
            {
                pos = new Vector3(minX - 2, Random.Range(minY, maxY), 0);
                // A left-side bunny aims 1.2 below and 0.4 left of the player. A right-side bunny
                // aims 1.2 below and 0.4 right, so the two lines stay apart.
                target = target - ((Vector3.up * 1.2f) + (Vector3.right * 0.4f));
            }
            else
            {
                pos = new Vector3(maxX + 1, Random.Range(minY, maxY), 0);
                target = target - ((Vector3.up * 1.2f) + (Vector3.left * 0.4f));
            }
            bunnys[i] = GetGeneric<SpriteAnimMoveTo>("FollowingBunny", pos, Quaternion.identity);
            bunnys[i].GoToPos = target;
            bunnys[i].moveDelay = Random.Range(0, 2.0f);

            Vector3 finalPos = leftSide ? new Vector3(minX - 2, Random.Range(minY, maxY), 0) :
                                          new Vector3(maxX + 1, Random.Range(minY, maxY), 0);
            bunnys[i].SetAsAFollower(leftSide ? line1 : line2, chaseTime, Random.Range(0.3f, 0.6f), finalPos);
        }

        // The leaders are assigned only after every bunny has joined, so each line is complete.
        Gang.ApplyTheLeader(line1);
        Gang.ApplyTheLeader(line2);

        yield return null;
    }

    IEnumerator BabyBatSpawningCR()
    {
        PlayerM.Controller.IsStopped = true;
        // Registering the bat prefab is skipped if it is already registered, so repeat events
        // reuse the same pool.
        AddGenericPrefabToDic<SpriteAnimMoveTo>("Prefabs/Enviro/Event/", "BatFlying");
        float spawnAndTargetSize = 2.0f;
        int batCount = 15;
        int numTargets = 3;
        int framesPerRandDir = 3;

        SpriteAnimMoveTo[] bats = new SpriteAnimMoveTo[batCount];
        int[] batTargetsLeft = new int[batCount];
        bool[] batDone = new bool[batCount];
        int[] framesLeftRandDir = new int[batCount];
        Vector3[] randSpot = new Vector3[batCount];
        int completedBats = 0;

        Vector3[] targets = new Vector3[numTargets];

        Vector3 startPos = new Vector3(Random.Range(minX, maxX), maxY + 2, 0);
        targets[2] = new Vector3(maxX - 2, maxY / 1.5f, 0);
        targets[1] = new Vector3(minX + 2, maxY / 1.5f, 0);
        targets[0] = PlayerM.goPlayer.transform.position;
        Vector3 finalTarget = new Vector3(0, maxY / 1.5f, 0);

        for (int i = 0; i < batCount; ++i)
        {
            batTargetsLeft[i] = numTargets;
            framesLeftRandDir[i] = framesPerRandDir;

            Vector3 target = Vector3.zero;

            Vector3 pos = DQUtils.RandXY(startPos, spawnAndTargetSize);
            // Bats visit targets from the last index down. Each starts heading to targets[2] with
            // its count at 2. The arrival handler then sends it to targets[1], then to targets[0],
            // and then, as the count drops to -1 and -2, twice to points near finalTarget. The
            // next arrival marks it done.
            target = DQUtils.RandXY(targets[batTargetsLeft[i] - 1], spawnAndTargetSize);
            batTargetsLeft[i]--;

            SpriteAnimMoveTo bat = bats[i] = GetGeneric<SpriteAnimMoveTo>("BatFlying", pos, Quaternion.identity);
            bat.GoToPos = target;
            bat.id = i;
            bat.AtDestEvent += (int id) =>
            {
                if (batTargetsLeft[id] >= -1)
                {
                    --batTargetsLeft[id];
                    if (batTargetsLeft[id] >= 0)
                    {
                        bats[id].GoToPos = DQUtils.RandXY(targets[batTargetsLeft[id]], spawnAndTargetSize);
                    }
                    else
                    {
                        bats[id].GoToPos = DQUtils.RandX(finalTarget, 4f);
                    }
                }
                else
                {
                    batDone[id] = true;
                    ++completedBats;
                    // A finished bat spawns enemy 56 where it is and then goes back to the generic
                    // pool.
                    BattleObject spawnBaby = LevelM.SpawnSpecific(56, 1, bats[id].transform.position, 0f);
                    GenericDead(bats[id], bats[id].name);
                }
            };
        }

        // Every 3 frames each bat picks a new offset of up to 0.2 units and moves by it each
        // frame, so its path jitters. The loop ends when every bat is done, and then the player is
        // released.
        while (completedBats < batCount)
        {
            for (int i = 0; i < bats.Length; ++i)
            {
                if (!batDone[i])
                {
                    --framesLeftRandDir[i];
                    if (framesLeftRandDir[i] == 0)
                    {
                        randSpot[i] = Random.insideUnitCircle * 0.2f;
                        framesLeftRandDir[i] = framesPerRandDir;
                    }
                    bats[i].transform.position = bats[i].transform.position + new Vector3(randSpot[i].x, randSpot[i].y, bats[i].transform.position.z);
                }
            }
            yield return null;
        }
        PlayerM.Controller.IsStopped = false;
    }

    IEnumerator OozeSpawnEventCR()
    {
        PlayerM.Controller.IsStopped = true;
        // Fifteen oozes drop from one of two fixed points, 0.3 to 1 seconds apart. Each death
        // lowers NumAlive through the death event closure.
        Vector3 spawnPosLeft = new Vector3(-2, 7, 0);
        Vector3 spawnPosRight = new Vector3(2, 7, 0);
        int NumEnemies = 15;
        int NumAlive = NumEnemies;

        for (int i = 0; i < NumEnemies; ++i)
        {
            Vector3 pos;
            if (TinyRand.Bool())
            {
                pos = spawnPosLeft;
            }
            else
            {
                pos = spawnPosRight;
            }
            BattleObject newOoze = LevelM.SpawnSpecific((int)E.Enemies.Ooze, 1, DQUtils.RandX(pos, 1f), 0f);
            newOoze.OnDeathEvent += (int id) => { --NumAlive; };

            yield return new WaitForSeconds(Random.Range(0.3f, 1f));
        }

        // Waits until every ooze is dead, or the player dies, before letting the player move
        // again.
        while (NumAlive > 0 && PlayerM.isAlive)
        {
            yield return null;
        }
        PlayerM.Controller.IsStopped = false;
        yield return null;
    }

    IEnumerator BugsFlyingAroundCR()
    {
        // Runs the same target countdown as the bats: targets[2], targets[1], targets[0], then two
        // points near finalTarget, after which each bug is returned to the pool. The bugs spawn
        // nothing when they finish.
        AddGenericPrefabToDic<SpriteAnimMoveTo>("Prefabs/Enviro/Event/", "BugFlying");
        float spawnAndTargetSize = 2.0f;
        int numBugs = 10;
        int numTargets = 3;

        SpriteAnimMoveTo[] bugs = new SpriteAnimMoveTo[numBugs];
        int[] bugTargetsLeft = new int[numBugs];
        bool[] bugDone = new bool[numBugs];
        int completedBugs = 0;

        Vector3[] targets = new Vector3[numTargets];

        Vector3 startPos = new Vector3(minX - 2, Random.Range(maxY / 2, maxY), 0);
        targets[2] = new Vector3(maxX - 2, Random.Range(minY, maxY / 2), 0);
        targets[1] = new Vector3(minX + 2, Random.Range(minY, maxY / 2), 0);
        targets[0] = new Vector3(maxX - 2, Random.Range(maxY / 2, maxY), 0);
        Vector3 finalTarget = new Vector3(maxX + 2, maxY + 2, 0);

        for (int i = 0; i < numBugs; ++i)
        {
            bugTargetsLeft[i] = numTargets;
            Vector3 target = Vector3.zero;

            Vector3 pos = DQUtils.RandXY(startPos, spawnAndTargetSize);
            target = DQUtils.RandXY(targets[bugTargetsLeft[i] - 1], spawnAndTargetSize);
            bugTargetsLeft[i]--;

            SpriteAnimMoveTo bug = bugs[i] = GetGeneric<SpriteAnimMoveTo>("BugFlying", pos, Quaternion.identity);
            bug.GoToPos = target;
            bug.id = i;
            bug.AtDestEvent += (int id) =>
            {
                if (bugTargetsLeft[id] >= -1)
                {
                    --bugTargetsLeft[id];
                    if (bugTargetsLeft[id] >= 0)
                    {
                        bugs[id].GoToPos = DQUtils.RandXY(targets[bugTargetsLeft[id]], spawnAndTargetSize);
                    }
                    else
                    {
                        bugs[id].GoToPos = DQUtils.RandXY(finalTarget, spawnAndTargetSize);
                    }
                }
                else
                {
                    bugDone[id] = true;
                    ++completedBugs;
                    GenericDead(bugs[id], bugs[id].name);
                }
            };
        }

        while (completedBugs < numBugs)
        {
            for (int i = 0; i < bugs.Length; ++i)
            {
                if (!bugDone[i])
                {
                    // The bugs get a new random offset of up to 0.1 units every frame, unlike the
                    // bats, which keep an offset for 3 frames.
                    Vector2 RandomPoint = Random.insideUnitCircle * 0.1f;
                    bugs[i].transform.position = bugs[i].transform.position + new Vector3(RandomPoint.x, RandomPoint.y, bugs[i].transform.position.z);
                }
            }
            yield return null;
        }
    }

    IEnumerator HeadsPoppingOutOfPuddlesCR()
    {
        yield return null;
    }

    IEnumerator FishJumpingOutOfWaterOverPathCR()
    {
        // Fish paths come from the next section's start and end markers when both arrays have more
        // than one entry; otherwise fixed on-screen paths are used.
        EnviroSection currentSection = EnviroM.CurEnviro.nextSection;
        Transform[] startPositions = currentSection._StartPositions;
        Transform[] endPositions = currentSection._EndPositions;

        for (int i = 0; i < 4; ++i)
        {
            Vector3 target = Vector3.zero;
            Vector3 scale = Vector3.one * 4;
            bool leftSide = TinyRand.Bool();
            Vector3 pos;
            if (leftSide)
            {
                // Marker index 1 serves left-side fish and index 0 serves right-side fish.
                if (startPositions != null && startPositions.Length > 1 && endPositions.Length > 1)
                {
                    pos = startPositions[1].position;
                    target = endPositions[1].position;
                }
                else
                {
                    pos = new Vector3(minX + 2, Random.Range(maxY / 2, maxY), 0);
                    target = new Vector3(maxX - 2, pos.y, 0);
                }
            }
            else
            {
                if (startPositions != null && startPositions.Length > 1 && endPositions.Length > 1)
                {
                    pos = startPositions[0].position;
                    target = endPositions[0].position;
                }
                else
                {
                    pos = new Vector3(maxX - 2, Random.Range(maxY / 2, maxY), 0);
                    target = new Vector3(minX + 2, pos.y, 0);
                }
                // Right-side fish have their x scale negated (4 becomes -4), which mirrors the
                // sprite to face the other way.
                scale.x = -scale.x;
            }
            SpriteAnimMoveTo fish = GetGeneric<SpriteAnimMoveTo>("JumpingFish", pos, Quaternion.identity);
            fish.GoToPos = target;
            fish.moveDelay = Random.Range(0.0f, 0.2f);
            fish.transform.localScale = scale;

            yield return new WaitForSeconds(Random.Range(0.2f, 0.4f));
        }
    }

    IEnumerator KnightsComingAliveCR()
    {
        yield return null;
    }

    IEnumerator GlobeFallRollToPlayerTapToDestroyCR()
    {
        // Uses the next section's first breakable, or spawns a pooled globe. A spawned globe is
        // added to the generic cleanup list so CleanUp returns it.
        PlayerM.Controller.IsStopped = true;
        EnviroSection currentSection = EnviroM.CurEnviro.nextSection;
        ClickBreakable breakable = currentSection._Breakables != null ? currentSection._Breakables[0] : null;
        if (!breakable)
        {
            AddGenericPrefabToDic<ClickBreakable>("Prefabs/Enviro/Breakables/", "BreakableGlobe");
            breakable = GetGeneric<ClickBreakable>("BreakableGlobe", new Vector3(minX + 2, maxY / 2 + 2, 0), Quaternion.identity);
            AddGenericCleanup(breakable, "BreakableGlobe");
        }
        Vector3 pos1 = breakable.transform.position + (Vector3.right * 2.3f) + (Vector3.down * 1f);
        Vector3 pos2 = pos1 + Vector3.down * 3f;
        float spinSpeed = 300;
        float moveSpeed = 4f;
        cameraFollow.CameraShake(6f, 4f);
        GetEffect("fxDustCircle", breakable.transform.position, Quaternion.identity);
        Vector3 velocity = new Vector3(2.2f, 2.0f, 0);
        Vector3 gravity = Vector3.down * 5.0f;
        float deccel = 1.0f;
        // Rolls the globe until y falls to 3.5. Horizontal speed drops by 1 per second, so 2.2
        // reaches 0 after about 2.2 seconds. Vertical speed starts at 2.0 and falls under gravity
        // until it reaches -5. The globe spins 300 degrees per second.
        while (breakable.transform.position.y > 3.5f)
        {
            if (velocity.x > 0)
            {
                velocity.x -= Clock.deltaTime * deccel;
            }
            else
            {
                velocity.x = 0.0f;
            }
            if (velocity.y > gravity.y)
            {
                velocity.y += (gravity.y * Clock.deltaTime);
            }
            Vector3 step = velocity * Clock.deltaTime;
            breakable.transform.position = breakable.transform.position + step;
            Vector3 angle = breakable.transform.localEulerAngles;
            angle -= Vector3.forward * spinSpeed * Clock.deltaTime;
            breakable.transform.localEulerAngles = angle;
            yield return null;
        }
        GetEffect("fxDustCircle", new Vector3(breakable.transform.position.x, breakable.transform.position.y - 0.5f, 0), Quaternion.identity);
        PlayerM.Controller.IsStopped = false;

        // The player moves again while the globe scrolls down at the player's relative speed,
        // until the player is no more than 0.8 below the globe.
        while (PlayerPos.y < breakable.transform.position.y - 0.8f)
        {
            breakable.transform.position = breakable.transform.position + Vector3.down * PlayerM.RelativeSpeed * Clock.deltaTime;
            yield return null;
        }
        PlayerM.Controller.IsStopped = true;
        PlayerM.StunPlayer(0.2f);
        // The player is stopped and briefly stunned, and clicks are handled until the globe's
        // health reaches 0.
        while (breakable.CurHealth > 0)
        {
            breakable.UpdateClickBreakable();
            yield return null;
        }
        PlayerM.Controller.IsStopped = false;
        yield return null;
    }

    IEnumerator MiniBossGargoyleCR()
    {
        yield return null;
    }

    /// <summary>
    /// Enemy pooling keyed by definition ID. InactiveEnemies holds reusable ones, ActiveEnemies
    /// holds live ones per ID, and ActiveEnemyMap finds a live enemy from its GameObject.
    /// GetOrInstantiateEnemy and PoolEnemy move enemies between them, and CleanUp clears all three.
    /// </summary>
    static Dictionary<int, Queue<BattleObject>> InactiveEnemies = new Dictionary<int, Queue<BattleObject>>();
    static Dictionary<int, List<BattleObject>> ActiveEnemies = new Dictionary<int, List<BattleObject>>();
    static Dictionary<GameObject, BattleObject> ActiveEnemyMap = new Dictionary<GameObject, BattleObject>();

    /// <summary>
    /// Parent of every instantiated enemy. NewEnemyParent replaces it, which destroys the enemies
    /// under it.
    /// </summary>
    static Transform EnemiesParent;

    static BattleObject InstantiateEnemy(BattleObjectDef Def)
    {
        BattleObject enemy = GameResources.InstantiateRaw(Def.GetPrefab()) as BattleObject;

        enemy.transform.SetParent(EnemiesParent);

        return enemy;
    }

    static void NewEnemyParent()
    {
        if (EnemiesParent)
        {
            GameResources.Destroy(EnemiesParent.gameObject);
        }
        EnemiesParent = new GameObject("Enemies").transform;
    }

    /// <summary>
    /// Removes only the first matching entry and then drops the GameObject from the lookup map.
    /// </summary>
    static void RemoveFromActiveList(List<BattleObject> ActiveList, BattleObject Enemy, BattleObjectDef Def)
    {
        for (int i = 0; i < ActiveList.Count; ++i)
        {
            BattleObject Obj = ActiveList[i];
            if (Obj == Enemy)
            {
                ActiveList.RemoveAt(i);
                break;
            }
        }

        ActiveEnemyMap.Remove(Enemy.gameObject);
    }

    /// <summary>
    /// Deactivates the enemy and moves it from its active list to its ID's inactive queue. A
    /// missing list or queue is logged, and the enemy is left inactive but not queued.
    /// </summary>
    public static void PoolEnemy(BattleObject Enemy)
    {
        Enemy.gameObject.SetActive(false);
        int ID = Enemy.definition.GetID();

        List<BattleObject> ActiveList;
        if (!ActiveEnemies.TryGetValue(ID, out ActiveList))
        {
            LogError("Couldn't get an active list for enemy id: " + ID);
            Enemy.gameObject.SetActive(false);
        }
        else
        {
            if (ActiveList.Count <= 0)
            {
                LogError("Active list should have had at least one enemy in it. Id: " + ID);
            }
            else
            {
                RemoveFromActiveList(ActiveList, Enemy, Enemy.definition);
            }

            Queue<BattleObject> InactiveEnemyList;
            if (!InactiveEnemies.TryGetValue(ID, out InactiveEnemyList))
            {
                LogError("We should have had an inactive list for enemy id: " + ID);
                Enemy.gameObject.SetActive(false);
            }
            else
            {
                InactiveEnemyList.Enqueue(Enemy);
            }
        }
    }

    /// <summary>
    /// Reuses a queued enemy for this definition ID when one is available, and instantiates
    /// otherwise. The first request for an ID creates its queue. A queued entry that has been
    /// destroyed is replaced with a new instance.
    /// </summary>
    public static BattleObject GetOrInstantiateEnemy(BattleObjectDef Def, Vector3 Position, int Level = 1)
    {
        BattleObject enemy;
        int ID = Def.GetID();
        Queue<BattleObject> InactiveEnemyList;
        if (!InactiveEnemies.TryGetValue(ID, out InactiveEnemyList))
        {
            InactiveEnemyList = new Queue<BattleObject>();
            InactiveEnemies[ID] = InactiveEnemyList;
            enemy = InstantiateEnemy(Def);
        }
        else if (InactiveEnemyList.Count > 0)
        {
            enemy = InactiveEnemyList.Dequeue();
            if (enemy)
            {
                enemy.gameObject.SetActive(true);
            }
            else
            {
                enemy = InstantiateEnemy(Def);
                LogError("Pooled enemy has been destroyed somehow. This should not have happened. Name: " + Def.GetName());
            }
        }
        else
        {
            enemy = InstantiateEnemy(Def);
        }

        List<BattleObject> ActiveList;
        if (!ActiveEnemies.TryGetValue(ID, out ActiveList))
        {
            ActiveList = new List<BattleObject>();
            ActiveEnemies[ID] = ActiveList;
        }

        ActiveList.Add(enemy);

        ActiveEnemyMap[enemy.gameObject] = enemy;

        // Init runs before the position is set, so the enemy is initialized first and then placed
        // at Position.
        enemy.Init(Def, Level);
        enemy.transform.position = Position;
        return enemy;
    }

    /// <summary>
    /// Reused between calls so that picking a random enemy does not create a new list each time; it
    /// is cleared at the start of every pick.
    /// </summary>
    static List<BattleObject> RandomEnemyFilter = new List<BattleObject>();

    public static GameObject GetRandomEnemyGO(bool excludeStatic = false, GameObject excludeGO = null, bool excludeBosses = false)
    {
        GameObject ret;

        BattleObject enemy = GetRandomBattleObject(excludeStatic, excludeGO, excludeBosses);
        if (enemy)
        {
            ret = enemy.gameObject;
        }
        else
        {
            ret = null;
        }

        return ret;
    }

    public static Enemy GetRandomEnemy(bool excludeStatic = false, GameObject excludeGO = null, bool excludeBosses = false)
    {
        Enemy ret;

        BattleObject enemy = GetRandomBattleObject(excludeStatic, excludeGO, excludeBosses);
        if (enemy)
        {
            ret = enemy.enemy;
        }
        else
        {
            ret = null;
        }

        return ret;
    }

    /// <summary>
    /// Collects live enemies that pass the exclusion filters and picks one at random, or returns
    /// null when none remain.
    /// </summary>
    public static BattleObject GetRandomBattleObject(bool excludeStatic = false, GameObject excludeGO = null, bool excludeBosses = false)
    {
        RandomEnemyFilter.Clear();

        foreach (KeyValuePair<int, List<BattleObject>> X in ActiveEnemies)
        {
            List<BattleObject> ActiveList = X.Value;
            for (int i = 0; i < ActiveList.Count; ++i)
            {
                BattleObject ActiveObject = ActiveList[i];

                if (ActiveObject == null)
                {
                    continue;
                }

                if (excludeStatic && ActiveObject.definition.IsStationary())
                {
                    continue;
                }

                if (excludeGO == ActiveObject.gameObject)
                {
                    continue;
                }

                if (excludeBosses && ActiveObject.definition.IsBoss())
                {
                    continue;
                }

                RandomEnemyFilter.Add(ActiveObject);
            }
        }
        BattleObject ret;
        if (RandomEnemyFilter.Count == 0)
        {
            ret = null;
        }
        else
        {
            ret = RandomEnemyFilter[Random.Range(0, RandomEnemyFilter.Count)];
            // An inactive pick is logged and turned back on before it is returned.
            if (!ret.gameObject.activeSelf)
            {
                LogError("Shouldn't get an inactive enemy from the active list");
                ret.gameObject.SetActive(true);
            }
        }

        return ret;
    }

    /// <summary>
    /// Finds a live enemy from its GameObject; objects that are not in the active map give null.
    /// </summary>
    public static Enemy GetMappedEnemy(GameObject EnemyObject)
    {
        Enemy ret;
        BattleObject B;
        if (ActiveEnemyMap.TryGetValue(EnemyObject, out B))
        {
            ret = B.enemy;
        }
        else
        {
            ret = null;
        }

        return ret;
    }

    /// <summary>
    /// Yields the enemy component of each active entry. This can be null for entries with no enemy
    /// component, which is why CleanUp checks for null.
    /// </summary>
    public static IEnumerable<Enemy> IterateEnemies()
    {
        foreach (KeyValuePair<int, List<BattleObject>> X in ActiveEnemies)
        {
            List<BattleObject> ActiveList = X.Value;
            for (int i = 0; i < ActiveList.Count; ++i)
            {
                BattleObject ActiveObject = ActiveList[i];
                yield return ActiveObject.enemy;
            }
        }
    }

    /// <summary>
    /// Enemies are gathered into this list first and killed afterwards, so the active lists are not
    /// changed while they are being looped over if DeathEffect takes enemies out of them.
    /// </summary>
    static List<BattleObject> TempEnemyList = new List<BattleObject>();
    public static void KillAllEnemies(bool reward = true, bool includeStatic = false, bool includeBosses = false)
    {
        TempEnemyList.Clear();
        foreach (KeyValuePair<int, List<BattleObject>> X in ActiveEnemies)
        {
            List<BattleObject> ActiveList = X.Value;
            for (int i = 0; i < ActiveList.Count; ++i)
            {
                BattleObject Enemy = ActiveList[i];
                if (!includeBosses && Enemy.definition.IsBoss())
                {
                    continue;
                }
                if (!includeStatic && Enemy.definition.IsStationary())
                {
                    continue;
                }

                TempEnemyList.Add(Enemy);
            }
        }

        BattleObject enemy;
        for (int i = 0; i < TempEnemyList.Count; ++i)
        {
            enemy = TempEnemyList[i];
            // Passing !reward tells DeathEffect whether to withhold the kill reward.
            enemy.DeathEffect(-1, !reward);
        }
        TempEnemyList.Clear();
    }

    public static void AddProjPrefabToDic(string path, string name)
    {
        path += name;
        Projectile projPrefab = GameResources.GetComponent<Projectile>(path);
        AddProjPrefabToDic(projPrefab, name);
    }

    public static void AddProjPrefabToDic(Projectile projPrefab, string name)
    {
        // The first prefab registered under a name is kept; later calls with the same name are
        // ignored.
        if (!projectilePrefabs.ContainsKey(name))
        {
            projectilePrefabs[name] = projPrefab;
        }
    }

    /// <summary>
    /// Reuses a pooled projectile when its queue has one, and otherwise instantiates from the
    /// registered prefab. The first request for a name creates its queue, so ProjectileDead will
    /// pool that name from then on. An unregistered name gives null.
    /// </summary>
    public static Projectile GetProjectile(string projName, Vector3 pos, Quaternion rot)
    {
        Projectile Instance = null;
        Queue<Projectile> PoolList;
        if (!projectilePoolNotActive.TryGetValue(projName, out PoolList))
        {
            projectilePoolNotActive[projName] = PoolList = new Queue<Projectile>();
            Projectile pref;
            if (projectilePrefabs.TryGetValue(projName, out pref))
            {
                Instance = MakeProj(pref, pos, rot, projName);
            }
        }
        else if (PoolList.Count > 0)
        {
            Instance = PoolList.Dequeue();
            Instance.transform.position = pos;
            Instance.transform.rotation = rot;
            Instance.gameObject.SetActive(true);
        }
        else
        {
            Projectile pref;
            if (projectilePrefabs.TryGetValue(projName, out pref))
            {
                Instance = MakeProj(pref, pos, rot, projName);
            }
        }
        return Instance;
    }

    /// <summary>
    /// Pools the projectile under its name if that name has a queue; otherwise the object is
    /// destroyed.
    /// </summary>
    public static void ProjectileDead(Projectile proj, string name)
    {
        proj.gameObject.SetActive(false);
        if (!string.IsNullOrEmpty(name) && projectilePoolNotActive.ContainsKey(name))
        {
            projectilePoolNotActive[name].Enqueue(proj);
        }
        else
        {
            Object.Destroy(proj.gameObject);
        }
    }

    public static Projectile MakeProj(Projectile prefab, Vector3 _pos, Quaternion rot, string prefabName)
    {
        Projectile newProj;
        newProj = Object.Instantiate(prefab, _pos, rot);
        // Names the instance after its prefab key, so callers can hand that name back to
        // ProjectileDead.
        newProj.projName = prefabName;
        newProj.transform.name = prefabName;
        newProj.transform.SetParent(projectilePoolT, false);
        return newProj;
    }

    public static void AddEffectPrefabToDic(string effName)
    {
        if (!effectPrefabs.ContainsKey(effName))
        {
            // Effects load from "Prefabs/FX/" plus the name. A missing prefab is still stored as
            // null, so later calls do not try to load it again.
            GameObject effPrefab = Resources.Load<GameObject>("Prefabs/FX/" + effName);
            effectPrefabs[effName] = effPrefab;
            if (effPrefab == null)
            {
                LogError("[Avery AddEffectPrefabToDic] prefab is null: " + effName);
            }
        }
    }

    /// <summary>
    /// Same pattern as GetProjectile, and it also handles a queued effect that has been destroyed
    /// by creating a new one. A null result is logged.
    /// </summary>
    public static GameObject GetEffect(string effName, Vector3 pos, Quaternion rot)
    {
        GameObject Effect = null;
        Queue<GameObject> PoolList;
        if (!effectPoolNotActive.TryGetValue(effName, out PoolList))
        {
            effectPoolNotActive[effName] = PoolList = new Queue<GameObject>();

            GameObject pref;
            if (effectPrefabs.TryGetValue(effName, out pref))
            {
                Effect = MakeEffect(pref, pos, rot, effName);
            }
        }
        else if (PoolList.Count > 0)
        {
            Effect = PoolList.Dequeue();
            if (Effect != null)
            {
                Effect.transform.position = pos;
                Effect.transform.rotation = rot;
                Effect.gameObject.SetActive(true);
            }
            else
            {
                LogError("[GetEffect] A pooled object came back null from the inactive queue! This should not happen. Something's destroying the effect when it's not supposed to. Effect Name: " + effName);
                GameObject pref;
                if (effectPrefabs.TryGetValue(effName, out pref))
                {
                    Effect = MakeEffect(pref, pos, rot, effName);
                }
            }
        }
        else
        {
            GameObject pref;
            if (effectPrefabs.TryGetValue(effName, out pref))
            {
                Effect = MakeEffect(pref, pos, rot, effName);
            }
        }

        if (Effect == null)
        {
            LogError("[Avery Pool] Couldn't find pool object: " + effName);
        }
        return Effect;
    }

    /// <summary>
    /// Pooling needs a queue for the name, which GetEffect creates; otherwise the effect is
    /// destroyed. The Assert only logs, because exceptions from Assert are turned off.
    /// </summary>
    public static void EffectDead(GameObject effect, string effectName)
    {
        Assert.IsFalse(Utils.IsNullOrEmpty(effectName), "Effect should have a valid name");
        effect.gameObject.SetActive(false);
        Queue<GameObject> EffectList;
        if (!string.IsNullOrEmpty(effectName) && effectPoolNotActive.TryGetValue(effectName, out EffectList))
        {
            EffectList.Enqueue(effect);
        }
        else
        {
            LogError("[Avery] Couldn't find effect in pool. Name: " + effectName + " Destroying instead. This could lead to problems");
            Object.Destroy(effect.gameObject);
        }
    }

    public static GameObject MakeEffect(GameObject prefab, Vector3 pos, Quaternion rot, string prefabName)
    {
        if (prefab == null)
        {
            LogError("[Avery MakeEffect] prefab is null: " + prefabName);
        }
        GameObject newEffect;
        newEffect = Object.Instantiate(prefab, pos, rot);
        // The instance name matches the pool key, which lets TimedPoolDestroyCR return it by
        // obj.name.
        newEffect.transform.name = prefabName;
        newEffect.transform.SetParent(EffectsParent.transform, false);
        return newEffect;
    }

    /// <summary>
    /// Returns an effect to its pool after the given time, using a wait that checks Clock.isPaused.
    /// </summary>
    public static void TimedEffectPoolDestroy(GameObject obj, float time)
    {
        StartCR(TimedPoolDestroyCR(obj, time));
    }

    static IEnumerator TimedPoolDestroyCR(GameObject obj, float time)
    {
        yield return new CustomWait(time, () => { return !Clock.isPaused; });
        if (obj != null)
        {
            EffectDead(obj, obj.name);
        }
    }

    public static void AddGenericCleanup(Component Value, string Name)
    {
        GenericCleanupEntry Entry = new GenericCleanupEntry();
        Entry.Value = Value;
        Entry.Name = Name;
        genericCleanupList.Add(Entry);
    }

    /// <summary>
    /// Creates all count instances before returning any. Returning each one right away would make
    /// the next GetGeneric reuse it, leaving just one object in the pool.
    /// </summary>
    public static void GenericFill<T>(string name, int count) where T : Component
    {
        Component[] comps = new Component[count];
        for (int i = 0; i < count; ++i)
        {
            comps[i] = GetGeneric<T>(name, Vector3.zero, Quaternion.identity);
        }
        for (int i = 0; i < count; ++i)
        {
            Component comp = comps[i];
            GenericDead(comp, name);
        }
    }

    /// <summary>
    /// Loads the prefab as component T from path plus name. The first registration under a name is
    /// kept.
    /// </summary>
    public static void AddGenericPrefabToDic<T>(string path, string name) where T : Component
    {
        if (!genericPoolPrefabs.ContainsKey(name))
        {
            path += name;
            T compPrefab = Resources.Load<T>(path);
            genericPoolPrefabs[name] = compPrefab;
        }
    }

    /// <summary>
    /// Follows the same reuse, create or null rules as GetProjectile. The result is cast with as T,
    /// so asking for the wrong type gives null.
    /// </summary>
    public static T GetGeneric<T>(string name, Vector3 pos, Quaternion rot) where T : Component
    {
        Component Instance = null;
        Queue<Component> PoolList;
        if (!genericPoolNotActive.TryGetValue(name, out PoolList))
        {
            genericPoolNotActive[name] = PoolList = new Queue<Component>();
            Component pref;
            if (genericPoolPrefabs.TryGetValue(name, out pref))
            {
                Instance = MakeGeneric<T>(pref, pos, rot, name);
            }
        }
        else if (PoolList.Count > 0)
        {
            Instance = PoolList.Dequeue();
            Instance.transform.position = pos;
            Instance.transform.rotation = rot;
            Instance.gameObject.SetActive(true);
        }
        else
        {
            Component pref;
            if (genericPoolPrefabs.TryGetValue(name, out pref))
            {
                Instance = MakeGeneric<T>(pref, pos, rot, name);
            }
        }
        return Instance as T;
    }

    /// <summary>
    /// Deactivates the component and queues it if its name has a pool queue. Without a queue it is
    /// only deactivated, not destroyed.
    /// </summary>
    public static void GenericDead(Component component, string name)
    {
        Assert.IsTrue(!string.IsNullOrEmpty(name) && component != null && component.gameObject != null, "GENERIC DEAD ERROR on: " + name);
        component.gameObject.SetActive(false);
        Queue<Component> PoolList;
        if (genericPoolNotActive.TryGetValue(name, out PoolList))
        {
            PoolList.Enqueue(component);
        }
    }

    public static T MakeGeneric<T>(Component prefab, Vector3 _pos, Quaternion rot, string prefabName) where T : Component
    {
        T newGen;
        newGen = Object.Instantiate(prefab, _pos, rot) as T;
        newGen.transform.name = prefabName;
        // Pooled generics go under GenericsParent, so CleanUpPools removes them along with it.
        newGen.transform.SetParent(GenericsParent.transform, false);
        return newGen;
    }

    public static void TimedGenericPoolDestroy(Component component, float time)
    {
        StartCR(TimedGenericPoolDestroyCR(component, time));
    }

    /// <summary>
    /// Uses component.name, which MakeGeneric set to the pool key. Components that are already
    /// inactive are skipped, so none is queued twice.
    /// </summary>
    static IEnumerator TimedGenericPoolDestroyCR(Component component, float time)
    {
        yield return new CustomWait(time, () => { return !Clock.isPaused; });
        if (component != null && component.gameObject.activeSelf)
        {
            GenericDead(component, component.name);
        }
    }

    /// <summary>
    /// Editor builds log these as errors; player builds log them as plain messages.
    /// </summary>
    public static void LogError(object Message)
    {
        if (Application.isEditor)
        {
            Debug.LogError("[Error]: " + Message);
        }
        else
        {
            Debug.Log("[Error]: " + Message);
        }
    }

    /// <summary>
    /// Resets every player's dungeon progress, saves, and builds a dungeon from fixed arguments
    /// instead of the server settings.
    /// </summary>
    public static void DungeonReset()
    {
        foreach (var player in SaveDataManager.SaveData.Players)
        {
            player.DungeonInfo.Reset();
        }
        SaveDataManager.SavePlayerData(false);
        AllocateDungeonDirect(GameDetails.DailyDungeonTestNum, 122, 50f);
    }
}
