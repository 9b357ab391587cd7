/*
 * Checks that the Audio object outlives scene loads and picks its theme by level parity, that its
 * effects obey playSounds, and that the ads component handles banners, interstitials and rewarded
 * videos, and requests nothing once the item is bought. The audio sources are read by index: 0 the
 * theme, 1 the wind, 2 the effects.
 */
using System;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AudioAdsTests : EngineTest {

    [Fact]
    public void AudioIsKeptAcrossScenesLoopsTheWindAndFadesToTheLevelTheme() {
        MenuScene m = new MenuScene();
        SceneManager.LoadScene("intro");
        new LevelScene(2);
        AudioSource[] sources = m.audio.GetComponents<AudioSource>();
        // The menu's Audio is still the instance after the intro load and a level 2 scene, so the
        // load kept it.
        Assert.Same(m.audio, Audio.instance);
        Assert.Equal("wind", sources[1].clip.name);
        sources[1].Stop();
        // The wind was stopped by hand, so its playing again 4 s later shows the loop restarting
        // it; the same wait lets the theme fade to "even" for level 2.
        Scenes.Run(4);
        Assert.True(sources[1].isPlaying);
        Assert.Equal("even", sources[0].clip.name);
        m.audio.ChangeSoundVolume(0.4f);
        Assert.Equal(0.4f, sources[2].volume);
    }

    [Fact]
    public void OddLevelsGetTheOddThemeAndSoundsPlayOnlyWhenOn() {
        Audio audio = Scenes.AddAudio();
        AudioSource[] sources = audio.GetComponents<AudioSource>();
        audio.LevelTheme(3);
        Scenes.Run(3);
        Assert.Equal("odd", sources[0].clip.name);
        audio.PoleOff();
        Assert.Equal("poleOff", sources[2].played.name);
        audio.playSounds = false;
        // With playSounds off, the three calls below leave the last clip at "poleOff", so none of
        // them played.
        audio.PickUpDeer();
        audio.PickupTracker();
        audio.PoleOn();
        Assert.Equal("poleOff", sources[2].played.name);
    }

    [Fact]
    public void LoadedBannerMovesTheInterfaceDownAndTheCameraTakesItsOffset() {
        LevelScene l = Level();
        Scenes.Run(0.1f);
        Assert.True(l.ads.bannerLoaded);
        Assert.Equal(-50, l.ui.panel.localPosition.y);
        Assert.Equal(1.2f, Vector3.Distance(Camera.main.transform.position, l.player.transform.position), 3);
        l.ads.RequestBanner();
        // A second request still leaves a single live banner.
        Assert.Single(BannerView.live);
        l.ads.HideBanner();
        Assert.Empty(BannerView.live);
    }

    [Fact]
    public void InterstitialIsShownOnlyOnceLoaded() {
        LevelScene l = new LevelScene();
        Scenes.Run(0.05f);
        l.ads.ShowAd();
        // Nothing was requested yet, so ShowAd shows nothing.
        Assert.Equal(0, InterstitialAd.shown);
        l.ads.RequestAd();
        Scenes.Run(0.05f);
        l.ads.ShowAd();
        Assert.Equal(1, InterstitialAd.shown);
    }

    [Theory]
    [InlineData("rewarded")]
    [InlineData("")]
    public void RewardedVideoShowsLoadingThenRewardsEvenWhenItFailsToLoad(string rewardedId) {
        LevelScene l = Level();
        Scenes.Run(2);
        l.ads.rewardedId = rewardedId;
        l.ads.RequestRewardedAd();
        Assert.True(l.ui.loading.activeSelf);
        Engine.Frame(0.05f);
        Assert.False(l.ui.loading.activeSelf);
        // 59.95 is the full 60 s of day less the one 0.05 s frame, so the reward reset the
        // countdown.
        Assert.Equal(59.95f, l.game.cDayTime, 3);
    }

    [Fact]
    public void RewardedVideoClosedEarlyEndsLoadingWithoutRewardAndHandlersAreAddedOnce() {
        LevelScene l = Level();
        Scenes.Run(2);
        l.ads.rewardedId = "rewarded";
        RewardBasedVideoAd.Instance.closedEarly = true;
        l.ads.RequestRewardedAd();
        Engine.Frame(0.05f);
        Assert.False(l.ui.loading.activeSelf);
        // Closed early gives no reward: after 2 s of day the time stays under 58.
        Assert.True(l.game.cDayTime < 58);
        l.ads.RequestRewardedAd();
        Assert.True(l.ui.loading.activeSelf);
        Engine.Frame(0.05f);
        // Counts subscribers on the private OnAdLoaded delegate: two requests leave one handler,
        // and a scene load removes it.
        Func<int> loadedHandlers = () => ((Delegate)typeof(RewardBasedVideoAd).GetField("OnAdLoaded", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(RewardBasedVideoAd.Instance))?.GetInvocationList().Length ?? 0;
        Assert.Equal(1, loadedHandlers());
        SceneManager.LoadScene("level2");
        Assert.Equal(0, loadedHandlers());
    }

    [Fact]
    public void NothingIsRequestedWhenTheItemIsBought() {
        Scenes.Add<Purchaser>("Untagged").itemBought = true;
        LevelScene l = Level();
        Scenes.Run(0.5f);
        l.ads.ShowAd();
        Assert.Empty(BannerView.live);
        Assert.False(l.ads.bannerLoaded);
        Assert.Equal(0, InterstitialAd.shown);
    }
}
