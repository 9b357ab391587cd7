using CnControls;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a fresh engine; tests share its state, so they run one at a time.
public abstract class EngineTest {
    protected EngineTest() {
        Engine.Reset();
        CnInputManager.axes.Clear();
        CnInputManager.buttons.Clear();
        BannerView.live.Clear();
        InterstitialAd.shown = 0;
        RewardBasedVideoAd.Instance.closedEarly = false;
    }

    // A level whose day has started, as the intro's animation event starts it.
    protected static LevelScene Level(bool start = true) {
        LevelScene l = new LevelScene();
        Scenes.Run(0.05f);
        if (start) {
            l.player.gameObject.SendMessage("StartDay");
        }
        return l;
    }

    protected static GameObject At(float x, float z) {
        GameObject go = new GameObject();
        go.transform.position = new Vector3(x, 0, z);
        return go;
    }

    protected static void Stick(float horizontal, float vertical) {
        CnInputManager.axes["Horizontal"] = horizontal;
        CnInputManager.axes["Vertical"] = vertical;
    }

    // Presses the action button for one frame, after the time between actions.
    protected static void Press() {
        Scenes.Run(0.5f);
        CnInputManager.buttons.Add("Jump");
        Engine.Frame(0.05f);
        CnInputManager.buttons.Clear();
    }

    protected static void Touch(Component a, Component b) {
        a.gameObject.SendMessage("OnCollisionEnter", new Collision(b.gameObject));
    }
}
