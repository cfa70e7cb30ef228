using UnityEngine;

public class SpecialUnlockData
{
	/// <summary>
	/// Slot index equals the special unlock id that gear, spells and pets name in specialUnlockID.
	/// Each is granted by an achievement reward (type 2) in AchievementData.
	/// </summary>
	public SpecialLockDef[] data = new SpecialLockDef[3];

	public SpecialUnlockData()
	{
		// 0: gear 24, 1: spell 17, 2: pet 4.
		data[0] = new SpecialLockDef(0, "Defeat 500 monsters to unlock.");
		data[1] = new SpecialLockDef(1, "Cast 200 spells to unlock.");
		data[2] = new SpecialLockDef(2, "Travel 5000m in Hero mode to unlock.");
	}
}
