/*
 * Keeps one persistent audio object across scenes and plays music, a looping wind sound and
 * one-shot effects. Awake adds three AudioSource components: the theme, the wind loop and a source
 * for pickup and pole effects. A theme change fades the volume down in steps, swaps the clip and
 * fades back up to volumeTheme. Each change stops running coroutines first, so fades never
 * overlap. The volume setters update both the stored values and the live sources.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Audio : MonoBehaviour {

    public AudioClip menuTheme;

    public AudioClip evenLevel;
    public AudioClip oddLevel;

    public AudioClip wind;

    public AudioClip pickupDeer;
    public AudioClip pickupTracker;

    public AudioClip poleOn;
    public AudioClip poleOff;

    public AudioClip[] steps;

    public float volumeTheme;
    public float volumeSounds;

    public bool playMusic;
    public bool playSounds;

    private AudioSource theme;

    private AudioSource windSource;
    private AudioSource pickup;

    public static Audio instance = null;
    public static Audio Instance {
        get {
            return instance;
        }
    }

    void Awake() {
        if (instance != null && instance != this) {
            Destroy(gameObject);
            return;
        }
        else {
            instance = this;
        }

        // Only the surviving instance reaches this line, so a single audio object persists through
        // scene loads.
        DontDestroyOnLoad(gameObject);

        theme = AddAudio(true, true, volumeTheme);

        windSource = AddAudio(true, true, volumeSounds);

        Wind();

        pickup = AddAudio(false, true, volumeSounds);
    }

    AudioSource AddAudio(bool loop, bool playAwake, float vol) {
        AudioSource newAudio = gameObject.AddComponent<AudioSource>();
        newAudio.loop = loop;
        newAudio.playOnAwake = playAwake;
        newAudio.volume = vol;
        return newAudio;
    }

    public void ChangeMusicVolume(float vol){
        volumeTheme = vol;
        if(theme != null) {
            theme.volume = vol;
        }
    }
    public void ChangeSoundVolume(float vol){
        volumeSounds = vol;
        if (windSource != null) {
            windSource.volume = vol;
        }
        if (pickup != null) {
            pickup.volume = vol;
        }
    }

    public void MenuTheme() {
        if(menuTheme != null) {
            StopAllCoroutines();
            StartCoroutine(ChangeTrack(theme, menuTheme));
        }
    }

    public void LevelTheme(int i) {
        if(evenLevel != null && oddLevel != null) {
            StopAllCoroutines();
            // Even numbers take evenLevel and odd ones take oddLevel, so 2 picks evenLevel and 3
            // picks oddLevel. A negative odd i gives a remainder of -1, so it also picks oddLevel.
            if (i % 2 == 0) {
                StartCoroutine(ChangeTrack(theme, evenLevel));
            }
            else {
                StartCoroutine(ChangeTrack(theme, oddLevel));
            }
        }
    }

    public void StopMusicTheme() {
        if(theme != null)
            theme.Stop();
    }

    void Start() {

    }

    public void Wind() {
        if(wind != null) { 
            CancelInvoke();
            windSource.clip = wind;
            windSource.Play();
            // The clip is restarted by hand after its length. CancelInvoke runs first so that
            // repeated calls do not stack timers.
            Invoke("Wind", wind.length);
        }
    }

    public void PickUpDeer() {
        if (playSounds) {
            pickup.PlayOneShot(pickupDeer, volumeSounds);
        }
    }

    public void PickupTracker() {
        if (playSounds) {
            pickup.PlayOneShot(pickupTracker, volumeSounds);
        }
    }

    public void PoleOn() {
        if (playSounds) {
            pickup.PlayOneShot(poleOn, volumeSounds);
        }
    }

    public void PoleOff() {
        if (playSounds) {
            pickup.PlayOneShot(poleOff, volumeSounds);
        }
    }

    IEnumerator ChangeTrack(AudioSource audio, AudioClip track) {
        // Steps are 0.05 every 0.1 seconds, so a fade-out from volume 0.9 takes about 18 steps,
        // roughly 1.8 seconds.
        while (audio.volume > 0) {
            audio.volume -= 0.05f;
            yield return new WaitForSeconds(0.1f);
        }
        audio.clip = track;
        audio.Play();
        // The fade-in climbs until it reaches the current volumeTheme, so a volume change made
        // during the fade sets its target.
        while (audio.volume < volumeTheme) {
            audio.volume += 0.05f;
            yield return new WaitForSeconds(0.1f);
        }
    }
}
