/*
 * Defines a skill: besides the inherited item data it holds the next-level text, the ids of
 * required skills and four basic properties set by SetProps and read back through typed getters;
 * GetLevel asks the skill manager for the current level by this skill's id.
 */
using UnityEngine;

public class SkillDef : BaseItemDef {
  #region Vars
  //---------------------------------------------------------------------------
  public string nextDesc;
  public int[] skillsReq;
  //These are basic stats that get stored in the player's ownedSkills
  //object[0] = skillType
  //object[1] = maxPoints
  //object[2] = value
  //obejct[3] = attrib
  object[] props = new object[4];
  #endregion
  #region Constructors
  //---------------------------------------------------------------------------
  public SkillDef() {
    nextDesc = string.Empty;
    skillsReq = new int[]{};
  }
  #endregion
  #region Publics
  //---------------------------------------------------------------------------
  public void SetProps(int skillType = 0, int maxPoints = 3, int reqLvl = 0, float val = 1, E.Attribs attrib = E.Attribs.None) {
    // The required level goes into the inherited reqLevel field, not props, which is why
    // GetPropsReqLvl reads reqLevel.
    reqLevel = reqLvl;
    props[0] = skillType;
    props[1] = maxPoints;
    props[2] = val;
    props[3] = attrib;
  }
  //---------------------------------------------------------------------------
  public int GetPropsType() {
    // Each getter unboxes the value SetProps stored, so SetProps must run first; before that the
    // slots are null and the casts throw.
    return (int)props[0];
  }
  //---------------------------------------------------------------------------
  public int GetPropsMaxPoints() {
    return (int)props[1];
  }
  //---------------------------------------------------------------------------
  public int GetPropsReqLvl() {
    return reqLevel;
  }
  //---------------------------------------------------------------------------
  public float GetPropsValue() {
    return (float)props[2];
  }
  //---------------------------------------------------------------------------
  public E.Attribs GetPropsAttrib() {
    return (E.Attribs)(int)props[3];
  }
  //---------------------------------------------------------------------------
  public int GetLevel() {
    return Game.SkillM.GetSkillLevel(id);
  }
  #endregion
}//EOF
