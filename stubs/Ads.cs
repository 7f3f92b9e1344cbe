// Stand-in for the interstitial ad SDK, not the SDK: there is no ad network here, so an ad loads
// at once, blank, and showing it prints one line.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) => loaded = true;

        public bool IsLoaded() => loaded;

        /// <summary>
        /// Uses the ad up.
        /// </summary>
        public void Show()
        {
            Console.WriteLine("interstitial " + adUnitId + " shown");
            loaded = false;
        }
    }
}
