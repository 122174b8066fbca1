// Stand-in for the Google Mobile Ads SDK: ad units load at once, and what is shown or hidden prints a line.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) { Debug.Log("AdMob initialized"); }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize("banner");
        public static readonly AdSize MediumRectangle = new AdSize("medium rectangle");

        readonly string kind;

        AdSize(string kind) { this.kind = kind; }

        public override string ToString() { return kind; }
    }

    public enum AdPosition { Top }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class BannerView
    {
        readonly AdSize size;
        readonly string place = "";

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { size = adSize; }

        // x and y are in dp from the screen's top left.
        public BannerView(string adUnitId, AdSize adSize, int x, int y) { size = adSize; place = " at (" + x + ", " + y + ")"; }

        public void LoadAd(AdRequest request) { Debug.Log("AdMob " + size + " loaded"); }

        public void Show() { Debug.Log("AdMob " + size + " shown" + place); }

        public void Hide() { Debug.Log("AdMob " + size + " hidden"); }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class InterstitialAd
    {
        bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            // Raised inside LoadAd; the real SDK loads over the network and reports later.
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            Debug.Log("AdMob interstitial shown");
            loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            // Opening and closing are raised inside Show, one after the other; the real ad raises
            // OnAdClosed only when the user dismisses it.
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy() { loaded = false; }
    }

    public class RewardBasedVideoAd { }
}
