using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The level's rules: daylight, poles to carry, the tracker, the deer and the end of the level.
/// </summary>
public class GameController : MonoBehaviour {

    // Length of the day in seconds; cDayTime counts down from it.
    public float dayTime;
    public float increaseSpeedTime;
    [HideInInspector]
    public float cDayTime;

    public int poleCount;
    [HideInInspector]
    public List<GameObject> placedPoles = new List<GameObject>();

    public GameObject trackerPrefab;

    public int level;
    public string nextScene;

    [HideInInspector]
    public bool gameInProgress;
    [HideInInspector]
    public bool gameOver;
    [HideInInspector]
    public bool pause;
    [HideInInspector]
    public bool alone = true;
    [HideInInspector]
    public bool reward;

    private bool completed;

    public static GameController instance = null;

    void Awake() {
        instance = this;
        cDayTime = dayTime;
    }

    void Start() {
        Audio.instance.LevelTheme(level);
        if (Ads.instance != null) {
            Ads.instance.RequestBanner();
            Ads.instance.RequestAd();
        }
    }

    public void StartDay() {
        gameInProgress = true;
    }

    void Update() {
        // A rewarded video continues the day that night ended.
        if (reward) {
            reward = false;
            gameOver = false;
            cDayTime = dayTime;
        }
        if (gameInProgress && !gameOver && !pause) {
            cDayTime -= Time.deltaTime;
            if (cDayTime <= 0) {
                cDayTime = 0;
                gameOver = true;
            }
        }
    }

    public void PlacePole() {
        poleCount--;
    }

    public void TakePole() {
        poleCount++;
    }

    public void FoundDeer() {
        alone = false;
    }

    public void CreateTracker() {
        GameObject tracker = Instantiate(trackerPrefab);
        tracker.GetComponent<Tracker>().SetObjects(GameObject.FindWithTag("Player"), GameObject.FindWithTag("Deer"));
    }

    /// <summary>
    /// Called every frame while the player, the deer and the carriage are together; only the
    /// first call completes the level.
    /// </summary>
    public void AllTogether() {
        if (completed) {
            return;
        }
        completed = true;
        gameInProgress = false;
        if (Ads.instance != null) {
            Ads.instance.ShowAd();
            Ads.instance.HideBanner();
        }
        SceneManager.LoadScene(nextScene);
    }
}
