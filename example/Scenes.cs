// The engine's part: the scenes are not written, so these build their objects with the game's
// classes, blank placeholder clips and art, as the scene files would.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds scene objects the way loading a scene would: each gets its components and field values
/// while inactive, then wakes on activation.
/// </summary>
public static class Scenes {

    // An object with the given components; its fields are set before Awake, as a scene's are.
    public static T Add<T>(string tag, Action<T> set = null, params Type[] others) where T : Component {
        GameObject go = new GameObject(typeof(T).Name) { tag = tag };
        // Inactive while components are added, so no Awake runs before the set callback fills the
        // fields; activating at the end wakes them.
        go.SetActive(false);
        // The extra components are added before T, so they are already on the object when T wakes.
        foreach (Type t in others) {
            go.AddComponent(t);
        }
        T c = go.AddComponent<T>();
        set?.Invoke(c);
        go.SetActive(true);
        return c;
    }

    public static void Run(float seconds, float deltaTime = 0.05f) {
        // The frame count is seconds over deltaTime, rounded up: Run(0.5f) runs about 10 frames,
        // and float steps can add one more.
        for (float t = 0; t < seconds; t += deltaTime) {
            Engine.Frame(deltaTime);
        }
    }

    public static AudioClip Clip(string name) {
        return new AudioClip { name = name, length = 2 };
    }

    // In every scene; the one from the menu is kept and later ones remove themselves.
    public static Audio AddAudio() {
        return Add<Audio>("Untagged", a => {
            a.menuTheme = Clip("menu");
            a.evenLevel = Clip("even");
            a.oddLevel = Clip("odd");
            a.wind = Clip("wind");
            a.pickupDeer = Clip("deer");
            a.pickupTracker = Clip("tracker");
            a.poleOn = Clip("poleOn");
            a.poleOff = Clip("poleOff");
            a.steps = new[] { Clip("step") };
            a.volumeTheme = a.volumeSounds = 0.9f;
            a.playMusic = a.playSounds = true;
        });
    }
}

public class MenuScene {
    public readonly Audio audio;
    public readonly SoundSettings sound;
    public readonly MainMenuScript menu;

    public MenuScene() {
        audio = Scenes.AddAudio();
        // The "language" pref picks the file on Awake: index 0, en.json, when it was never set,
        // since GetInt gives 0 for a missing key.
        Scenes.Add<LocalizationManager>("Untagged", l => l.languageFiles = new[] { "en.json", "ru.json" });
        Scenes.Add<Purchaser>("Untagged");
        sound = Scenes.Add<SoundSettings>("Untagged", s => {
            // These Text objects are built and awake inside the callback, before SoundSettings
            // itself wakes.
            s.music = Scenes.Add<Text>("Untagged");
            s.musicBack = Scenes.Add<Text>("Untagged");
            s.sound = Scenes.Add<Text>("Untagged");
            s.soundBack = Scenes.Add<Text>("Untagged");
        });
        menu = Scenes.Add<MainMenuScript>("Untagged", m => {
            m.landscape = new GameObject("landscape");
            m.portrait = new GameObject("portrait");
            // Only the landscape layout starts active, matching the default LandscapeLeft
            // orientation.
            m.portrait.SetActive(false);
            m.purchaseButtons = new[] { new GameObject("removeAds") };
        });
    }
}

public class LevelScene {
    public readonly GameController game;
    public readonly Interface ui;
    public readonly Ads ads;
    public readonly Movement player;
    public readonly Deer deer;
    public readonly Riding carriage;
    public readonly GameObject trackerItem;
    public readonly CameraFollow cameraFollow;

    public LevelScene(int number = 1) {
        Scenes.AddAudio();
        // The Tracker's object gets an Animator first; this object serves only as the prefab that
        // CreateTracker copies.
        GameObject tracker = Scenes.Add<Tracker>("Untagged", t => t.minimumDistance = 12, typeof(Animator)).gameObject;
        GameObject pole = Scenes.Add<Collider>("Pole").gameObject;
        // Prefabs are not in play; copies of them are.
        tracker.SetActive(false);
        pole.SetActive(false);
        // With number 1, nextScene is "level2"; Awake copies dayTime into cDayTime, so the day
        // starts at 60 s.
        game = Scenes.Add<GameController>("Untagged", g => {
            g.dayTime = 60;
            g.increaseSpeedTime = 10;
            g.poleCount = 3;
            g.trackerPrefab = tracker;
            g.level = number;
            g.nextScene = "level" + (number + 1);
        });
        ui = Scenes.Add<Interface>("Untagged", i => {
            i.panel = new GameObject("panel").transform;
            i.bannerHeight = 50;
            i.loading = new GameObject("loading");
            i.loading.SetActive(false);
        });
        // Non-empty ad unit ids make each load succeed one frame after it is asked for.
        ads = Scenes.Add<Ads>("Untagged", a => {
            a.bannerId = "banner";
            a.interstitialId = "interstitial";
            a.rewardedId = "rewarded";
        });
        Scenes.Add<PoolForPoles>("Untagged", p => p.polePrefab = pole);
        // The Player, Deer and MainCamera tags are what FindWithTag and Camera.main look up, so
        // they must stay as written.
        player = Scenes.Add<Movement>("Player", m => {
            m.speed = 2;
            m.minimumSpeed = 0.3f;
            m.multSpeed = 1.5f;
            m.timeBetweenActions = 0.5f;
            m.inertia = 0.1f;
            m.movementDelay = 0.2f;
            m.rotationSpeed = 5;
        }, typeof(Animator), typeof(Rigidbody), typeof(AudioSource));
        deer = Scenes.Add<Deer>("Deer", d => {
            // Set before Awake, so the deer wakes already at (10, 0, 10).
            d.transform.position = new Vector3(10, 0, 10);
            d.speed = 1.8f;
            d.wanderRadius = 3;
            d.timeBetweenWalking = 1;
            d.rotationSpeed = 3;
            d.inertia = 0.1f;
        }, typeof(Animator), typeof(Rigidbody), typeof(AudioSource));
        carriage = Scenes.Add<Riding>("Carriage", r => r.speed = 0.1f, typeof(Animator));
        // The object tagged Tracker is the pickup at (5, 0, 8); it is separate from the Tracker
        // component's prefab.
        trackerItem = Scenes.Add<Collider>("Tracker", c => c.transform.position = new Vector3(5, 0, 8)).gameObject;
        // The camera looks down on the player.
        cameraFollow = Scenes.Add<CameraFollow>("MainCamera", c => {
            // Turned 90 degrees about x, the camera looks straight down and its up points along
            // world z, which Walk in Program relies on to aim the stick.
            c.transform.rotation = Quaternion.Euler(new Vector3(90, 0, 0));
            c.player = player.gameObject;
            c.speed = 5;
            c.acceleration = 0.5f;
            c.changeDirectionRange = new Vector2(2, 5);
        }, typeof(Camera), typeof(ResizePerspectiveCamera));
    }
}
