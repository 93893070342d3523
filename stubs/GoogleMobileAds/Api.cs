// Stand-in for AdMob (GoogleMobileAds.Api): an ad loads at once and, when shown, closes as watched and rewarded; events come on the loop thread.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>
        /// Does nothing here; the real call starts the Mobile Ads SDK.
        /// </summary>
        public static void Initialize(string appId) { }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        public static readonly AdSize MediumRectangle = new AdSize(300, 250);

        /// <summary>
        /// The width and height are ignored here, while the real AdSize keeps them.
        /// </summary>
        public AdSize(int width, int height) { }
    }

    public enum AdPosition { Top, Center }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; internal set; }
        public double Amount { get; internal set; }
    }

    // Shared part of the stand-in ad kinds: loading, the load event, and showing as opened then closed.
    public class StandInAd
    {
        bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// OnAdFailedToLoad is never raised by this stub, while the real SDK raises it when a
        /// request fails.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            loaded = true;
            EngineHost.Post(() => OnAdLoaded?.Invoke(this, EventArgs.Empty));
        }

        public bool IsLoaded() { return loaded; }

        // Banners just stay on screen; full-screen ads open, play and close.
        public void Show() { }

        internal void ShowFullScreen()
        {
            if (!loaded) return;
            loaded = false;
            EngineHost.Post(() =>
            {
                OnAdOpening?.Invoke(this, EventArgs.Empty);
                Watched();
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }

        internal virtual void Watched() { }

        public void Hide() { }
        public void Destroy() { }
    }

    public class BannerView : StandInAd
    {
        public BannerView(string adUnitId, AdSize size, AdPosition position) { }
    }

    public class NativeExpressAdView : StandInAd
    {
        public NativeExpressAdView(string adUnitId, AdSize size, AdPosition position) { }
    }

    public class InterstitialAd : StandInAd
    {
        public InterstitialAd(string adUnitId) { }

        public new void Show() { ShowFullScreen(); }
    }

    public class RewardBasedVideoAd : StandInAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) { LoadAd(request); }

        public new void Show() { ShowFullScreen(); }

        internal override void Watched()
        {
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            // The type and amount are fixed here, while the real SDK takes them from the ad unit's
            // reward settings.
            OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
        }
    }
}
