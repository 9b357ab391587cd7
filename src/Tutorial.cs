/*
 * Steps through tutorial pages, each shown as a landscape and a portrait object with the same
 * index. Start shows page 0, and nextTutorial moves by the given step. Moving past either end
 * sends an analytics event and loads nextScene. Back buttons stay hidden on page 0 unless
 * nextScene is the menu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

public class Tutorial : MonoBehaviour {

    public string nextScene;

    public GameObject[] tutorialsLand;
    public GameObject[] tutorialsPort;

    public GameObject[] backButtons;

    private int tutorialNumber;
    private int tutorialCount;

    private float levelStart;

	void Start () {
        levelStart = Time.time;
        // The count comes from the landscape array, so the portrait array needs at least as many
        // pages.
        tutorialCount = tutorialsLand.Length;
        Initial();
	}

    void Initial () {
        TurnOnOff(0, true);
        for (int i = 1; i < tutorialCount; i++) {
            TurnOnOff(i, false);
        }

        if(nextScene != "menu") {
            for (int i = 0; i < backButtons.Length; i++) {
                backButtons[i].SetActive(false);
            }
        }
	}

    void TurnOnOff (int i, bool state) {
        tutorialsLand[i].SetActive(state);
        tutorialsPort[i].SetActive(state);
    }

    public void nextTutorial (int i) {
        TurnOnOff(tutorialNumber, false);
        tutorialNumber += i;
        // With three pages, page 2 plus 1 gives 3, which is out of range, so the next scene loads.
        // Page 0 minus 1 also leaves the tutorial.
        if (tutorialNumber < tutorialCount && tutorialNumber >= 0) {
            TurnOnOff(tutorialNumber, true);
        }
        else {
            NextLevel();
        }

        if (tutorialNumber == 0) {
            if (nextScene != "menu") {
                for (int i2 = 0; i2 < backButtons.Length; i2++) {
                    backButtons[i2].SetActive(false);
                }
            }
        }
        else {
            for (int i2 = 0; i2 < backButtons.Length; i2++) {
                backButtons[i2].SetActive(true);
            }
        }
    }

    void NextLevel() {
        string eventName = "tutorialCompleted";
        var properties = new Dictionary<string, object>
            {
                { "inGameTime", Time.time - levelStart },
                { "scene", nextScene }
            };
        Analytics.CustomEvent(eventName, properties);

        // The completion flag is stored only when the tutorial leads to a scene other than the
        // menu.
        if (nextScene != "menu") {
            PlayerPrefs.SetInt("tutorialCompleted", 1);
            PlayerPrefs.Save();
        }

        SceneManager.LoadScene(nextScene);
    }
}
