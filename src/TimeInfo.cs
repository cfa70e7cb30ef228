/*
 * Serializable login record whose three timestamps are strings. The constructor and Init fill any
 * that are empty or null with the current local time, formatted by Convert.ToString under the
 * current culture.
 */
using UnityEngine;
using System;

[Serializable]
public class TimeInfo
{

    public string startDate = string.Empty;
    public string last24hLogin = string.Empty;
    public string lastLoginDate = string.Empty;
    public int loginTotalDays = 0;
    public int loginStreak = 0;
    public int loginTotal = 0;

    public TimeInfo()
    {
        Init();
    }

    public void Init()
    {
        // Only empty or null fields are replaced, so calling Init again after the fields are
        // loaded keeps the saved values.
        if (startDate == string.Empty || startDate == null)
        {
            startDate = Convert.ToString(DateTime.Now);
        }
        if (last24hLogin == string.Empty || last24hLogin == null)
        {
            last24hLogin = Convert.ToString(DateTime.Now);
        }
        if (lastLoginDate == string.Empty || lastLoginDate == null)
        {
            lastLoginDate = Convert.ToString(DateTime.Now);
        }
    }
}
