/*
 * Holds one player's saved progress: currencies, level and XP, equipped and owned gear, skills,
 * use items, spells, achievement and tracking counters, and records for pets, key items, map, time
 * and legend data. Most progress lives in lists indexed by the entries of a game data table, and
 * each Init method pads its list with defaults until it is as long as that table, so a record
 * built against fewer entries grows to fit without losing saved values. The constructor builds a
 * new player this way, while InitAll repeats the padding on an existing record, adds the login and
 * dungeon records if absent, and then saves.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class PlayerDef {
  #region Vars
  //---------------------------------------------------------------------------
  public int currencyEpicCoins = 0;
  public int currencyChallengeTickets = 0;

  [Deprecated] 
  public bool isEmpty;
  public int xp;
  public int level;
  public int skillPoints;
  public int skillPointsBonus;
  public int currentGold;
  public int highScore;
  public int highScoreHero;
  public int highScoreDailyD;
  public float IAPTotal;
  public bool sawTutorial;
  public bool showStory;

  public QuestDef curQuest;

  /// <summary>
  /// Equipped gear by slot; InitGear skips null slots and replaces every other entry with what
  /// GearM returns for its id.
  /// </summary>
  public GearDef[] curGear;
  /// <summary>
  /// Indexed by gear id, one flag per entry in GearM's gear data; InitGear keeps it at least that
  /// long and forces every in-range starting gear id to true.
  /// </summary>
  public List<bool> ownedGear;
  public List<int> legendaryGearLevels;

  public List<float> staticAttribs;
  public List<int> ownedSkills;

  /// <summary>
  /// Three equipped use-item slots that start at -1; ownedUseItems holds one count per use-item id,
  /// which UseItemDef reads as the quantity held.
  /// </summary>
  public int[] curUseItems;
  public List<int> ownedUseItems;

  public int[] curSpells;
  public List<int> ownedSpells;

  /// <summary>
  /// Padded with -1 rather than 0, one entry per special-unlock data entry.
  /// </summary>
  public List<int> specialUnlocks;
  public List<float> achievementProgress;
  public List<int> achievementRewarded;
  public List<int> iapCounts;
  public List<int> tipsSeen;
  public List<int> buttonsClicked;
  public List<int> eventsTriggered;
  public List<int> dialogSeen;
  public List<int> spawnItemCounts;
  public List<float> statsOverall;
  public List<int> metricTrackers;
  public List<bool> optionToggles;

  public PetInfo PetInfo;
  public KeyItemInfo KeyItemInfo;
  public MapInfo MapInfo;
  public TimeInfo TimeInfo;
  public LegendInfo LegendInfo;

  [Deprecated] 
  public int prestigeLevel;
  [Deprecated]
  public int prestigePoints;
  [Deprecated]
  private int curPet = -1;

  public string guid;

  /// <summary>
  /// Not created by the constructor; InitAll adds both records when they are null.
  /// </summary>
  public DailyLoginInfo LoginInfo;
  public DailyDungeonInfo DungeonInfo;
  #endregion

  #region Constructors
  //---------------------------------------------------------------------------
  //---------------------------------------------------------------------------
  //Player Constructor ---------------------------------------------------------
  //---------------------------------------------------------------------------
  public PlayerDef() {
    showStory = false;
    level = 1;
    curPet = -1;

    //Gear
    curGear = new GearDef[GameDetails.GearSlots] {
      Game.GearM.GetGearByID(GameDetails.startingGear[0]),
      Game.GearM.GetGearByID(GameDetails.startingGear[1]),
      Game.GearM.GetGearByID(GameDetails.startingGear[2]),
      Game.GearM.GetGearByID(GameDetails.startingGear[3]),
      null
    };
    // Runs after curGear is built because it walks that array; the first four slots take the
    // starting gear ids and the fifth stays null.
    InitGear();
    InitAttribs();
    InitSkills();
    //use items
    curUseItems = new int[3] { -1, -1, -1 };
    InitUseItems();
    //spells
    curSpells = new int[3] { -1, -1, -1 };
    InitSpells();

    // On a new player every list starts null, so each of these calls creates it and ends with
    // exactly one default entry per data entry.
    InitSpecialUnlocks();
    InitAchievements();
    InitIAPCounts();

    InitTipsSeen();
    InitButtonClicks();
    InitEventsTriggered();
    InitSpawnItemCounts();
    InitStats();
    InitMetrics();
    InitDialogSeen();
    InitOptionToggles();
    // Each info record is created if null and then has Init called on it, both here and in
    // InitAll.
    InitPetInfo();
    InitKeyItemInfo();
    InitMapInfo();
    InitLegendInfo();
    InitTimeInfo();
  }
  #endregion

  #region Publics
  // --------------------------------------------------------------------------
  /// <summary>
  /// Get the player's amount of epic coins 
  /// </summary>
  public int CurrencyEpicCoins { get { return currencyEpicCoins; } }
  /// <summary>
  /// Get the player's amount of challenge tickets
  /// </summary>
  public int CurrencyChallengeTickets { get { return currencyChallengeTickets; } }
  //---------------------------------------------------------------------------
  public int CurrencyGold { get { return currentGold; } }

  #region Internal Currency
  //---------------------------------------------------------------------------
  #region SetCurrency
  /// <summary>
  /// Only call from currency module
  /// </summary>
  public void Internal_SetCurrencyEpicCoins(int value) {
    // Stores the value exactly as given; no clamping or validation happens here.
    currencyEpicCoins = value;
  }
  //---------------------------------------------------------------------------
  /// <summary>
  /// Only call from currency module
  /// </summary>
  public void Internal_SetCurrencyChallengeTickets(int value) {
    currencyChallengeTickets = value;
  }
  //---------------------------------------------------------------------------
  public void Internal_SetCurrencyGold(int value) {
    currentGold = value;
  }
  #endregion
  #endregion

  //---------------------------------------------------------------------------
  //Init Funcs -----------------------------------------------------------------
  //---------------------------------------------------------------------------
  public void InitAll() {
    // On a loaded record existing values are kept, because each Init only appends when its list is
    // shorter than its data table and never removes entries.
    InitGear();
    InitUseItems();
    InitSpells();
    InitAttribs();
    InitSpecialUnlocks();
    InitSpawnItemCounts();
    InitAchievements();
    InitSkills();
    InitStats();
    InitIAPCounts();
    InitTipsSeen();
    InitButtonClicks();
    InitEventsTriggered();
    InitDialogSeen();
    InitMetrics();
    InitOptionToggles();
    InitPetInfo();
    InitKeyItemInfo();
    InitMapInfo();
    InitTimeInfo();
    InitLegendInfo();
    // Unlike the constructor, also creates the login and dungeon records; these two get no Init
    // call.
    InitLoginInfo();
    InitDungeonInfo();
    // Writes the record back once every list has been brought up to size.
    SaveDataManager.SavePlayerData(false);
  }
  //---------------------------------------------------------------------------
  private void InitPetInfo() {
    // The record is created only when absent, but Init is called either way, on a new or a loaded
    // PetInfo.
    if(PetInfo == null) { PetInfo = new PetInfo(); }
    PetInfo.Init();
  }
  //---------------------------------------------------------------------------
  private void InitKeyItemInfo() {
    if (KeyItemInfo == null) { KeyItemInfo = new KeyItemInfo(); }
    KeyItemInfo.Init();
  }
  //---------------------------------------------------------------------------
  private void InitMapInfo() {
    if (MapInfo == null) { MapInfo = new MapInfo(); }
    MapInfo.Init();
  }
  //---------------------------------------------------------------------------
  private void InitTimeInfo() {
    if (TimeInfo == null) { TimeInfo = new TimeInfo(); }
    TimeInfo.Init();
  }
  //---------------------------------------------------------------------------
  private void InitLegendInfo() {
    if (LegendInfo == null) { LegendInfo = new LegendInfo(); }
    LegendInfo.Init();
  }
  //---------------------------------------------------------------------------
  private void InitLoginInfo() {
    if (LoginInfo == null) {
      LoginInfo = new DailyLoginInfo();
    }
  }
  private void InitDungeonInfo() {
    if (DungeonInfo == null) {
      DungeonInfo = new DailyDungeonInfo();
    }
  }
  //---------------------------------------------------------------------------
  private void InitGear() {
    if (ownedGear == null) { ownedGear = new List<bool>(); }
    if (legendaryGearLevels == null) { legendaryGearLevels = new List<int>(); }
    // Both gear lists are sized against the same gear-table length: with 12 gear entries and 10
    // saved levels, two zeros are appended; a longer saved list is left as is, since the loop
    // count is then negative.
    int numGear = Game.GearM.gearData.gearData.Length;
    int gearToAdd = numGear - legendaryGearLevels.Count;
    for(int i = 0; i < gearToAdd; i++) { legendaryGearLevels.Add(0); }
    gearToAdd = numGear - ownedGear.Count;

    if (gearToAdd > 0) {
      for (int i = 0; i < gearToAdd; i++) { ownedGear.Add(false); }
    }

    //make sure all starting gear is owned
    for(int i =0; i < GameDetails.startingGear.Length; i++) {
      // Starting gear ids below 0 or past the end of ownedGear are skipped rather than indexed.
      if(GameDetails.startingGear[i] >= 0 && GameDetails.startingGear[i] < ownedGear.Count) {
        ownedGear[GameDetails.startingGear[i]] = true;
      }
    }

    //init gear
    for(int i = 0; i < curGear.Length; i++) {
      if(curGear[i] != null) {
        // Swaps the equipped entry for whatever GearM returns for the saved id, so equipped gear
        // reflects the current gear table.
        curGear[i] = Game.GearM.GetGearByID(curGear[i].id);
      }
    }
  }
  //---------------------------------------------------------------------------
  private void InitAttribs() {
    if (staticAttribs == null) { staticAttribs = new List<float>(); }
    // GameDetails.attribCount fixes the length; each new attribute starts at 0.
    int attribToAdd = GameDetails.attribCount - staticAttribs.Count;
    if (attribToAdd > 0) {
      for (int i = 0; i < attribToAdd; i++) {
        staticAttribs.Add(0f);
      }
    }
  }
  //---------------------------------------------------------------------------
  private void InitSkills() {
    if (ownedSkills == null) { ownedSkills = new List<int>(); }
    // One entry per skill in SkillM's table; a saved list already that long or longer is left
    // unchanged.
    int skillToAdd = Game.SkillM.skillData.skillData.Length - ownedSkills.Count;
    if (skillToAdd > 0) {
      for (int i = 0; i < skillToAdd; i++) {
        ownedSkills.Add(0);
      }
    }
  }
  //---------------------------------------------------------------------------
  private void InitUseItems() {
    if (ownedUseItems == null) { ownedUseItems = new List<int>(); }
    int numUseItems = Game.UseItemM.useItemData.useItemData.Length - ownedUseItems.Count;
    if (numUseItems > 0) {
      for (int i = 0; i < numUseItems; i++) {
        ownedUseItems.Add(0);
      }
    }
  }
  //---------------------------------------------------------------------------
  private void InitSpells() {
    if (ownedSpells == null) { ownedSpells = new List<int>(); }
    int numSpells = Game.SpellM.spellData.spellData.Length - ownedSpells.Count;
    if (numSpells > 0) {
      for (int i = 0; i < numSpells; i++) {
        ownedSpells.Add(0);
      }
    }
  }
  //---------------------------------------------------------------------------
  private void InitSpecialUnlocks() {
    if (specialUnlocks == null) { specialUnlocks = new List<int>(); }
    int specialLockToAdd = Game.Data.specialUnlocks.data.Length - specialUnlocks.Count;
    if (specialLockToAdd > 0) {
      for (int i = 0; i < specialLockToAdd; i++) {
        specialUnlocks.Add(-1);
      }
    }
  }
  //---------------------------------------------------------------------------
  private void InitSpawnItemCounts() {
    if (spawnItemCounts == null) { spawnItemCounts = new List<int>(); }
    int spawnItemsToAdd = Game.Data.battleObjects.battleObjectData.Length - spawnItemCounts.Count;
    if (spawnItemsToAdd > 0) {
      for (int i = 0; i < spawnItemsToAdd; i++) {
        spawnItemCounts.Add(0);
      }
    }
  }
  //---------------------------------------------------------------------------
  private void InitStats() {
    if(statsOverall == null) { statsOverall = new List<float>(); }
    // Sized by the number of overall-stat labels in GameDetails.statsOverallText rather than by a
    // loaded data table.
    int statsToAdd = GameDetails.statsOverallText.Length - statsOverall.Count;
    if(statsToAdd > 0) {
      for (int i = 0; i < statsToAdd; i++) {
        statsOverall.Add(0);
      }
    }
  }
  //---------------------------------------------------------------------------
  private void InitAchievements() {
    if (achievementProgress == null) { achievementProgress = new List<float>(); }
    if (achievementRewarded == null) { achievementRewarded = new List<int>(); }
    // Progress and rewarded lists are padded separately, so each reaches the achievement count
    // even if they were saved at different lengths.
    int achievementsToAdd = Game.AchievementM.achievementData.achievementData.Length - achievementProgress.Count;
    if (achievementsToAdd > 0) {
      for (int i = 0; i < achievementsToAdd; i++) {
        achievementProgress.Add(0);
      }
    }

    achievementsToAdd = Game.AchievementM.achievementData.achievementData.Length - achievementRewarded.Count;
    if(achievementsToAdd > 0) {
      for (int i = 0; i < achievementsToAdd; i++) {
        achievementRewarded.Add(0);
      }
    }
  }
  //---------------------------------------------------------------------------
  private void InitIAPCounts() {
    if(iapCounts == null) { iapCounts = new List<int>(); }
    // One entry per store item definition in StoreItemM's data.
    int iapsToAdd = Game.StoreItemM.storeItemData.storeItemData.Length - iapCounts.Count;
    if (iapsToAdd > 0) {
      for (int i = 0; i < iapsToAdd; i++) {
        iapCounts.Add(0);
      }
    }
  }
  //---------------------------------------------------------------------------
  private void InitMetrics() {
    if (metricTrackers == null) { metricTrackers = new List<int>(); }
    // Like buttonsClicked, the length comes from a fixed count in GameDetails rather than from
    // loaded data.
    int metricsToAdd = GameDetails.metricTrackers - metricTrackers.Count;
    if (metricsToAdd > 0) {
      for (int i = 0; i < metricsToAdd; i++) {
        metricTrackers.Add(0);
      }
    }
  }
  //---------------------------------------------------------------------------
  private void InitTipsSeen() {
    if (tipsSeen == null) { tipsSeen = new List<int>(); }
    int tipsToAdd = Game.Data.tips.tipData.Length - tipsSeen.Count;
    if(tipsToAdd > 0) {
      for (int i = 0; i < tipsToAdd; i++) {
        tipsSeen.Add(0);
      }
    }
  }
  //---------------------------------------------------------------------------
  private void InitButtonClicks() {
    if (buttonsClicked == null) { buttonsClicked = new List<int>(); }
    int buttonsToAdd = GameDetails.buttonClickCounter - buttonsClicked.Count;
    if (buttonsToAdd > 0) {
      for (int i = 0; i < buttonsToAdd; i++) {
        buttonsClicked.Add(0);
      }
    }
  }
  //---------------------------------------------------------------------------
  private void InitEventsTriggered() {
    if (eventsTriggered == null) { eventsTriggered = new List<int>(); }
    int eventsToAdd = Game.Data.events.eventData.Length - eventsTriggered.Count;
    if (eventsToAdd > 0) {
      for (int i = 0; i < eventsToAdd; i++) {
        eventsTriggered.Add(0);
      }
    }
  }
  //---------------------------------------------------------------------------
  private void InitDialogSeen() {
    if(dialogSeen == null) { dialogSeen = new List<int>(); }
    int dialogToAdd = Game.Data.dialog.dialogData.Length - dialogSeen.Count;
    if (dialogToAdd > 0) {
      for (int i = 0; i < dialogToAdd; i++) {
        dialogSeen.Add(0);
      }
    }
  }
  //---------------------------------------------------------------------------
  private void InitOptionToggles() {
    if(optionToggles == null) { optionToggles = new List<bool>(); }
    // The COUNT member of E.MoreOptions gives the toggle count, so an option that raises COUNT
    // adds a false toggle to existing saves.
    int toggleCount = (int)E.MoreOptions.COUNT - optionToggles.Count;
    if(toggleCount > 0) {
      for(int i = 0; i < toggleCount; i++) {
        optionToggles.Add(false);
      }
    }
  }
  //---------------------------------------------------------------------------
  public List<InvItem> GetStash() {
    // The stash and inventory are NonSerialized and not part of the saved record, so each getter
    // creates an empty list on first use instead of returning null.
    if (stash == null) { stash = new List<InvItem>(); }
    return stash;
  }
  //---------------------------------------------------------------------------
  public List<InvItem> GetInventory() {
    if (inventory == null) { inventory = new List<InvItem>(); }
    return inventory;
  }
  #endregion

  #region Non Serialized
  //---------------------------------------------------------------------------
  [NonSerialized]
  public List<InvItem> stash;
  [NonSerialized]
  public List<InvItem> inventory;
  #endregion
}//EOF
