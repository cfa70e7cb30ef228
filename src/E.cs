/*
 * Declares the game's shared enumerations: AdType, DungeonPopupType and DungeonRewardState at top
 * level, and all the others nested in the static class E. Many members carry explicit numbers that
 * serve as ids, and the Boss, Enemies, RareEnemies, StaticEnemies and Misc sets share one numeric
 * range in which no number repeats across them. Enums without written numbers follow declaration
 * order, so inserting or reordering a member shifts every later value. Several enums end in a
 * COUNT, Count or None member whose value equals the number of members before it.
 */
using System;
using System.Xml.Serialization;

#region Ads

public enum AdType
{
    Interstitial, Video
}

#endregion

/// <summary>
/// Main is 0 through Fountain at 5, while PopupList numbers its dungeon entries 43 to 48 in another
/// order, so a cast between the two enums does not keep the name.
/// </summary>
public enum DungeonPopupType
{
    Main,
    Teaser,
    Mod,
    Final,
    LevelSetDesc,
    Fountain
}

public enum DungeonRewardState
{
    PrizeReward,
    FinalReward,
    RewardTeaser
}

/// <summary>
/// The class only holds types, and every enum from here to its closing brace is nested, including
/// SoundList despite its indentation, so code names them as E.Attribs, E.SoundList and so on.
/// </summary>
public static class E
{
    /// <summary>
    /// Goal types matched against AchievementDef goal[0]; they follow the raw ids 0 to 19 that the
    /// code already passes.
    /// </summary>
    public enum AchievementType
    {
        /// <summary>
        /// BlockCount is 22, so another goal type would take 23 to stay above the raw ids.
        /// </summary>
        GetEquipmentEpic = 20,
        EquipmentSets = 21,
        BlockCount = 22
    }

    public enum AdNetworks
    {
        Unity,
        Chartboost,
        Admob
    }

    public enum AnimatedSpriteType
    {
        Burst,
        /// <summary>
        /// Count is 1, following the only real type.
        /// </summary>
        Count
    }

    public enum Areas
    {
        Hills,
        Forest,
        Cavern,
        Marsh,
        Castle,
        Castle2
    }

    /// <summary>
    /// No values are written, so each attribute's number is its position: MaxHP is 0, AtkSpeed 1
    /// and AtkRate 2, and None, the last member, is 136.
    /// </summary>
    public enum Attribs
    {
        MaxHP,
		AtkSpeed,
        AtkRate,
        Damage,
        Range,
        MoveSpeedMax,
        MoveSpeedAccel,
        HPRegen,
        Defense,
        Dodge,
        CritChance,
        CritDamage,
        Luck,
        ReturnDamage,
        InstantKillChance,
        ReviveChance,
        ReviveStamina,
        MaxUseItems,
        MaxMana,
        ManaCost,
        ItemCooldown,
        ManaRegen,
        Invincibility,
        PlayerScale,
        VsWeakness,
        BossBonusLoot,
        ItemSlots,
        SpellSlots,
        ItemDupeChance,
        SpellCooldown,
        CritManaBonus,
        CopySpellChance,
        BlockCriticalBonus,
        AirStreamDamage,
        KnockbackForceHack,
        ChargeDamage,
        ChargeSize,
        ChargeTime,
        VsStationary,
        /// <summary>
        /// VsBoss is 39, and the later VsBosses is 65; they are separate members with separate
        /// values.
        /// </summary>
        VsBoss,
        Visibility,
        Poison,
        BlockRate,
        BlockDamage,
        ResistAilment,
        Int,
        Slow,
        Gooed,
        BombDamage,
        Frost,
        Mystery,
        NinjaStar,
        WeaponDamageMagic,
        TreasureHunt,
        PetXP,
        AutoAttackMeteor,
        AutoAttackLightning,
        AutoHitMagicMissile,
        AutoHitFireball,
        ReviveLimit,
        ReviveMana,
        MegaBombChance,
        RareMonsterCollectTimes,
        ChargeCritical,
        FreeCast,
        VsBosses,
        AutoHitSpell,
        DoublePetAction,
        MissileCount,
        ZeroDamage,
        AutoHitBarrier,
        AutoAttackDeath,
        AutoHitBurn,
        FireDamage,
        BlockProjectile,
        MeteorCount,
        MeteorDamage,
        PetActionRate,
        SuperRangeChance,
        AutoSmashChance,
        IceDamage,
        AutoSmokeBomb,
        SneakAttack,
        AutoSnowball,
        LightningDamage,
        AutoHaste,
        ThrowingDamage,
        HolyDamage,
        AutoHitLightning,
        AutoAttackHoly,
        AutoHitHoly,
        PoisonDamage,
        AttackEffectIce,
        AttackEffectFire,
        AutoHitBerserk,
        AutoAttackBerserk,
        AutoHitFrost,
        AutoAttackFrost,
        AutoHitNinjitsu,
        AutoAttackNinjitsu,
        AutoHitBomb,
        AutoAttackBomb,
        CritMegaBomb,
        AutoAttackSpell,
        AutoThrowingAxe,
        AutoHitTornado,
        AutoAttackTornado,
        LowHPBerserk,
        BonusDamageFullHealth,
        HPPotionBonus,
        ManaPotionBonus,
        SummonDamageBonus,
        SummonDuration,
        AreaBonus0,
        AreaBonus1,
        ResistPoison,
        AutoAttackPoison,
        SwordBonusDamage,
        CritChanceDagger,
        CritBonusAxe,
        RegenStageComplete,
        LowHPBonusDmg,
        ReviveMeteor,
        PlayerXPRate,
        SpellBonusHP,
        UseItemMana,
        BlockBombChance,
        StaffBonusDamage,
        HydraFireSummon,
        ChargeAOE,
        LowHPGhostKnight,
        EnvironmentDamage,
        AutoBladeRing,
        AutoAcidRain,
        SandGoggle,
        WaterBottle,
		None
    }

	public enum BattleEffectValues
	{
		Item,
		Spell,
		Custom
	}

    /// <summary>
    /// Boss ids take 20 to 25, between Enemies' 2 to 19 and RareEnemies' 26 upward. GoblinKing here
    /// is 20, which is not Enemies.GoblinKing at 54.
    /// </summary>
    public enum Boss
    {
        None = -1,
        GoblinKing = 20,
        MoBat = 21,
        OozeQueen = 22,
        SwampMonster = 23,
        DemonKnight = 24,
        Lich = 25,
    }

    public enum CollectItemTypes
    {
        Gold,
        XP,
        Item,
        HP,
        MP,
        EpicCoins,
        PetOrb
    }

    public enum Colors
    {
        DamageRed,
        HealGreen,
        ManaBlue,
        CautionYellow,
        Pink,
        Green,
        Red,
        DarkPurple,
        Brown,
        Grey
    }

    /// <summary>
    /// Gold (0) and Epic (1) line up with CurrencyTypes.Gold and EpicCoins, while Tickets 2, Orbs 3
    /// and Perks 4 do not line up.
    /// </summary>
    public enum Currency
    {
        Gold,
        Epic,
        Tickets,
        Orbs,
		Perks
    }

    /// <summary>
    /// An item's costType. Differs from Currency from 2 upward.
    /// </summary>
    public enum CurrencyTypes
    {
        Gold = 0,
        EpicCoins = 1,
        LikeUs = 2,
        Free = 3,
        Twitter = 4,
        Unobtainable = 5
    }

    public enum DamageAbilities
    {
        MBurn,
        Poison,
        Stun,
        Blind,
        Steal,
        Slow,
        Gooed,
		/// <summary>
		/// NONE is 7 and sits last, so adding an ability before it raises NONE.
		/// </summary>
		NONE
    }

    /// <summary>
    /// DamageDef.damType. Shares its numbers with the attack types that Enemy.TakeDamage reads: -1
    /// untyped, 0 and 1 physical, 2 magic, 3 environmental.
    /// </summary>
    public enum DamageType
    {
        None = -1,
        Magic = 2,
        Field = 3,
        /// <summary>
        /// Poison takes 4 by following Field (3), and Special takes 5. No member has 0 or 1, so
        /// those physical attack types stay unnamed.
        /// </summary>
        Poison,
        Special
    }

    public enum DeathColors
    {
        Green,
        Red
    }

    /// <summary>
    /// None is -1. As an example of the shared range, 43 to 52 belong to StaticEnemies and 53 to
    /// Misc.ItemPouch, so Enemies resumes at 54 with GoblinKing. The number 83, and 91 to 9998, are
    /// unused by all five id enums.
    /// </summary>
    public enum Enemies
    {
        None = -1,
        Shroom = 2,
        GoblinKnight = 3,
        Snake = 4,
        Goblin = 5,
        Ghost = 6,
        Spider = 7,
        Thief = 8,
        DarkElves = 9,
        Bat = 10,
        /// <summary>
        /// BabyBat is declared after Bat but is valued 40, and RedOoze (41) and GoldOoze (42)
        /// follow Ooze the same way. Value order here is not declaration order.
        /// </summary>
        BabyBat = 40,
        MudGolem = 11,
        Ooze = 12,
        RedOoze = 41,
        GoldOoze = 42,
        Scorpion = 13,
        Skeleton = 14,
        Skulls = 15,
        Wizards = 16,
        Ogre = 17,
        DarkKnight = 18,
        Dragon = 19,
        GoblinKing = 54,
        RedGoblin = 55,
        AcidBat = 56,
        BabyBat2 = 57,
        BlackWidow = 58,
        MagmaGolem = 59,
        SkeletonKnight = 60,
        IceSkulls = 61,
        Rat = 62,
        FlyingEye = 63,
        Mummy = 64,
        Werewolf = 65,
        Cyclops = 66,
        MermanWarrior = 67,
        MermanKnight = 68,
        Anubis = 75,
        JackalWarrior = 76,
        ScarabBeetle = 77,
        PharaohsGhost = 78,
        DesertScorpion = 79,
        IceChunk = 84,
        AbominableSnowman = 85,
        IceOgre = 86,
        EskimoThief = 87
    }

    public enum EnemyRarity
    {
        Normal,
        Elite,
        Rare
    }

    public enum EventContents
    {
        Gold,
        XP,
        Gear,
        Spell,
        Item,
        KeyItem
    }

    public enum GameModes
    {
        Endless,
        Hero,
        Challenge,
        WorldMapBattle,
        /// <summary>
        /// Any takes 4 between the real modes, so Minigame is 5, DailyDungeon 6 and Arena 7.
        /// </summary>
        Any,
        Minigame,
        DailyDungeon,
        Arena
    }

	public enum GearSubType
    {
        None,
        Sword,
        Dagger,
        Knife,
        Axe,
        Staff,
        Wand,
        Hammer
    }

    public enum GearTypes
    {
        Weapon,
		/// <summary>
		/// NOTUSED keeps 1 taken, so Armor stays 2, Accessory 3 and None 4; removing it would shift
		/// all three down.
		/// </summary>
		NOTUSED,
        Armor,
        Accessory,
        None
    }

    public enum ItemProps
    {
        lootLevel,
        cost,
        cooldown,
        value,
		duration
    }

    /// <summary>
    /// Status of a charm or key item: 1 is on and 2 is off.
    /// </summary>
    public enum ItemStatus
    {
        /// <summary>
        /// Locked is 0, so by the summary above Bought (1) is the on state and Complete (2) the off
        /// state.
        /// </summary>
        Locked,
        Bought,
        Complete
    }

    /// <summary>
    /// Key item ids, the index into keyItemData.
    /// </summary>
    public enum KeyItems
    {
        /// <summary>
        /// Only ids 0, 2, 3 and 12 are named; 1 and 4 to 11 have no member.
        /// </summary>
        WalletCapacity = 0,
        EpicShop = 2,
        CaveOfTrial_Pet = 3,
        Tickets = 12
    }

    public enum LevelEnviro
    {
        GoblinHills,
        DarkForest,
        GloomCaverns,
        DeadlyMarsh,
        Castle,
        DarkCastle,
        /// <summary>
        /// The first six environments take 0 to 5 by order, and Catacombs jumps to 8, so 6 and 7
        /// have no member.
        /// </summary>
        Catacombs = 8,
        SunkenRuins = 9,
        LavaTemple = 10,
        DesertRuins = 11,
        IceCavern = 12
    }

    public enum LevelState
    {
        Inactive,
        Dash,
        Boss,
        ModeEnding,
        DailyDHub,
        Event
    }

    /// <summary>
    /// Map node ids.
    /// </summary>
    public enum Maps
    {
        WorldMap = 0
    }

    public enum MetricType
    {
        /// <summary>
        /// Unnumbered, so GameStartClassic is 0 and DistanceTraveledAdventure, the last member, is
        /// 38.
        /// </summary>
        GameStartClassic,
        GameStartHero,
        GameStartStory,
        GameStartDailyDungeon,
        GameStartNew,
        DailyDungeonRefreshGold,
        GameOverClassic,
        GameOverHero,
        GameOverDailyDungeon,
        WatchedAdGoldshop,
        WatchedAdReviveYes,
        WatchedAdReviveNo,
        BoughtGearGold,
        BoughtItemGold,
        BoughtSpellGold,
        BoughtPetGold,
        BoughtCharmGold,
        BoughtSpellId,
        BoughtItemId,
        BoughtGearId,
        BoughtSpellEpic,
        BoughtGearEpic,
        BoughtItemEpic,
        BoughtHubItemEpic,
        BoughtHubItemGold,
        HubShopRefill,
        FountainUsed,
        FountainChestsBought,
        EpicEarnedHero,
        GoldEarnedClassic,
        GoldEarnedDungeon,
        StorePurchase,
        PurchaseFailed,
        PlayerLegendLevel,
        PlayerLegendAtLevel,
        PerkPointBonusYes,
        DistanceTraveledNormal,
        DistanceTraveledHero,
        DistanceTraveledAdventure
    }

    /// <summary>
    /// Indexes into the player's metricTrackers. AdsManager and BossBat use 2 and 4 raw.
    /// </summary>
    public enum Metrics
    {
        /// <summary>
        /// VideoAdsWatched is 0 and WatchedAdGetRevive is 1, so neither matches the raw 2 or 4.
        /// </summary>
        VideoAdsWatched,
        WatchedAdGetRevive
    }

    public enum Misc
    {
        None = -1,
        GoldPouch = 31,
        GoldBag = 32,
        XPPouch = 33,
        XPBag = 34,
        BronzeChest = 35,
        SilverChest = 36,
        GoldChest = 37,
        EpicChest = 38,
        ItemPouch = 53,
        /// <summary>
        /// buffer (9999) and Levelend (99999) lie far above every other id in the five id enums.
        /// </summary>
        buffer = 9999,
        Levelend = 99999
    }

    public enum Months
    {
        /// <summary>
        /// Numbered from 1, so January is 1 here while AndroidMonth.JANUARY is 0; a cast between
        /// the two is off by one.
        /// </summary>
        January = 1,
        Febuary = 2,
        March = 3,
        April = 4,
        May = 5,
        June = 6,
        July = 7,
        August = 8,
        September = 9,
        October = 10,
        November = 11,
        /// <summary>
        /// December takes 12 implicitly, one past November.
        /// </summary>
        December
    }

    public enum MoreOptions
    {
        AlwaysShowStory,
        ShowTutorial,
        ShowScreenFlash,
        ShowDebugInfo,
        HideDamageNumbers,
        /// <summary>
        /// COUNT is 5, matching the five options above it, and END follows at 6.
        /// </summary>
        COUNT,
        END
    }

    public enum MusicList
    {
        Intro,
        Menu,
        Victory,
        Death,
        Boss,
        Adv1,
        Adv2,
        Adv3,
        NewBoss,
        DarkCastle,
        LichBattle,
        Worldmap,
		Minigame
    }

    /// <summary>
    /// Map node status: 1 is chosen, 2 and up is finished, 6 mastered.
    /// </summary>
    public enum NodeStatus
    {
        /// <summary>
        /// Only 2 is named, and the chosen and mastered values from the summary stay raw numbers.
        /// </summary>
        Complete = 2
    }

    public enum NodeType
    {
        Battle,
        Shop,
        Story,
        Gamemode,
        Challenge,
        Minigame,
        Endless,
        Dungeon
    }

    public enum OtherPrizes
    {
        /// <summary>
        /// The ids run without gaps from 260 to 280, which is 21 prizes, so the next prize would be
        /// 281.
        /// </summary>
        TwoxWarlocksTonic = 260,
        TwoxWarriorsDrink = 261,
        FiveXThrowingAxes = 262,
        Elixir = 263,
        SkillPointPotion = 264,
        FiveKGold = 265,
        FifteenKGold = 266,
        FiveHundredEpicCoins = 267,
        TwoHundredEpicCoins = 268,
        TenPetOrbs = 269,
        FifteenPetOrbs = 270,
        TenChallengeTickets = 271,
        FiveChallengeTickets = 272,
        Megalixir = 273,
        TwoLightningScroll = 274,
        ThreeBombBrigade = 275,
        TwoDoomSkull = 276,
        FourMagicalApple = 277,
        FivePetTreat = 278,
        TwoKnightsSoulShard = 279,
        FiveHolyBomb = 280
    }

    public enum PetCharmID
    {
        /// <summary>
        /// Only None is named, at -1, below every non-negative id.
        /// </summary>
        None = -1
    }

    public enum Pets
    {
        None = -1
    }

    public enum PlayerBonuses
    {
        Gear,
        Spells,
        Logins
    }

    public enum PlayerHUDActions
    {
        Item,
        Spell,
        Pet,
        Tool
    }

    /// <summary>
    /// Status effect ids the player gets from poison and goo hits.
    /// </summary>
    public enum PlayerStatusEffects
    {
        /// <summary>
        /// Poison is 8 here, but StatusEffects.Poison is 2, so the two enums number poison
        /// differently.
        /// </summary>
        Poison = 8,
        Goo = 9
    }

    /// <summary>
    /// The tabs of the player panel, in the order of its tab buttons.
    /// </summary>
    public enum PlayerTabs
    {
        Character,
        Inventory,
        Pets,
        Prestige,
        Relic
    }

    public enum PopupList
    {
        /// <summary>
        /// Unnumbered, 49 popups from GearShop at 0 to DungeonFountain at 48; inserting one
        /// renumbers every popup after it.
        /// </summary>
        GearShop,
        Options,
        Skills,
        Pause,
        Items,
        Spells,
        Beastiary,
        Stats,
        Achievements,
        Confirmation,
        LevelUp,
        GoldShop,
        Attributes,
        Dialog,
        Quest,
        Credits,
        Info,
        MoreOptions,
        PetOrbShop,
        PetCharm,
        AllAttributes,
        NodeBattle,
        NodeChallenge,
        NodeEndless,
        Prize,
        NodeMinigame,
        NodeStory,
        TicketShop,
        ChallengeOver,
        ItemShop,
        NodeMerchant,
        Cheats,
        ConsolationPrize,
        Legend,
        News,
        LegendComplete,
        LegendBonus,
        PremiumShop,
        PurchaseComplete,
        SaleActive,
        Promo,
        DailyLogin,
        DailyPrize,
        DungeonMod,
        DungeonReward,
        DungeonMain,
        DungeonShop,
        DungeonLevSetDesc,
        DungeonFountain
    }

    public enum QuestType
    {
        Distance,
        EnemyKill,
        SpellUse
    }

    public enum RareEnemies
    {
        None = -1,
        GoldenPigeon = 26,
        WereRabbit = 27,
        WhiteSasquatch = 28,
        MutantFrog = 29,
        FlyingBooks = 30,
        /// <summary>
        /// GoldenPigeon to FlyingBooks take 26 to 30, and DemonCherub jumps to 39, past 31 to 38,
        /// which Misc uses.
        /// </summary>
        DemonCherub = 39
    }

    public enum ShopItemTypes
    {
        Gear,
        Item,
        Spell,
        KeyItem,
        Pet,
        /// <summary>
        /// COUNT is 5, matching the five shop item types above it.
        /// </summary>
        COUNT
    }

public enum SoundList
{
    /// <summary>
    /// None is 0 and Default 1, and the unnumbered sounds follow, ending with MGArcheryTargetHit at
    /// 57.
    /// </summary>
    None = 0,
    Default,
    PlayerBlock,
    PlayerSwing,
    UIPurchase,
    UIClick,
    UINegative,
    PlayerDamage,
    PlayerDeath,
    UIHover,
    UIPlayButton,
    PlayerUseItem,
    PlayerUseSpell,
    UIEquip,
    EnemyDies,
    PlayerBluntHit,
    PlayerSharpHit,
    PlayerLevelUp,
    PlayerAttackCritical,
    EnemyDamage,
    PlayerResisted,
    PlayerChargeAttack,
    GoldPickup,
    PlayerHealed,
    PlayerMana,
    EnemyDeathBoney,
    EnemyDeath,
    EnemyDeathGooey,
    EnemyDeathSplooshy,
    AreaComplete,
    PlayerSpawned,
    UINewBest,
    UIAchievementComplete,
    Explosion,
    ItemAppeared,
    PlayerDodge,
    PlayerPickUpChest,
    PlayerPickUpPouch,
    PlayerPickUpXP,
    UIDialog,
    PlayerActionSuccess,
    PlayerBlockPressed,
    EnemyDodge,
    PlayerHitStaticObject,
    MagicDamage,
    PlayerSpellLightning,
    PlayerSpellAura,
    PlayerSpellRecover,
    PlayerSpellEnchant,
    PlayerSpellFireball,
    PlayerSpellMagicMissile,
    PlayerSpellFrostnova,
    LichLaugh,
    MGArcheryGameStart,
    MGArcheryGameOver,
    MGArcheryWallHit,
    MGArcheryArrowShoot,
    MGArcheryTargetHit,
}

    public enum SpawnTypes
    {
        None,
        Enemy,
        Item,
        Event
    }

    public enum SpecialItems
    {
        RaptorTalon = 120,
        CatsEyeBand = 121,
        DragoonCasque = 122,
        BlessedVestments = 123,
        GhostKnightsSabre = 124,
        HydrasFang = 125,
        StaffOfWither = 126,
        BladeOfSagas = 127,
        KnifeOfFates = 128,
        ReckoningWand = 129
    }

    public enum SpecialUnlocks
    {
        None = -1
    }

    public enum SpellMaterials
    {
        Fire,
        Ice,
        Lightning,
        Holy,
        Physical,
        None
    }

    public enum StaticEnemies
    {
        None = -1,
        /// <summary>
        /// Stump (0) and Bush (1) are the only ids below 2. The rest fill gaps between Enemies ids,
        /// from Gem at 43 up to IceBlock at 90.
        /// </summary>
        Stump = 0,
        Bush = 1,
        Gem = 43,
        DarkBush = 44,
        Rock = 45,
        Barrier = 46,
        Weed = 47,
        Vines = 48,
        BeigePot = 49,
        ArmorSuit = 50,
        Bones = 51,
        PurplePot = 52,
        MetalGate = 69,
        Chain = 70,
        SpiderWeb = 71,
        Urn = 72,
        LongPipe = 73,
        Chain2 = 74,
        Pyramid = 80,
        Grass = 81,
        DesertUrn = 82,
        IceRock = 88,
        IceBones = 89,
        IceBlock = 90
    }

    public enum StatsOverall
    {
        BestGold,
        BestDistance,
        TotalGold,
        TotalDistance,
        TotalDashTime,
        DamageTaken,
        SpellsUsed,
        ItemsUsed,
        LoopsCompleted,
        FurthestLevel,
        MonsterKills,
        BossKills,
        HighestCombo,
        AreasCompleted,
        QuestsComplete,
        MaxLoops,
        PetActions
    }

    public enum StatusEffects
    {
        Slow,
        DoT,
        Poison,
        None
    }

    /// <summary>
    /// Tip ids, the index into tipData; they follow the raw ids 0 to 17 that the code already uses.
    /// </summary>
    public enum Tips
    {
        RelicTip1 = 18,
        DuelSky = 19,
        DuelWorld = 20
    }

    public enum UIColors
    {
        /// <summary>
        /// Default (0) through Purple (5) are the six colour entries, and None follows at 6.
        /// </summary>
        Default,
        Blue,
        Red,
        Yellow,
        Teal,
        Purple,
        /// <summary>
        /// No colour override. Not an index into GameDetails.UIColors.
        /// </summary>
        None
    }

    public enum UseItemRestoreType
    {
        stamina,
        magic,
        both,
        statusAilment
    }

    public enum UseItemType
    {
        restore,
        support,
        offensive
    }

    /// <summary>
    /// XmlSerializer writes enum values by member name, so renaming a member changes what is
    /// written, and XML holding the old name no longer reads back.
    /// </summary>
    [XmlType]
    public enum UseItemTypes
    {
        None = -1,
        /// <summary>
        /// The values have gaps, such as 5 to 7, 9, 10 and 12 to 15, so a new item needs an unused
        /// number, for example 5.
        /// </summary>
        HPPotion = 0,
        WarriorsDrink = 1,
        ManaPot = 2,
        MagesJuice = 3,
        Elixir = 4,
        SmokeBomb = 8,
        StarChunk = 11,
        Antidote = 16,
        HPVial = 17,
        ManaVial = 18,
        Shuriken = 19,
        Bomb = 20,
        MagicalApple = 22,
        MegaBomb = 23,
        Snowball = 25,
        PetTreat = 26,
        KnightsDraught = 27,
        WarlocksTonic = 28,
        MagicMissileScroll = 31,
        BarrierScroll = 32,
        MagicTicket = 33,
        ThrowingAxes = 34,
        RecoverScroll = 35,
        FireballScroll = 36,
        Megalixir = 40,
        LightningScroll = 41,
        EnchantScroll = 42,
        BombBrigade = 44,
        KnightsSoulShard = 45,
        DaggerFan = 48,
        WaterSkin = 61,
        SunStone = 63
    }

    public enum UseType
    {
        Item,
        Spell,
        BattleEffect
    }

    public enum WaveType
    {
        /// <summary>
        /// None is -1, then Enemy is 0, StaticEnemy 1, Boss 2 and Misc 3 by order.
        /// </summary>
        None = -1,
        Enemy,
        StaticEnemy,
        Boss,
        Misc
    }

    public enum Weakness
    {
        Physical,
        PhysicalSlash,
        Magical
    }

}
