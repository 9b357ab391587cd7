/*
 * Runs the main menu. Start activates the Play Games platform, logs in if needed and starts the
 * menu theme. Public methods load scenes, open achievements, change language or load localized
 * text. Update hides the purchase buttons once the purchase flag is set and switches between
 * layouts to follow screen orientation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.Analytics;

public class MainMenuScript : MonoBehaviour {

    public GameObject landscape;
    public GameObject portrait;

    public GameObject[] purchaseButtons;

	void Start () {
        PlayGamesPlatform.Activate();
        if (!Social.localUser.authenticated) {
            Login();
        }

        Audio.instance.MenuTheme();
	}

    public void StartGame() {
        SceneManager.LoadScene("intro");
    }

    public void Tutorial() {
        SceneManager.LoadScene("tutorial_from_menu");
    }

    public void Login() {
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Debug.Log("Login sucess");
            }
            else
            {
                Debug.Log("Login failed");
            }
        });
    }

    public void ChangeLanguage(int i) {
        LocalizationManager.instance.ChangeLanguage(i);
    }

    public void ShowAchievements() {
        // Without a signed-in user the achievements screen is not shown. A login is attempted
        // instead, and the call has to be repeated after it succeeds.
        if (Social.localUser.authenticated) {
            ((PlayGamesPlatform)Social.Active).ShowAchievementsUI();
        }
        else {
            Login();
        }
    }

    public void RateOurApp() {
        Application.OpenURL("market://details?id=com.TelreNias.LostInSnow");
    }

    public void LoadLocalizedText(string fileName) {
        LocalizationManager.instance.LoadLocalizedText(fileName);
    }

    private void Landscape() {
        landscape.SetActive(true);
        portrait.SetActive(false);
    }

    private void Portrait() {
        landscape.SetActive(false);
        portrait.SetActive(true);
    }

	void Update () {
        // Only the first button is checked, so once they are hidden the loop does not run again on
        // later frames.
        if (Purchaser.instance.itemBought && purchaseButtons[0].activeSelf) {
            foreach (GameObject go in purchaseButtons) {
                go.SetActive(false);
            }
        }

        // Any orientation other than the two landscape ones, including portrait upside down,
        // selects the portrait layout.
        if(Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight) {
            if (!landscape.activeSelf) {

                Landscape();
            }
        }
        else {
            if (!portrait.activeSelf) {

                Portrait();
            }
        }
    }
}
