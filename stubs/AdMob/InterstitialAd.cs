// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): InterstitialAd and AdRequest. No ad ever loads:
// IsLoaded is false, Show does nothing and AdClosed is never raised.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;

        // Raised when a shown ad is closed; none ever is.
#pragma warning disable CS0067
        public event EventHandler<EventArgs> AdClosed;
#pragma warning restore CS0067

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Debug.Log("[AdMob] No ad loads for " + adUnitId);
        }

        public bool IsLoaded()
        {
            return false;
        }

        public void Show()
        {
        }
    }
}
