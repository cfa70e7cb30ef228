// Stand-in for the Chartboost SDK (ChartboostSDK): the ad network's component, its statics and events, and
// CBLocation. Nothing is ever cached, so there is never an interstitial, rewarded video or more-apps page to
// show; showing one does nothing and no event is raised.
using System;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");
        public static readonly CBLocation GameScreen = new CBLocation("Game Screen");
        public static readonly CBLocation MainMenu = new CBLocation("Main Menu");

        readonly string name;

        CBLocation(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public class Chartboost : MonoBehaviour
    {
        // Raised by the network when something happens; here nothing ever does.
#pragma warning disable CS0067
        public static event Action<bool> didInitialize;
        public static event Action<CBLocation> didCloseInterstitial;
        public static event Action<CBLocation> didDismissInterstitial;
        public static event Action<CBLocation> didCloseRewardedVideo;
        public static event Action<CBLocation> didClickRewardedVideo;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;
#pragma warning restore CS0067

        public static void cacheInterstitial(CBLocation location)
        {
            Debug.Log("[Chartboost] No interstitial to cache at " + location);
        }

        public static bool hasInterstitial(CBLocation location)
        {
            return false;
        }

        public static void showInterstitial(CBLocation location)
        {
        }

        public static void cacheRewardedVideo(CBLocation location)
        {
            Debug.Log("[Chartboost] No rewarded video to cache at " + location);
        }

        public static bool hasRewardedVideo(CBLocation location)
        {
            return false;
        }

        public static void showRewardedVideo(CBLocation location)
        {
        }

        public static bool hasMoreApps(CBLocation location)
        {
            return false;
        }

        public static void showMoreApps(CBLocation location)
        {
        }
    }
}
