/*
 * Serializable quest record with a name, description, type, target value and growth, a reward and
 * current progress.
 */
using UnityEngine;
using System;


//This sytem is no longer used
[Serializable]
public class QuestDef {
  #region Vars
  //---------------------------------------------------------------------------
  public string name;
  public string desc;
  public int questType;
  public float questValue;
  public int questValueGrowth;
  public int rewardType;
  public float rewardValue;
  public float questProgress;
  #endregion
  #region Constructors
  //---------------------------------------------------------------------------
  public QuestDef() {
  }
  //---------------------------------------------------------------------------
  public QuestDef(string _name, string _desc, int _questType, float _questValue, int _questValueGrowth) {
    // Rewards are not set here; SetReward fills them afterwards, and progress starts at 0.
    name = _name;
    desc = _desc;
    questType = _questType;
    questValue = _questValue;
    questValueGrowth = _questValueGrowth;
    questProgress = 0;
  }
  #endregion
  #region Publics
  //---------------------------------------------------------------------------
  public void SetReward(int _rewardType, int _rewardValue) {
    // The reward value arrives as an int and is stored in the float field, so 25 is kept as 25.0.
    rewardType = _rewardType;
    rewardValue = _rewardValue;
  }
  #endregion
}//EOF
