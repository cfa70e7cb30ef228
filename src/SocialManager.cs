using System;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

/// <summary>
/// Platform sign-in. On iOS a successful sign-in enables the completion banner and loads
/// achievements. The Android callback takes no action on the result.
/// </summary>
public static class SocialManager
{
	private static Action<bool> brh; // Begin Received Handler

	/// <summary>
	/// Attempt to log into Social with the platform we're on
	/// </summary>
	public static void Init()
	{
		// Login to GameCenter or GooglePlay
		if (GameDetails.isIOS())
		{
			Social.localUser.Authenticate(ProcessAuthentication);
		}

		if (GameDetails.isAndroid())
		{
			Social.localUser.Authenticate((bool success) =>
				{
					if (success)
					{

					}

				});
		}
	}

	/// <summary>
	/// Determine if authentication was successful
	/// </summary>
	private static void ProcessAuthentication(bool success)
	{
		if (success)
		{
			// The banner is enabled only after a successful sign-in.
			GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);

			Social.LoadAchievements(ProcessLoadedAchievements);
		} else
		{
		}
	}

	/// <summary>
	/// Load any achievement progress
	/// </summary>
	private static void ProcessLoadedAchievements(IAchievement[] achievements)
	{
		if (achievements.Length > 0)
		{
			// we have achievements
		}
	}
}
