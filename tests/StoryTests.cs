/*
 * Checks scripted scenes: the fox cutscene's walk, pause and stopping and resuming of the game,
 * Deer2's waypoint walk, StartText removing itself, tutorial paging both ways with its analytics
 * event and saved flag, and credits scrolling to the menu.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using Xunit;

public class StoryTests : EngineTest {

    [Fact]
    public void CutsceneWalksTheFoxWithOnePauseAndStopsAndResumesTheGame() {
        Scenes.AddAudio();
        LevelScene l = Level();
        Animator timing = Scenes.Add<Animator>("Untagged");
        GameObject[] points = { At(1, 0), At(1, 1) };
        Cutscene fox = Scenes.Add<Cutscene>("Untagged", c => {
            c.wayPoints = points;
            c.cutsceneTiming = timing;
            c.speed = 2;
            c.delayBeforePoint = 1;
            c.delay = 0.5f;
        }, typeof(Animator), typeof(AudioSource));
        Scenes.Run(0.05f);
        fox.gameObject.SendMessage("StartDay");
        Scenes.Run(0.7f);
        Assert.False(fox.GetComponent<Animator>().GetBool("IsMoving"));
        // After 0.7 s the fox stands at the first point, in its pause before the next.
        Assert.True(Vector3.Distance(fox.transform.position, points[0].transform.position) < 0.1f);
        Scenes.Run(1);
        Assert.True(timing.GetBool("cutscene"));
        // A second later it is at the last point and the timing animator's cutscene flag is set.
        Assert.True(Vector3.Distance(fox.transform.position, points[1].transform.position) < 0.1f);
        fox.StartCutscene();
        Assert.False(l.game.gameInProgress);
        fox.FinishCutscene();
        Assert.True(l.game.gameInProgress);
        fox.gameObject.SendMessage("Step");
        Assert.Equal("step", fox.GetComponent<AudioSource>().played.name);
    }

    [Fact]
    public void Deer2WalksItsWaypointsAfterAPauseAndStartTextRemovesItself() {
        GameObject[] points = { At(0, 1), At(1, 1) };
        Deer2 deer = Scenes.Add<Deer2>("Untagged", d => {
            d.wayPoints = points;
            d.speed = 2;
            d.delay = 0.3f;
        }, typeof(Animator), typeof(AudioSource));
        Scenes.Run(0.2f);
        // With a 0.3 s delay the deer is still at the origin after 0.2 s.
        Assert.Equal(Vector3.zero, deer.transform.position);
        Scenes.Run(2);
        // The two 1-unit legs take 1 s at speed 2, so 2 s later it has arrived and stopped.
        Assert.True(Vector3.Distance(deer.transform.position, points[1].transform.position) < 0.1f);
        Assert.False(deer.GetComponent<Animator>().GetBool("IsMoving"));
        StartText text = Scenes.Add<StartText>("Untagged");
        text.gameObject.SendMessage("Destroy");
        // Object's == reports the destroyed StartText as null.
        Assert.True(text == null);
    }

    static Tutorial Tutorial(string nextScene) {
        return Scenes.Add<Tutorial>("Untagged", t => {
            t.nextScene = nextScene;
            t.tutorialsLand = new[] { new GameObject(), new GameObject() };
            t.tutorialsPort = new[] { new GameObject(), new GameObject() };
            t.backButtons = new[] { new GameObject() };
        });
    }

    [Fact]
    public void TutorialPagesBothWaysAndPastTheEndLoadsTheNextSceneWithAnEvent() {
        Tutorial t = Tutorial("level1");
        Scenes.Run(0.05f);
        Assert.False(t.tutorialsPort[1].activeSelf || t.backButtons[0].activeSelf);
        t.nextTutorial(1);
        Assert.True(t.tutorialsLand[1].activeSelf && t.backButtons[0].activeSelf);
        // Forward shows page 1 in both orientations and the back button, and hides page 0.
        Assert.False(t.tutorialsLand[0].activeSelf);
        t.nextTutorial(-1);
        Assert.True(t.tutorialsPort[0].activeSelf && !t.backButtons[0].activeSelf);
        t.nextTutorial(1);
        t.nextTutorial(1);
        // From page 0, two steps forward pass the last of the two pages and load the next scene.
        Assert.Equal("level1", SceneManager.loaded);
        Assert.Equal("tutorialCompleted", Analytics.events[0].name);
        Assert.Equal(1, PlayerPrefs.GetInt("tutorialCompleted"));
    }

    [Fact]
    public void TutorialFromTheMenuKeepsItsBackButtonsAndLeavesBackwardsWithoutTheFlag() {
        Tutorial t = Tutorial("menu");
        Scenes.Run(0.05f);
        // Opened from the menu, the back button shows on the first page, and going back loads
        // "menu" without setting tutorialCompleted.
        Assert.True(t.backButtons[0].activeSelf);
        t.nextTutorial(-1);
        Assert.Equal("menu", SceneManager.loaded);
        Assert.Equal("menu", Analytics.events[0].data["scene"]);
        Assert.False(PlayerPrefs.HasKey("tutorialCompleted"));
    }

    [Fact]
    public void CreditsShowAndScrollUpToTheMenu() {
        Credits credits = Scenes.Add<Credits>("Untagged", c => c.speed = 1000);
        credits.gameObject.SetActive(false);
        StartCredits start = Scenes.Add<StartCredits>("Untagged", s => s.credits = credits.gameObject);
        Scenes.Run(1);
        start.Credits();
        Scenes.Run(2);
        // At speed 1000, 2 s lift the credits about 2000 units; 0.5 s more reach the menu.
        Assert.InRange(credits.transform.localPosition.y, 1900, 2100);
        Assert.Null(SceneManager.loaded);
        Scenes.Run(0.5f);
        Assert.Equal("menu", SceneManager.loaded);
    }
}
