// Stand-in for the mobile ad service: there is no ad server here. A load answers on the next
// frame, loaded when an ad unit id is given and failed when it is empty; what is shown is kept
// for the host to read.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api {

    public class AdRequest {
        public class Builder {
            public AdRequest Build() => new AdRequest();
        }
    }

    public enum AdSize { Banner }

    public enum AdPosition { Top }

    public class AdFailedToLoadEventArgs : EventArgs {
    }

    public class Reward : EventArgs {
    }

    public class Ad {
        bool loaded;

        protected void Load(string adUnitId, Action onLoaded, Action onFailed) {
            Engine.Later(() => {
                loaded = !string.IsNullOrEmpty(adUnitId);
                (loaded ? onLoaded : onFailed)();
            });
        }

        public bool IsLoaded() => loaded;

        // Shows a loaded ad once.
        protected bool TakeLoaded() {
            bool was = loaded;
            loaded = false;
            return was;
        }
    }

    public class BannerView : Ad {
        // The banners that are on screen, not destroyed.
        public static readonly List<BannerView> live = new List<BannerView>();
        public event EventHandler<EventArgs> OnAdLoaded;
        public bool hidden;
        readonly string adUnitId;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) {
            this.adUnitId = adUnitId;
            live.Add(this);
        }

        public void LoadAd(AdRequest request) {
            Load(adUnitId, () => OnAdLoaded?.Invoke(this, EventArgs.Empty), () => { });
        }

        public void Hide() => hidden = true;
        public void Destroy() => live.Remove(this);
    }

    public class InterstitialAd : Ad {
        // How many interstitials were shown.
        public static int shown;
        readonly string adUnitId;

        public InterstitialAd(string adUnitId) {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request) {
            Load(adUnitId, () => { }, () => { });
        }

        public void Show() {
            if (TakeLoaded()) {
                shown++;
            }
        }

        public void Destroy() {
            TakeLoaded();
        }
    }

    public class RewardBasedVideoAd : Ad {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        // The host sets it for a viewer who closes the video before its end.
        public bool closedEarly;

        public void LoadAd(AdRequest request, string adUnitId) {
            Load(adUnitId, () => OnAdLoaded?.Invoke(this, EventArgs.Empty),
                () => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs()));
        }

        // A video played to its end rewards the viewer; then it is closed.
        public void Show() {
            if (TakeLoaded()) {
                if (!closedEarly) {
                    OnAdRewarded?.Invoke(this, new Reward());
                }
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
