/*
 * Picks an ad network among AdMob, Unity Ads and Chartboost, shows interstitials and rewarded
 * videos, and grants gold for some views. Init must run first; it creates the AdMob interstitial,
 * attaches the Chartboost component and pre-caches Chartboost ads. GetAdNetwork walks the
 * configured priority lists for the first network with a ready ad. Chartboost shows mute the music
 * and save the old volume in musicVol, and one-shot handlers restore it and then unsubscribe
 * themselves. A rewarded-video callback waits in curCall and runs only if the completion event set
 * videoCompleted before the close event. Once ads are bought off, ads show only with overrideBuy.
 */
using ChartboostSDK;
using GoogleMobileAds.Api;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager
{
	private const string ADMOB_INTERSTISIALS_ID = "YOUR_ADMOB_INTERSTITIAL_ID";

	/// <summary>
	/// Music volume saved before a Chartboost ad mutes it; restored by the close or dismiss
	/// handlers or by DoCallback.
	/// </summary>
	private float musicVol;
	public int forcedAdsWatched;
	public int totalOptionalAdsWatched;
	public int optionalItemAdsWatched;
	public int optionalGoldAdsWatched;
	public int optionalPetOrbAdsWatched;
	public int optionalTicketAdsWatched;

	/// <summary>
	/// Callback for the pending Chartboost rewarded video; cleared after it runs or when the video
	/// closes unfinished.
	/// </summary>
	private Action curCall;
	/// <summary>
	/// Set by VideoReward on completion, read and reset by HandleDidCloseRewardedVideo.
	/// </summary>
	private bool videoCompleted;
	
	private InterstitialAd admobInterstitial;
	/// <summary>
	/// Lists in priority order. If either this list or videoNetworks is null or empty, GetAdNetwork
	/// returns the fallback for both ad types.
	/// </summary>
	public List<E.AdNetworks> interNetworks;
	public List<E.AdNetworks> videoNetworks;
	/// <summary>
	/// Only the first entry is read, by GetAdNetwork.
	/// </summary>
	public static readonly List<E.AdNetworks> FallbackAdNetworks = new List<E.AdNetworks>()
	{
		E.AdNetworks.Unity,
		E.AdNetworks.Chartboost,
	};
	
  public void Init() 
  {
		admobInterstitial = new InterstitialAd(ADMOB_INTERSTISIALS_ID);

		// Attach the Chartboost monobehaviour
		Game.Instance.gameObject.AddComponent<Chartboost>();
		Chartboost.didInitialize += OnChartboostInitialized;

		// Cache both ads on startup so the game is able to show them immediately, without having to re-load them.
		if (!Chartboost.hasInterstitial(CBLocation.HomeScreen))
			Chartboost.cacheInterstitial(CBLocation.HomeScreen);

		if (!Chartboost.hasRewardedVideo(CBLocation.GameScreen))
			Chartboost.cacheRewardedVideo(CBLocation.GameScreen);

		// When ads were bought off, no AdMob ad is loaded here, so IsInterstitialReady reports
		// false for AdMob.
		if(!SaveDataManager.Settings.purchaseRemovedAds)
		{
			AdRequest adRequest = new AdRequest.Builder().Build();
			admobInterstitial.LoadAd(adRequest);
		}
	}

	void OnChartboostInitialized(bool success)
	{
		// Unsubscribing makes this handler run only once.
		Chartboost.didInitialize -= OnChartboostInitialized;
		Debug.Log("[AdsManager] Chartboost Initialization Result: " + success);
	}

	
	public void ShowInterstitial(bool overrideBuy = false)
	{
		// The network is chosen before the purchase check, so readiness checks run even when no ad
		// will be shown.
		E.AdNetworks adNetwork = GetAdNetwork(AdType.Interstitial);
		if (overrideBuy || !SaveDataManager.Settings.purchaseRemovedAds)
		{
			switch (adNetwork)
			{
				case E.AdNetworks.Admob:
					admobInterstitial.AdClosed += HandleAdClosed;
					if (IsInterstitialReady(E.AdNetworks.Admob))
					{
						admobInterstitial.Show();
					}
					break;
					
				case E.AdNetworks.Unity:
					// Passing true lets the ad be skipped. ShowUnityVideoAd returns as soon as the
					// ad starts, so gold depends on an ad being ready, not on the player watching
					// to the end.
					if (ShowUnityVideoAd(true) && UnityServices.IsAuthenticated())
					{
						RewardGoldForWatchingAds();
					}
					break;
					
				case E.AdNetworks.Chartboost:
					if (IsInterstitialReady(E.AdNetworks.Chartboost))
					{
						// Whichever of the close or dismiss handlers runs restores this volume.
						musicVol = Game.SoundM.MusicVolume;
						Game.SoundM.MusicVolume = 0f;
						Chartboost.didCloseInterstitial += HandledidCloseInterstitial;
						Chartboost.didDismissInterstitial += HandledidDismissInterstitial;
						Chartboost.showInterstitial(CBLocation.HomeScreen);
						if (UnityServices.IsAuthenticated())
						{
							RewardGoldForWatchingAds();
						}
					}
					break;
			}
		}
	}
	
	// Reloads the Admob interstitial once it is closed
	void HandleAdClosed(object sender, EventArgs e)
	{
		AdRequest adRequest = new AdRequest.Builder().Build();
		admobInterstitial.LoadAd(adRequest);
	}
	
	private void HandledidDismissInterstitial(CBLocation obj)
	{
		Game.SoundM.MusicVolume = musicVol;
		Chartboost.didDismissInterstitial -= HandledidDismissInterstitial;
	}
	
	private void HandledidCloseInterstitial(CBLocation obj)
	{
		Game.SoundM.MusicVolume = musicVol;
		Chartboost.didCloseInterstitial -= HandledidCloseInterstitial;
	}

	public void ShowVideoAd(bool overrideBuy = false, Action callback = null, bool allowSkip = false)
	{
		// Only Unity and Chartboost are handled. When no Unity ad is ready, nothing is shown and
		// no message appears; only the Chartboost branch tells the player.
		E.AdNetworks adNetwork = GetAdNetwork(AdType.Video);
		if (overrideBuy || !SaveDataManager.Settings.purchaseRemovedAds)
		{
			switch (adNetwork)
			{
				case E.AdNetworks.Unity:
					// The Unity result callback fires later, so this return reflects only whether
					// an ad was ready; the callback runs once the ad is finished.
					if (ShowUnityVideoAd(allowSkip, callback))
					{
						Debug.Log("[AdsManager] Played Unity Ad");
					}
					break;
					
				case E.AdNetworks.Chartboost:
					if (IsVideoReady(E.AdNetworks.Chartboost))
					{
						Debug.Log("[AdsManager] Playing Chartboost Ad");
						musicVol = Game.SoundM.MusicVolume;
						Game.SoundM.MusicVolume = 0f;
						// Reset before showing, so a completion left over from an earlier video
						// can't trigger this callback.
						videoCompleted = false;
						Chartboost.showRewardedVideo(CBLocation.GameScreen);
						Chartboost.didCompleteRewardedVideo += VideoReward;
						Chartboost.didCloseRewardedVideo += HandleDidCloseRewardedVideo;
						// Held until the video closes, then run once by DoCallback if it completed.
						curCall = callback;
					}
					else
					{
						Debug.Log("[AdsManager] Couldn't play Chartboost Ad");
						Game.PopupM.CreateConfirmation(new object[] { "Whoops!", "There are no video ads available right now. Please try later!" }, true, null, null, null);
					}
					break;
			}
		}
	}
	
	private void DoCallback()
	{
		if (curCall != null)
		{
			Game.SoundM.MusicVolume = musicVol;
			curCall();
			curCall = null;
		}
	}
	
	void HandledidClickRewardedVideo(CBLocation obj)
	{
		Debug.Log("[AdsManager] Video clicked. Location: " + obj.ToString());
		Chartboost.cacheRewardedVideo(obj);
		Chartboost.didClickRewardedVideo -= HandledidClickRewardedVideo;
	}

	public void ShowMoreGames()
	{
		// More games doesn't exist in Chartboost 4, use more apps instead.
		Chartboost.showMoreApps(CBLocation.MainMenu);
	}

	void HandleDidCloseRewardedVideo(CBLocation obj)
	{
		Debug.Log("[AdsManager] Video closed. Location: " + obj.ToString());

		// Restores the volume only if it is still muted; DoCallback restores it too when the
		// callback runs.
		if (Game.SoundM.MusicVolume == 0)
		{
			Game.SoundM.MusicVolume = musicVol;
		}
		// Closing before completion throws the callback away, so the reward is never granted.
		if (videoCompleted)
			DoCallback();
		else
			curCall = null;
		videoCompleted = false;
		// Re-caches so the next rewarded video can be shown right away.
		Chartboost.cacheRewardedVideo(obj);
		Chartboost.didCloseRewardedVideo -= HandleDidCloseRewardedVideo;
	}

	private static bool ShowUnityVideoAd(bool allowSkip = false, Action onFinished = null)
	{
		// Starts true and becomes false only when no ad is ready. The result callback runs after
		// this method has returned, so its assignments don't change the return value.
		bool result = true;

		// Plays the ad directly; the result callback reports whether the player completed the ad.
		if (!Advertisement.IsReady())
		{
			result = false;
		}
		else 
		{
			string id = "rewardedVideo";
			// Skippable ads use a null placement id instead of "rewardedVideo".
			if(allowSkip)
			{
			    id = null;
			}
			Advertisement.Show(id, new ShowOptions()
			{
				resultCallback = showResult =>
				{
					switch (showResult)
					{
						case ShowResult.Finished:
							result = true;
							if (onFinished != null)
							{
								onFinished();
							}
							break;
						case ShowResult.Failed:
						case ShowResult.Skipped:
							result = false;
							break;
					}
				}
			});
		}
		
		return result;
	}
	
	private void VideoReward(CBLocation location, int reward)
	{
		Debug.Log("[AdsManager] Video reward. Location: " + location.ToString());
		// Read when the video closes to decide whether the stored callback runs. The reward
		// argument is ignored.
		videoCompleted = true;
		Chartboost.cacheRewardedVideo(location);
		Chartboost.didCompleteRewardedVideo -= VideoReward;
	}
	
	// Interstitial Check
	public bool IsInterstitialReady(E.AdNetworks adNetwork)
	{
		switch (adNetwork)
		{
			case E.AdNetworks.Admob:
				return admobInterstitial.IsLoaded();
			case E.AdNetworks.Unity:
				return Advertisement.IsReady();
			case E.AdNetworks.Chartboost:
				return Chartboost.hasInterstitial(CBLocation.HomeScreen);
			default:
				return false;
		}
	}
	
	// VideoAd Check
	public bool IsVideoReady(E.AdNetworks adNetwork)
	{
		switch (adNetwork)
		{
			case E.AdNetworks.Unity:
				return Advertisement.IsReady();
			case E.AdNetworks.Chartboost:
				return Chartboost.hasRewardedVideo(CBLocation.GameScreen);
			default:
				return false;
		}
	}
	
	// Chartboost More Games Check
	public bool IsMoreGamesReady
	{
		get
		{
			return Chartboost.hasMoreApps(CBLocation.MainMenu);
		}
	}
	
	public E.AdNetworks GetAdNetwork(AdType type)
	{
		// Example: videoNetworks [Chartboost, Unity] with no cached Chartboost video but a ready
		// Unity ad gives Unity. If no network is ready, the fallback is returned even if it isn't
		// ready, so callers check readiness again.
		E.AdNetworks toReturn = FallbackAdNetworks[0];
		if (videoNetworks == null || interNetworks == null || videoNetworks.Count == 0 ||
			interNetworks.Count == 0)
		{
			return toReturn;
		}
		if (type == AdType.Interstitial)
		{
			for (int i = 0; i < interNetworks.Count; i++)
			{
				E.AdNetworks network = interNetworks[i];
				if (IsInterstitialReady(network))
				{
					Debug.Log("[AdsManager] Found Interstitial Network: " + network);
					toReturn = network;
					break;
				}
			}
		}
		else
		{
			for (int i = 0; i < videoNetworks.Count; i++)
			{
				E.AdNetworks network = videoNetworks[i];
				if (IsVideoReady(network))
				{
					Debug.Log("[AdsManager] Found Video Network: " + network);
					toReturn = network;
					break;
				}
			}
		}
		return toReturn;
	}
  
	private void RewardGoldForWatchingAds()
	{
		// Reward gold to players for watching interstitial ads
		int rewardGold = UnityEngine.Random.Range(75, 126);
		// The thank-you tip appears after a one-second delay, while the gold below is granted
		// immediately.
		Game.DelayedFunction(1f, () =>
		{
			string msg = "Thanks for watching! You earned " + rewardGold + " gold!";
			Game.UI.ShowTipText(new MapNodeTipInfo(msg, 1f, "popUp_chest"));
		});
		Game.PlayerM.IncreaseCurrency(E.Currency.Gold, rewardGold);
		Game.PlayerM.MetricTrigger(2);
	}
}
