using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Persistent singleton holding the texts of the chosen language, loaded from StreamingAssets.
/// </summary>
public class LocalizationManager : MonoBehaviour {

    // File names under StreamingAssets, one per language; the first is the default.
    public string[] languageFiles;

    private Dictionary<string, string> localizedText = new Dictionary<string, string>();

    public static LocalizationManager instance = null;

    void Awake() {
        if (instance != null && instance != this) {
            Destroy(gameObject);
            return;
        }
        else {
            instance = this;
        }

        DontDestroyOnLoad(gameObject);

        LoadLocalizedText(languageFiles[PlayerPrefs.GetInt("language")]);
    }

    public void ChangeLanguage(int i) {
        PlayerPrefs.SetInt("language", i);
        PlayerPrefs.Save();
        LoadLocalizedText(languageFiles[i]);
    }

    /// <summary>
    /// A missing file is logged and the current texts stay.
    /// </summary>
    public void LoadLocalizedText(string fileName) {
        string filePath = Path.Combine(Application.streamingAssetsPath, fileName);
        if (!File.Exists(filePath)) {
            Debug.Log("Cannot find file " + filePath);
            return;
        }
        LocalizationData data = JsonUtility.FromJson<LocalizationData>(File.ReadAllText(filePath));
        localizedText = new Dictionary<string, string>();
        foreach (LocalizationItem item in data.items) {
            localizedText[item.key] = item.value;
        }
    }

    // An unknown key gives the key back.
    public string GetLocalizedValue(string key) {
        string result;
        return localizedText.TryGetValue(key, out result) ? result : key;
    }
}
