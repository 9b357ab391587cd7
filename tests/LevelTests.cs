/*
 * Plays a level through: the daylight countdown and its reward, stick movement relative to the
 * camera, pooled poles, the tracker's hint, the deer, completion at the carriage, and the camera.
 * Touches and triggers are faked with SendMessage and time is driven by Scenes.Run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : EngineTest {

    [Fact]
    public void DaylightCountsDownToNightAndARewardContinuesTheDay() {
        LevelScene l = Level(false);
        Scenes.Run(1);
        // The day was never started, so a second of frames leaves the full 60.
        Assert.Equal(60, l.game.cDayTime);
        l.player.gameObject.SendMessage("StartDay");
        Scenes.Run(1);
        Assert.True(l.game.gameInProgress && l.game.cDayTime < 60);
        Scenes.Run(60);
        Assert.True(l.game.gameOver);
        Assert.Equal(0, l.game.cDayTime);
        l.game.reward = true;
        Engine.Frame(0.05f);
        Assert.False(l.game.gameOver || l.game.reward);
        // The reward clears gameOver and itself; 59.95 is 60 less the one 0.05 s frame.
        Assert.Equal(59.95f, l.game.cDayTime, 3);
    }

    [Fact]
    public void StickMovesThePlayerAlongTheCameraAfterTheStartDelay() {
        LevelScene l = Level();
        // With the camera not following, its rotation stays as set below, so the stick maps to a
        // fixed world direction.
        l.cameraFollow.speed = l.cameraFollow.acceleration = 0;
        // Seen from above and turned a quarter, the stick's right is the world's -z.
        Camera.main.transform.rotation = Quaternion.Euler(new Vector3(90, 90, 0));
        Stick(1, 0);
        Scenes.Run(0.15f);
        // For the first 0.15 s of input the player has not moved.
        Assert.Equal(Vector3.zero, l.player.transform.position);
        Scenes.Run(1);
        Assert.InRange(l.player.transform.position.z, -2, -1.5f);
        Assert.Equal(0, l.player.transform.position.x, 3);
    }

    [Fact]
    public void MovementKeepsAMinimumSpeedInertiaAndSpeedsUpAtDuskAndStopsAtNight() {
        LevelScene l = Level();
        l.cameraFollow.speed = l.cameraFollow.acceleration = 0;
        Stick(-0.1f, 0.05f);
        Scenes.Run(0.3f);
        Vector3 from = l.player.transform.position;
        Scenes.Run(1);
        Vector3 moved = l.player.transform.position - from;
        // A push of only 0.1 still gives about 0.6 units a second along x, the minimum speed.
        Assert.Equal(-0.6f, moved.x, 1);
        Assert.Equal(0.1f, moved.z, 1);
        Stick(0, 0);
        from = l.player.transform.position;
        Scenes.Run(2);
        // With the stick released the player keeps drifting, 0.27 units over 2 s.
        Assert.Equal(-0.27f, (l.player.transform.position - from).x, 2);
        Scenes.Run(50);
        Stick(1, 0);
        Scenes.Run(0.3f);
        from = l.player.transform.position;
        Scenes.Run(1);
        // 50 s later, at dusk, a full push gives about 3 units a second.
        Assert.Equal(3, (l.player.transform.position - from).x, 1);
        // Counting from StartDay, 0.3 + 1 + 2 + 50 + 0.3 + 1 + 10 = 64.6 s have passed, past the
        // 60 s day, so the player no longer moves.
        Scenes.Run(10);
        from = l.player.transform.position;
        Scenes.Run(1);
        Assert.Equal(from, l.player.transform.position);
    }

    [Fact]
    public void ActionButtonPlacesPooledPolesAndTakesTheNearOneBackOnce() {
        LevelScene l = Level();
        Press();
        GameObject pole = l.game.placedPoles[0];
        Assert.Equal(2, l.game.poleCount);
        // OnTriggerStay marks the pole as near, so the next press takes it back and deactivates
        // it; the press after that reuses the same object.
        l.player.gameObject.SendMessage("OnTriggerStay", pole.GetComponent<Collider>());
        Press();
        Assert.Equal(3, l.game.poleCount);
        Assert.Empty(l.game.placedPoles);
        Assert.False(pole.activeSelf);
        Press();
        Assert.Equal(2, l.game.poleCount);
        Assert.Same(pole, l.game.placedPoles[0]);
        Assert.True(pole.activeSelf);
    }

    [Fact]
    public void AutomaticModeTakesATouchedPoleButNotTheOneJustPlacedAndNoneIsPlacedWhenNoneAreLeft() {
        LevelScene l = Level();
        l.player.pickupPolesOnCollision = true;
        Press();
        Collider pole = l.game.placedPoles[0].GetComponent<Collider>();
        l.player.gameObject.SendMessage("OnTriggerEnter", pole);
        // The pole just placed is entered at once and not taken; only after leaving and entering
        // again is it picked up.
        Assert.Equal(2, l.game.poleCount);
        l.player.gameObject.SendMessage("OnTriggerExit", pole);
        l.player.gameObject.SendMessage("OnTriggerEnter", pole);
        Assert.Equal(3, l.game.poleCount);
        Press();
        Press();
        Press();
        Press();
        // Three presses place all three poles; the fourth finds none and places nothing.
        Assert.Equal(0, l.game.poleCount);
        Assert.Equal(3, l.game.placedPoles.Count);
    }

    [Fact]
    public void TouchingTheTrackerItemMakesATrackerThatHintsTheDeerWhileAlone() {
        LevelScene l = Level(false);
        l.player.transform.position = new Vector3(10, 0, 6);
        l.player.gameObject.SendMessage("OnTriggerEnter", l.trackerItem.GetComponent<Collider>());
        Tracker tracker = Object.FindObjectOfType<Tracker>();
        Assert.Same(l.player.gameObject, tracker.player);
        Assert.Same(l.deer.gameObject, tracker.deer);
        Assert.Equal("tracker", Audio.instance.GetComponents<AudioSource>()[2].played.name);
        Scenes.Run(0.05f);
        Animator hint = tracker.GetComponent<Animator>();
        // With the player at (10, 0, 6) the hint reads 0.25; once the deer is touched the player
        // is not alone and it drops to 0.
        Assert.Equal(0.25f, hint.GetFloat("Intensity"), 3);
        Touch(l.player, l.deer);
        Scenes.Run(0.05f);
        Assert.Equal(0, hint.GetFloat("Intensity"));
    }

    [Fact]
    public void DeerWandersNearItsStartUntilTouchedThenFollowsAndIsFoundOnce() {
        LevelScene l = Level();
        Scenes.Run(8);
        Assert.InRange(l.deer.transform.position.x, 7, 13);
        Assert.InRange(l.deer.transform.position.z, 7, 13);
        Touch(l.player, l.deer);
        Touch(l.deer, l.player);
        Assert.False(l.game.alone);
        AudioSource pickup = Audio.instance.GetComponents<AudioSource>()[2];
        // The first touch plays "deer"; a later touch plays nothing, so the deer is found once.
        Assert.Equal("deer", pickup.played.name);
        pickup.played = null;
        Touch(l.player, l.deer);
        Assert.Null(pickup.played);
        Scenes.Run(10);
        Assert.InRange(Vector3.Distance(l.deer.transform.position, l.player.transform.position), 1, 1.6f);
    }

    [Fact]
    public void StayingAtTheRidingCarriageWithTheDeerCompletesTheLevelOnce() {
        LevelScene l = Level(false);
        Scenes.Run(1);
        // Before StartDay the carriage stays at x 0; one second of day moves it to -0.1.
        Assert.Equal(0, l.carriage.transform.position.x);
        l.player.gameObject.SendMessage("StartDay");
        Scenes.Run(1);
        Assert.Equal(-0.1f, l.carriage.transform.position.x, 2);
        Touch(l.player, l.deer);
        Touch(l.player, l.carriage);
        Scenes.Run(0.9f);
        // At 0.9 s no scene has loaded; by 1.1 s "level2" has, an interstitial was shown, the
        // banner is gone and GameController.instance is destroyed, which Object's == reports as
        // null.
        Assert.Null(SceneManager.loaded);
        Scenes.Run(0.2f);
        Assert.Equal("level2", SceneManager.loaded);
        Assert.Equal(1, GoogleMobileAds.Api.InterstitialAd.shown);
        Assert.Empty(GoogleMobileAds.Api.BannerView.live);
        Assert.True(GameController.instance == null);
    }

    [Fact]
    public void WithoutTheDeerTheCarriageAsksForItAndNoPoleIsPlacedThere() {
        LevelScene l = Level();
        Touch(l.player, l.carriage);
        Press();
        // At the carriage without the deer the animator asks for it, the press places no pole, and
        // 2 s more load nothing.
        Assert.True(l.carriage.GetComponent<Animator>().GetBool("deerNeeded"));
        Assert.Equal(3, l.game.poleCount);
        Scenes.Run(2);
        Assert.Null(SceneManager.loaded);
    }

    [Fact]
    public void CameraFollowsAndTurnsDuringPlayAndPortraitDoublesItsFieldOfView() {
        LevelScene l = Level();
        Vector3 right = Camera.main.transform.right;
        l.player.transform.position = new Vector3(3, 0, 0);
        Scenes.Run(1);
        Assert.NotEqual(right, Camera.main.transform.right);
        Assert.Equal(1.2f, Vector3.Distance(Camera.main.transform.position, l.player.transform.position), 3);
        Screen.orientation = ScreenOrientation.Portrait;
        Engine.Frame(0.05f);
        // Portrait doubles the landscape field of view, 60 to 120.
        Assert.Equal(120, Camera.main.fieldOfView);
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Engine.Frame(0.05f);
        Assert.Equal(60, Camera.main.fieldOfView);
    }
}
