// Stand-in for the Google Mobile Ads plug-in (banner and interstitial ads): prints what it would show.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom
    }

    public class AdRequest
    {
    }

    public class BannerView
    {
        readonly string adUnitId;
        readonly AdPosition position;

        public BannerView(string adUnitId, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.position = position;
        }

        public void LoadAd(AdRequest request) => EngineHost.Print($"[MobileAds] banner {adUnitId} shown at {position}");

        public void Destroy() => EngineHost.Print($"[MobileAds] banner {adUnitId} removed");
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

        public void LoadAd(AdRequest request)
        {
            // Loading completes at once here, unlike the plug-in, where an ad loads later over the
            // network.
            loaded = true;
            EngineHost.Print($"[MobileAds] interstitial {adUnitId} loaded");
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            loaded = false;
            EngineHost.Print($"[MobileAds] interstitial {adUnitId} shown");
        }
    }
}
