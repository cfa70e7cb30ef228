using UnityEngine;
using System;

//-------------------------- SettingsDef -----------------------------
// used as a saved object that is used to store all user settings that
// we would normally use player pref for (but those have
// issues with certain platforms, namely WebGL)


[Serializable]
public class SettingsDef {
  #region Vars
  //---------------------------------------------------------------------------
  public float musicVolume;
  public float sfxVolume;
  public int timesPlayed;
  public int ratingCountdown;
  public int adCounter;
  public bool hasRated;
  public bool hasLiked;
  public bool purchaseRemovedAds;
  public bool purchaseDoubleXP;
  public bool purchaseEpicCoinDoubler;
  public int lastNotificationId;
  public string guid;
  public int dungeonDay;
  #endregion
  #region Constructors
  //---------------------------------------------------------------------------
  //---------------------------------------------------------------------------
  public SettingsDef() {
    // A new settings object starts with music at 0.4 and effects at 0.7. lastNotificationId, guid
    // and dungeonDay keep their zero or null defaults.
    musicVolume = 0.4f;
    sfxVolume = 0.7f;
    timesPlayed = 0;
    ratingCountdown = 3;
    adCounter = 0;
    hasRated = false;
    hasLiked = false;
    // StoreItemDef.IsMaxed reads these three purchase flags for store ids 4, 5 and 9.
    purchaseRemovedAds = false;
    purchaseDoubleXP = false;
    purchaseEpicCoinDoubler = false;
  }
  #endregion
}//EOF
