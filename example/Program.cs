// The start: does the engine's part for the menu and a level, sends what a touch, physics and the
// animations would, and prints what the game's classes computed.
using System;
using CnControls;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;

// Volumes saved by an earlier session.
PlayerPrefs.SetFloat("music", 0.5f);
PlayerPrefs.SetFloat("sound", 0.5f);

// The constructor adds and wakes each menu object; Run(2) then plays about 40 frames of 0.05 s,
// the first calling each Start before any Update.
MenuScene m = new MenuScene();
Scenes.Run(2);
m.sound.PlusMusic();
m.sound.MinusSound();
Console.WriteLine($"Menu: '{m.sound.music.text}' '{m.sound.sound.text}', saved music {PlayerPrefs.GetFloat("music"):F1} sound {PlayerPrefs.GetFloat("sound"):F1}");
m.menu.ChangeLanguage(1);
m.sound.PlusMusic();
Console.WriteLine($"Language 1: '{m.sound.music.text}', saved music {PlayerPrefs.GetFloat("music"):F1}");
m.menu.ShowAchievements();
// Social.localUser asks the active platform; if no platform was activated, it is a local user who
// is never signed in.
Console.WriteLine($"Signed in: {Social.localUser.authenticated}, achievements shown: {PlayGamesPlatform.Instance.achievementsShown}");
m.menu.StartGame();
Console.WriteLine($"Scene asked for: {SceneManager.loaded}");

LevelScene l = new LevelScene(1);
Scenes.Run(0.5f);
l.player.gameObject.SendMessage("StartDay");
Walk(new Vector3(3, 0, 0));
// GetButton reads this set, so Jump is held for the two frames of Run(0.1f) and released when the
// set is cleared.
CnInputManager.buttons.Add("Jump");
Scenes.Run(0.1f);
CnInputManager.buttons.Clear();
Console.WriteLine($"Daylight {l.game.cDayTime:F1} s, poles left {l.game.poleCount}, banner loaded {l.ads.bannerLoaded}");

Walk(l.trackerItem.transform.position);
l.player.gameObject.SendMessage("OnTriggerEnter", l.trackerItem.GetComponent<Collider>());
Scenes.Run(0.1f);
Console.WriteLine($"Tracker intensity {UnityEngine.Object.FindObjectOfType<Tracker>().GetComponent<Animator>().GetFloat("Intensity"):F3} at {Vector3.Distance(l.player.transform.position, l.deer.transform.position):F2} from the deer");

Walk(l.deer.transform.position);
l.player.gameObject.SendMessage("OnCollisionEnter", new Collision(l.deer.gameObject));
l.deer.gameObject.SendMessage("OnCollisionEnter", new Collision(l.player.gameObject));
Walk(l.carriage.transform.position);
Console.WriteLine($"Deer following, {Vector3.Distance(l.player.transform.position, l.deer.transform.position):F2} from the player; daylight {l.game.cDayTime:F1} s");
l.player.gameObject.SendMessage("OnCollisionEnter", new Collision(l.carriage.gameObject));
Scenes.Run(1.5f);
Console.WriteLine($"Level complete: scene loaded {SceneManager.loaded}, interstitials shown {InterstitialAd.shown}, banners left {BannerView.live.Count}");

// The stick points at the target, relative to the camera, until the player is near it.
void Walk(Vector3 target) {
    // At most 1000 frames of 0.05 s, 50 s of game time; the walk ends once the player is within
    // 0.8 of the target.
    for (int i = 0; i < 1000 && Vector3.Distance(l.player.transform.position, target) > 0.8f; i++) {
        Vector3 d = target - l.player.transform.position;
        Transform cam = Camera.main.transform;
        // The offset is projected on the camera's right and up in the ground plane and divided by
        // its length; with LevelScene's camera turned 90 degrees about x, up is (0, 0, 1), so an
        // offset of (3, 0, 0) gives Horizontal 3/3 = 1 and Vertical 0.
        CnInputManager.axes["Horizontal"] = (d.x * cam.right.x + d.z * cam.right.z) / d.magnitude;
        CnInputManager.axes["Vertical"] = (d.x * cam.up.x + d.z * cam.up.z) / d.magnitude;
        Engine.Frame(0.05f);
    }
    CnInputManager.axes.Clear();
}
