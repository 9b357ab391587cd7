/*
 * Checks the menu scene: Play Games sign-in and the theme's fade-in, the buttons' loads, store
 * link and achievements, layout by orientation, hiding of purchase buttons once bought, saved
 * volumes read, clamped and written, and the language of the labels.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : EngineTest {

    [Fact]
    public void MenuStartSignsInAndFadesInTheMenuTheme() {
        MenuScene m = new MenuScene();
        Scenes.Run(4);
        Assert.IsType<PlayGamesPlatform>(Social.Active);
        Assert.True(Social.localUser.authenticated);
        AudioSource theme = m.audio.GetComponent<AudioSource>();
        Assert.Equal("menu", theme.clip.name);
        Assert.True(theme.isPlaying && theme.volume >= 0.9f);
    }

    [Fact]
    public void MenuButtonsLoadScenesOpenTheStoreAndShowAchievements() {
        MenuScene m = new MenuScene();
        Scenes.Run(0.05f);
        m.menu.ShowAchievements();
        Assert.True(PlayGamesPlatform.Instance.achievementsShown);
        m.menu.RateOurApp();
        // RateOurApp opens a store link; Tutorial loads "tutorial_from_menu" and StartGame
        // "intro".
        Assert.StartsWith("market://details?id=", Application.openedURL);
        m.menu.Tutorial();
        Assert.Equal("tutorial_from_menu", SceneManager.loaded);
        m.menu.StartGame();
        Assert.Equal("intro", SceneManager.loaded);
    }

    [Fact]
    public void ShowAchievementsSignsInInsteadWhenSignedOut() {
        MenuScene m = new MenuScene();
        PlayGamesPlatform.Activate();
        // Activated but not authenticated, so ShowAchievements signs in and shows nothing.
        m.menu.ShowAchievements();
        Assert.True(Social.localUser.authenticated);
        Assert.False(PlayGamesPlatform.Instance.achievementsShown);
    }

    [Fact]
    public void LayoutFollowsOrientationAndPurchaseButtonsHideOnceBought() {
        MenuScene m = new MenuScene();
        Screen.orientation = ScreenOrientation.Portrait;
        Scenes.Run(0.05f);
        Assert.True(m.menu.portrait.activeSelf && !m.menu.landscape.activeSelf);
        Screen.orientation = ScreenOrientation.LandscapeRight;
        Scenes.Run(0.05f);
        Assert.True(m.menu.landscape.activeSelf && !m.menu.portrait.activeSelf);
        Assert.True(m.menu.purchaseButtons[0].activeSelf);
        Purchaser.instance.itemBought = true;
        Scenes.Run(0.05f);
        Assert.False(m.menu.purchaseButtons[0].activeSelf);
    }

    [Fact]
    public void SavedVolumesAreReadAtStartAndApplied() {
        PlayerPrefs.SetFloat("music", 0.3f);
        MenuScene m = new MenuScene();
        Scenes.Run(0.05f);
        Assert.Equal(3, m.sound.musicLevel);
        // Music was saved as 0.3, so its level is 3; sound was not saved, so it starts at 9 and
        // 0.9 is written back.
        Assert.Equal(9, m.sound.soundLevel);
        Assert.Equal(0.9f, PlayerPrefs.GetFloat("sound"));
        Assert.Equal(0.3f, m.audio.volumeTheme);
    }

    [Fact]
    public void VolumeStepsStayWithinZeroAndNineTenthsAndAreShownAndSaved() {
        PlayerPrefs.SetFloat("sound", 0.1f);
        MenuScene m = new MenuScene();
        Scenes.Run(0.05f);
        m.sound.PlusMusic();
        // Music starts at 9 and PlusMusic keeps it there, leaving its label unwritten.
        Assert.Equal(9, m.sound.musicLevel);
        Assert.Null(m.sound.music.text);
        m.sound.MinusSound();
        m.sound.MinusSound();
        // Sound starts at 1 from 0.1; two steps down stop at 0, shown and saved as 0.
        Assert.Equal("Sound 0", m.sound.soundBack.text);
        Assert.Equal(0f, PlayerPrefs.GetFloat("sound"));
        Assert.Equal(0f, m.audio.volumeSounds);
        m.sound.PlusSound();
        Assert.Equal("Sound 1", m.sound.sound.text);
        // One step up sets 0.1 on source 1 as well as the label.
        Assert.Equal(0.1f, m.audio.GetComponents<AudioSource>()[1].volume);
    }

    [Fact]
    public void LanguageChangesTheLabelsAndIsRemembered() {
        MenuScene m = new MenuScene();
        Scenes.Run(0.05f);
        m.sound.MinusMusic();
        Assert.Equal("Music " + m.sound.musicLevel, m.sound.music.text);
        m.menu.ChangeLanguage(1);
        m.sound.MinusMusic();
        Assert.Equal("Музыка " + m.sound.musicLevel, m.sound.musicBack.text);
        Assert.Equal(1, PlayerPrefs.GetInt("language"));
        m.menu.LoadLocalizedText("missing.json");
        // A file that does not exist leaves the Russian texts in place.
        m.sound.MinusMusic();
        Assert.StartsWith("Музыка", m.sound.music.text);
    }

    [Fact]
    public void AwakeLoadsTheRememberedLanguageAndUnknownKeysComeBack() {
        PlayerPrefs.SetInt("language", 1);
        new MenuScene();
        // The saved language is in effect on construction, before any frame; a key with no entry
        // returns itself.
        Assert.Equal("Звук", LocalizationManager.instance.GetLocalizedValue("sound_button"));
        Assert.Equal("quit_button", LocalizationManager.instance.GetLocalizedValue("quit_button"));
    }
}
