/*
 * Holds a reward item's id and name, and saved login streak data with a five-day cycle.
 */
using System;
using UnityEngine;

public class DailyRewardItemDef
{
  public int Id;
  public string Name;
}

[Serializable]
public class DailyLoginInfo
{
  public int LoginStreak;
  public string LastLoginTime;

  /// <summary>
  /// Example: a streak of 7 gives cycle 2.
  /// </summary>
  public int LoginCycle { get { return LoginStreak % 5; } }
}
