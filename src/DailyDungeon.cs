/*
 * Tracks daily dungeon progress and builds its shop stock. DailyDungeonInfo stores its exit time
 * as a string, and GetSecondsTillNextRun parses that string back. DailyDungeonShop.Reset draws one
 * item id from each of four pools, and the current level's environment effect changes the ammo and
 * accessory pools.
 */
using UnityEngine;
using System;

/// <summary>
/// Tracking info of the daily dungeon mode
/// </summary>
[Serializable]
public class DailyDungeonInfo
{
	public float AccumulatedDistance;
	public int AwardedPrizes;
    public string LastDungeonExitTime;

    public DailyDungeonInfo()
	{ }

    public void SetLastExitTime(DateTime Time)
	{
        // Written with DateTime.ToString in the current culture's format, which
        // GetSecondsTillNextRun reads back with DateTime.TryParse.
        LastDungeonExitTime = Time.ToString();
    }

    public void Reset()
	{
		AwardedPrizes = 0;
		AccumulatedDistance = 0;
        LastDungeonExitTime = string.Empty;
    }


    public int GetSecondsTillNextRun()
	{
		int SecondsRemaining = 0;
		DateTime LastTime;

		if (DateTime.TryParse(LastDungeonExitTime, out LastTime))
		{
			// Counts down to the stored time. A time 90 seconds ahead gives 90, and a past time
			// gives a negative value that is clamped to 0. An unparsable string also leaves 0.
			SecondsRemaining = (int) (LastTime - DateTime.Now).TotalSeconds;
			SecondsRemaining = Mathf.Max(0, SecondsRemaining);
		}
		return SecondsRemaining;
    }
}

public class DailyDungeonShop
{
	public int[] itemIds;
	public int buyState;
	public int refillState;

	public DailyDungeonShop()
	{}

	public void Reset()
	{
		// Both states start at -1 on every reset.
		buyState = -1;
		refillState = -1;
        int[] weapons = new int[] { 55, 56, 57 };
        int[] health = new int[] { 52, 53, 54 };
        int[] ammo = new int[] { 49, 50, 51 };
        int[] accessory = new int[] { 58, 59, 60 };

        EnviroEffectSettings setting = Game.DailyDungeon.curLevelDef.enviroEffectSettings;
        if (setting != null && setting.useEnviroEffect)
        {
            switch (setting.type)
            {
                case EnviroEffectType.Freeze:
                    // The first freeze shop narrows ammo and accessory to a single id each, so
                    // those items are certain to appear. Setting the flag lets later freeze shops
                    // mix them back into the standard pools.
                    if (Game.LevelM.playerHasSeenHubFreeze)
                    {
                        ammo = new int[] { 49, 50, 51, 64 };
                        accessory = new int[] { 58, 59, 60, 65 };
                    }
                    else
                    {
                        ammo = new int[] { 64 };
                        accessory = new int[] { 65 };
                        Game.LevelM.playerHasSeenHubFreeze = true;
                    }
                    break;
                case EnviroEffectType.Dehydrate:
                    accessory = new int[] { 58, 59, 60, 62 };
                    break;
            }
        }
        // Random.Range with int arguments excludes the max, so each index is in [0, Length). The
        // result always holds four ids, in the order weapon, health, ammo, accessory.
        itemIds = new int[]{
			weapons[UnityEngine.Random.Range(0,weapons.Length)],
			health[UnityEngine.Random.Range(0,health.Length)],
			ammo[UnityEngine.Random.Range(0,ammo.Length)],
			accessory[UnityEngine.Random.Range(0,accessory.Length)]
		};
	}
}
