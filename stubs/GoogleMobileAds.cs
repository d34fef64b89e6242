// Stand-in for the AdMob SDK (GoogleMobileAds.Api): no network and no ad server. Every ad loads at
// once and is blank; showing one prints its ad unit id on standard output and closes it.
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

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Bottom }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class BannerView
    {
        readonly string adUnitId;
        public BannerView(string adUnitId, AdSize size, AdPosition position) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) => Console.WriteLine("ad loaded: banner " + adUnitId);
    }

    public class FullScreenAd
    {
        string adUnitId;
        bool loaded;
#pragma warning disable CS0067 // a blank ad never fails to load
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
#pragma warning restore CS0067
        public event EventHandler<EventArgs> OnAdClosed;

        protected void Load(string id, string kind)
        {
            adUnitId = id;
            loaded = true;
            Console.WriteLine("ad loaded: " + kind + " " + id);
        }

        public bool IsLoaded() => loaded;

        public void Destroy() => loaded = false;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("ad shown: " + adUnitId);
            // OnAdClosed fires before Show returns; in the SDK it fires only when the player
            // dismisses the ad.
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class InterstitialAd : FullScreenAd
    {
        readonly string adUnitId;
        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) => Load(adUnitId, "interstitial");
    }

    public class RewardBasedVideoAd : FullScreenAd
    {
        public static RewardBasedVideoAd Instance { get; internal set; } = new RewardBasedVideoAd();
        public void LoadAd(AdRequest request, string adUnitId) => Load(adUnitId, "rewarded video");
    }
}
