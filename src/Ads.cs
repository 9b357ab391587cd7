/*
 * Requests and shows banner, interstitial and rewarded video ads. One instance is kept in a static
 * field, and later copies destroy themselves. The rewarded flow runs through the shared
 * RewardBasedVideoAd. RequestRewardedAd sets loading and calls Interface.instance.Loading(true),
 * and the loaded event shows the video. The reward, failure and close handlers then clear loading
 * and call Loading(false). The reward and failure handlers both set
 * GameController.instance.reward. RequestAd has to run before ShowAd, which shows the interstitial
 * if it is loaded and then destroys it.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class Ads : MonoBehaviour {

    private InterstitialAd interstitial;
    private RewardBasedVideoAd rewardBasedVideo;
    private BannerView bannerView;

    public bool bannerLoaded;

    public string rewardedId;
    public string interstitialId;
    public string bannerId;

    private bool loading;

    /// <summary>
    /// Read once in Awake, so it holds the purchase state at that moment. While it is true, banner
    /// and interstitial requests and ShowAd do nothing.
    /// </summary>
    private bool itemBought;

    public static Ads instance = null;
    public static Ads Instance {
        get {
            return instance;
        }
    }

    void Awake() {
        // A second copy destroys its own game object and returns before reading the purchase flag,
        // so the first instance stays in the static field.
        if (instance != null && instance != this) {
            Destroy(gameObject);
            return;
        }
        else {
            instance = this;
        }

        if (Purchaser.instance != null) {
            itemBought = Purchaser.instance.itemBought;
        }
    }

    public void RequestBanner() {
        string adUnitId = bannerId;
        if (!itemBought) {
            // Only one banner exists at a time. HideBanner destroys it and clears the field, so a
            // later call builds a new one.
            if (bannerView == null) {
                bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);
                bannerView.OnAdLoaded += BannerLoaded;
                AdRequest request = new AdRequest.Builder().Build();
                bannerView.LoadAd(request);
            }
        }
    }

    public void HideBanner() {
        if(bannerView != null) { 
            bannerView.Hide();
            bannerView.Destroy();
            bannerView = null;
        }
    }

    void BannerLoaded(object sender, EventArgs args) {
        Interface.instance.MoveItDown();
        bannerLoaded = true;
        bannerView.OnAdLoaded += null;
    }

    public void RequestAd() {
        string adUnitId = interstitialId;
        if (!itemBought) {
            // Each call builds a fresh interstitial and replaces the reference held in the field.
            interstitial = new InterstitialAd(adUnitId);
            AdRequest request = new AdRequest.Builder().Build();
            interstitial.LoadAd(request);
        }
    }

    public void ShowAd() {
        if (!itemBought) {
            if (interstitial.IsLoaded()) {
                interstitial.Show();
            }

            // The ad is destroyed whether or not it was shown, so RequestAd is needed again before
            // the next ShowAd.
            interstitial.Destroy();
        }
    }

    public void RequestRewardedAd() {
        // loading blocks repeat requests until a reward, a failure or a close clears it.
        if (!loading) {
            loading = true;
            Interface.instance.Loading(true);
            string adUnitId = rewardedId;
            rewardBasedVideo = RewardBasedVideoAd.Instance;

            AdRequest request = new AdRequest.Builder().Build();
            Debug.Log("request ad");
            rewardBasedVideo.LoadAd(request, adUnitId);

            // The shared RewardBasedVideoAd.Instance keeps its handlers across requests and
            // scenes, so each is added once and removed in OnDestroy.
            rewardBasedVideo.OnAdLoaded -= ShowRewardedAd;
            rewardBasedVideo.OnAdLoaded += ShowRewardedAd;
            rewardBasedVideo.OnAdFailedToLoad -= FailRewardedAd;
            rewardBasedVideo.OnAdFailedToLoad += FailRewardedAd;
            rewardBasedVideo.OnAdClosed -= CloseRewardedAd;
            rewardBasedVideo.OnAdClosed += CloseRewardedAd;
        }
    }

    public void FailRewardedAd(object sender, AdFailedToLoadEventArgs args) {
        // A failed load still sets the reward flag, the same as a completed video, and it also
        // ends loading.
        GameController.instance.reward = true;
        Interface.instance.Loading(false);
        loading = false;
    }

    public void ShowRewardedAd(object sender, EventArgs args) {
        // The reward handler is attached here, just before Show, after removing any earlier copy,
        // so it fires once per reward.
        if (rewardBasedVideo.IsLoaded()) {
            Debug.Log("rewarded loaded");
            rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
            rewardBasedVideo.Show();
        }
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args) {
        GameController.instance.reward = true;
        Interface.instance.Loading(false);
        loading = false;
    }

    // Closed with or without the reward: the loading ends and a new request can be made.
    public void CloseRewardedAd(object sender, EventArgs args) {
        Interface.instance.Loading(false);
        loading = false;
    }

    void OnDestroy() {
        if (rewardBasedVideo != null) {
            rewardBasedVideo.OnAdLoaded -= ShowRewardedAd;
            rewardBasedVideo.OnAdFailedToLoad -= FailRewardedAd;
            rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdClosed -= CloseRewardedAd;
        }
    }
}
