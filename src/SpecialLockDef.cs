using UnityEngine;

//=============================== SpecialLockDef ================================
// This is meant to hold special info about areas that are achievement locked.

public class SpecialLockDef{
  #region Vars
  //---------------------------------------------------------------------------
  public int id;
  public string unlockDesc;
  #endregion

  #region Constructors
  //---------------------------------------------------------------------------
  public SpecialLockDef(int _id, string _desc = "Complete Achievement to Unlock.") {
    // Without a description, the generic achievement text is used.
    this.id = _id;
    this.unlockDesc = _desc;
  }
  #endregion
}//EOF
