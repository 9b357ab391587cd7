/*
 * Keeps the music and sound volumes in PlayerPrefs and passes them to the audio object. Start
 * loads each value or stores a default of 0.9. The plus and minus buttons move a value by 0.1
 * between 0 and 0.9 and relabel its two text fields with a localized name and a level. They then
 * save and apply the values.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class SoundSettings : MonoBehaviour {

    private float musicVolume;
    private float soundVolume;

    [HideInInspector]
    public int musicLevel;
    [HideInInspector]
    public int soundLevel;

    public Text music;
    public Text musicBack;
    public Text sound;
    public Text soundBack;

	void Start () {
		if(PlayerPrefs.HasKey("music")) {
            musicVolume = PlayerPrefs.GetFloat("music");
        }
        else {
            PlayerPrefs.SetFloat("music", 0.9f);
            musicVolume = 0.9f;
        }
        if (PlayerPrefs.HasKey("sound")) {
            soundVolume = PlayerPrefs.GetFloat("sound");
        }
        else {
            PlayerPrefs.SetFloat("sound", 0.9f);
            soundVolume = 0.9f;
        }

        // Levels truncate volume times ten, so a stored 0.9 gives level 9 and 0.05 gives 0.
        musicLevel = (int)(musicVolume * 10);
        soundLevel = (int)(soundVolume * 10);

        PlayerPrefs.Save();

        ApplyParams();
    }

    private void ApplyParams() {
        // Nothing is saved or applied without the audio object, so changes made then stay only in
        // these fields.
        if(Audio.instance != null) {
            PlayerPrefs.SetFloat("music", musicVolume);
            PlayerPrefs.SetFloat("sound", soundVolume);
            PlayerPrefs.Save();
            Audio.instance.ChangeMusicVolume(musicVolume);
            Audio.instance.ChangeSoundVolume(soundVolume);
        }
    }

    private void SetLevel(float vol, string type) {
        int level = (int)(vol * 10);
        string text = LocalizationManager.instance.GetLocalizedValue(type + "_button") + " " + level;
        if(type == "music") {
            musicLevel = level;
            music.text = text;
            musicBack.text = text;
        }
        else {
            soundLevel = level;
            sound.text = text;
            soundBack.text = text;
        }
    }

    public void PlusMusic() {
        if(musicVolume < 0.9f) {
            musicVolume += 0.1f;
            SetLevel(musicVolume, "music");
        }
        // Clicks at the limit still call ApplyParams, which rewrites and reapplies the unchanged
        // values.
        ApplyParams();
    }

    public void MinusMusic() {
        if (musicVolume >= 0.1f) {
            musicVolume -= 0.1f;
            // Repeated 0.1 steps leave float remainders, so anything below 0.01 is snapped to
            // exactly 0.
            if (musicVolume < 0.01f) {
                musicVolume = 0;
            }
            SetLevel(musicVolume, "music");
        }
        ApplyParams();
    }

    public void PlusSound() {
        if (soundVolume < 0.9f) {
            soundVolume += 0.1f;
            SetLevel(soundVolume, "sound");
        }
        ApplyParams();
    }

    public void MinusSound() {
        if (soundVolume >= 0.1f) {
            soundVolume -= 0.1f;
            if (soundVolume < 0.01f) {
                soundVolume = 0;
            }
            SetLevel(soundVolume, "sound");
        }
        ApplyParams();
    }
}
