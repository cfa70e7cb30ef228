using UnityEngine;
using UnityEngine.Assertions;
using System;
using System.Linq;

public static class DailyLoginManager 
{
    public const int kRewardCount = 5;
	public const int kGoldMax = 2500;
	public const int kGoldIncrement = 500;

	private const int kDayHours = 22;
	private const int kBufferHours = 26;
	private const int kTotalHours = 48;

	[Designer]
	private static DailyRewardItemDef[] DailyRewardData = new DailyRewardItemDef[]
    {
        new DailyRewardItemDef { Id = 250, Name = "500 Gold" },
        new DailyRewardItemDef { Id = 251, Name = "3x Warrior's Drink" },
        new DailyRewardItemDef { Id = 252, Name = "5x Throwing Axes" },
        new DailyRewardItemDef { Id = 253, Name = "Elixir" },
        new DailyRewardItemDef { Id = 254, Name = "Skill Point Potion" },
    };

	[Designer]
	public static string[] Messages =
	{
		"Thanks for playing! Here's a daily prize! Come back tomorrow for more!"
	};

	/// <summary>
	/// Runs on every login check but acts only once at least kDayHours have passed since the
	/// stored login time. A gap of more than kTotalHours restarts the streak at 0, otherwise the
	/// streak grows by one.
	/// </summary>
	public static void CheckLoginStreak(PlayerDef Player, DateTime CurrentTimeUTC)
	{
		DailyLoginInfo Info = Player.LoginInfo;

		// parse time
		DateTime LoginTime;
		if (DateTime.TryParse(Info.LastLoginTime, out LoginTime) == false)
		{
			Debug.Log("[Daily login] Couldn't parse login time: " + Info.LastLoginTime);
			// An unparsable stored time is treated as exactly kDayHours old, so the player still
			// gets a reward and a fresh time is written.
			LoginTime = CurrentTimeUTC - TimeSpan.FromHours(kDayHours);
		}
		// calculate time since last login
		TimeSpan LoginTimeSince = CurrentTimeUTC - LoginTime;
		if (LoginTimeSince.TotalHours >= kDayHours)
		{
			// update login streak stats
			Info.LastLoginTime = CurrentTimeUTC.ToString();
			if (LoginTimeSince.TotalHours > kTotalHours)
			{
				// Set to -1 so that the increment below leaves a new streak at 0.
				Info.LoginStreak = -1; // new login streak
			}
			Info.LoginStreak++;

			// determine reward based on streak quantity
			int Gold = GetStreakGoldBonus(Info.LoginStreak);
			// Extra gold is given only on cycle index 0 of a streak that is already running.
			// Example: a streak of 10 gives 1000 gold, plus 500, for 1500, capped at kGoldMax.
			bool ExtraGoldPrize = Info.LoginCycle == 0 && Info.LoginStreak > 0;
			if (ExtraGoldPrize)
			{
				Gold = Mathf.Min(Gold + kGoldIncrement, kGoldMax);
			}
			// determine item reward based on login cycle
			int PrizeIndex = Info.LoginCycle;
			// LoginCycle must stay within 0 to 4. This method never advances it, so whatever sets
			// it must keep it in that range.
			Assert.IsTrue(PrizeIndex >= 0 && PrizeIndex < DailyRewardData.Length);
			DailyRewardItemDef ItemReward = DailyRewardData[PrizeIndex];

			// award prizes
			AwardPrize(ItemReward.Id);
            if (Gold > 0)
            {
                Game.PlayerM.IncreaseCurrency(E.Currency.Gold, Gold);
            }
			// Saved once, after both the item and the gold are granted, so one write holds the new
			// login time and the rewards.
			SaveDataManager.SavePlayerData();

			// select message
			string Message = DailyLoginManager.Messages[0];

			// show popup
			ShowPopup(Info, PrizeIndex, Message);
		}
	}

	/// <summary>
	/// Returns false and asks the server for the time when no valid server time is known yet. The
	/// caller has to retry, because the local clock is never used.
	/// </summary>
	public static bool LoginCheck(PlayerDef Player)
	{
		GameServerSettings Settings = Game.Server.Settings;
		bool bCorrectTimeSynced = Settings.EstablishedValidTime;
		if (bCorrectTimeSynced)
		{
			CheckLoginStreak(Player, Settings.CurrentTimeUTC);
		}
		else
		{
			Game.Server.PingServerForTime();
		}
		return bCorrectTimeSynced;
	}
	
	public static void ShowPopup(DailyLoginInfo Info, int RewardedItemIndex, string message)
	{
		PopupDailyLogin dailyLoginPopup = Game.PopupM.SetActivePopup(E.PopupList.DailyLogin, isModal: false).GetComponentInChildren<PopupDailyLogin>();

		// update streak
		int GoldReward = GetStreakGoldBonus(Info.LoginStreak);
        // The popup shows the current bonus and that bonus plus one increment, capped. Example:
        // 2500 stays 2500.
        int MaxGoldReward = Mathf.Min(GoldReward + kGoldIncrement, kGoldMax);
		string streakLabelText = "Streak Bonus";
		string colorText = "[" + GameDetails.UIColors[(int)E.UIColors.Yellow] + "]";
        

        if (GoldReward > 0)
        {
            // Completed five-login blocks. Example: a streak of 12 gives x2. Unlike the gold
            // bonus, this value is not capped.
            int streak = Info.LoginStreak / kRewardCount;
            streakLabelText += " Streak Bonus " + colorText + "x" + streak + "[-]";
        }
		dailyLoginPopup.labelStreak.text = streakLabelText;
		dailyLoginPopup.SetStreakText(Info.LoginCycle, kRewardCount, colorText);
		dailyLoginPopup.UpdateProgress(GoldReward, MaxGoldReward, Info.LoginCycle);

		// update rewards
		DailyRewardItemDef ItemReward = DailyRewardData[RewardedItemIndex];
		dailyLoginPopup.SetUnlocked(ItemReward, RewardedItemIndex);
		// Items before the rewarded index show as claimed and items after it show as locked, so
		// all kRewardCount slots are always set.
		for (int i = 0; i < RewardedItemIndex; ++i)
		{
			dailyLoginPopup.SetClaimed(i);
		}
		for (int i = RewardedItemIndex + 1; i < kRewardCount; ++i)
		{
			dailyLoginPopup.SetLocked(i);
		}
	}

	public static int GetStreakGoldBonus(int LoginStreak)
	{
		int Result = 0;
		// One increment for every five logins, capped at five blocks. Example: a streak of 17
		// gives 3 blocks, or 1500 gold. Streaks of 25 or more give 2500.
		int Cycles = Mathf.Min(LoginStreak / kRewardCount, kRewardCount);
		Result = Cycles * kGoldIncrement;
		return Result;
	}

	public static void AwardPrize(int prizeId)
	{
		Game.MapM.AwardPrize(prizeId, fromPresent: false);
	}
}
