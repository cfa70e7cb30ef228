using UnityEngine;

//=============================== SoundDef ================================
// Used to holds sound info for easy Sfx Calls inthe Sfx Man.

public class SoundDef {
  #region Vars
  //---------------------------------------------------------------------------
  public E.SoundList sound;
  public string path;
  public int variants; //variants to pick from
  #endregion

  #region Constructors
  //---------------------------------------------------------------------------
  public SoundDef() {
    // Path is empty and variants is zero until filled in. variants is the number of versions to
    // pick from.
    sound = E.SoundList.Default;
    path = string.Empty;
    variants = 0;
  }
  #endregion
}//EOF
