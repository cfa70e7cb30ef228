using UnityEngine;

//=============================== PopupDef ================================
// Just to house our popup data class and stuff.

public class PopupDef {
  #region Vars
  //---------------------------------------------------------------------------
  public E.PopupList popup;
  public string path;
  #endregion

  #region Constructors
  //---------------------------------------------------------------------------
  public PopupDef() {
    // Path starts empty rather than null, and popup keeps the enum's default.
    this.path = string.Empty;
  }
  #endregion
}//EOF
