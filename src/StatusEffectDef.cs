using UnityEngine;

//=============================== StatusEffectDef ================================
// We use this to help store data for our status effects.
// They involve both positive effects as well as negative.

public class StatusEffectDef {
  #region Vars
  //---------------------------------------------------------------------------
  public string name;
  public string desc;
  public int id;
  public float duration;
  public float timeRemaining;
  public bool isPercent;
  public bool isNegative;
  public E.StatusEffects[] effects;
  public E.Attribs[] attribs;
  public float[] values;
  public bool permanent;
  #endregion
  #region Constructors
  //---------------------------------------------------------------------------
  public StatusEffectDef() {
    // timeRemaining starts equal to duration, both 5. effects, attribs and values are left null
    // until assigned.
    name = "Status";
    desc = "Desc";
    id = 0;
    duration = 5;
    timeRemaining = 5;
    isPercent = false;
    isNegative = false;
  }
  #endregion
}//EOF
