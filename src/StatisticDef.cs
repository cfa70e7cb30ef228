using UnityEngine;

//-------------------------- StatisticDef -----------------------------
// used to hold static/recorded info for overall stat info and metrics

public class StatisticDef {
  #region Vars
  //---------------------------------------------------------------------------
  public E.StatsOverall stat;
  public string name;
  public int value;
  #endregion
  #region Constructors
  //---------------------------------------------------------------------------
  public StatisticDef() {
    // The stat, name and value are placeholders until filled in.
    stat = E.StatsOverall.AreasCompleted;
    name = "Stat Name";
    value = 0;
  }
  #endregion
}//EOF
