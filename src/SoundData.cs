using UnityEngine;
using System;

//=============================== SoundData ================================
// Holds one SoundDef per E.SoundList value for the Sfx Man. Init fills it.

public static class SoundData {
  #region Vars
  //---------------------------------------------------------------------------
  // Indexed by (int)E.SoundList.
  public static SoundDef[] Data;
  #endregion

  #region Publics
  //---------------------------------------------------------------------------
  public static void Init() {
    // E.SoundList numbers its members from 0 without gaps, so the last value sizes the table.
    E.SoundList[] sounds = (E.SoundList[])Enum.GetValues(typeof(E.SoundList));
    Data = new SoundDef[(int)sounds[sounds.Length - 1] + 1];

    // Each sound's file under GameDetails.PATH_SOUNDS carries the sound's name, one version each.
    for (int i = 0; i < sounds.Length; i++) {
      SoundDef def = new SoundDef();
      def.sound = sounds[i];
      def.path = sounds[i].ToString();
      def.variants = 1;
      Data[(int)sounds[i]] = def;
    }
  }
  #endregion
}//EOF
