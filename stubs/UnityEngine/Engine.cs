// Stand-in for the Unity engine's player loop and services (Time, Screen, PlayerPrefs,
// Application, Debug, JsonUtility, SceneManager, Analytics). Engine is the host's entry: it runs
// one frame with a given delta time and resets the engine between runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine {

    public static class Engine {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static List<Action> later = new List<Action>();

        // Runs on the next frame, as a service's answer does.
        internal static void Later(Action action) {
            later.Add(action);
        }

        static IEnumerable<MonoBehaviour> Running() {
            return objects.Where(o => o.active).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => !b.destroyed).ToList();
        }

        public static void Frame(float deltaTime) {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<Action> answers = later;
            later = new List<Action>();
            answers.ForEach(a => a());
            foreach (MonoBehaviour b in Running().Where(b => !b.started)) {
                b.started = true;
                b.Call("Start");
            }
            foreach (MonoBehaviour b in Running().Where(b => b.started)) {
                b.Call("Update");
            }
            foreach (MonoBehaviour b in Running()) {
                b.RunDue();
            }
            foreach (MonoBehaviour b in Running()) {
                b.Call("LateUpdate");
            }
        }

        public static void Reset() {
            objects.ToList().ForEach(Object.Destroy);
            later.Clear();
            Time.time = 0;
            PlayerPrefs.prefs.Clear();
            Screen.orientation = ScreenOrientation.LandscapeLeft;
            Social.Active = null;
            Application.openedURL = null;
            SceneManagement.SceneManager.loaded = null;
            Analytics.Analytics.events.Clear();
        }
    }

    public static class Time {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }
    }

    public class HideInInspector : Attribute {
    }

    public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }

    public static class Screen {
        // The host sets it, as the device would.
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
    }

    // Kept in memory for the run.
    public static class PlayerPrefs {
        internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static float GetFloat(string key) => prefs.TryGetValue(key, out object v) ? (float)v : 0;
        public static int GetInt(string key) => prefs.TryGetValue(key, out object v) ? (int)v : 0;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void SetInt(string key, int value) => prefs[key] = value;

        public static void Save() {
        }
    }

    public static class Application {
        // The last address opened, kept for the host to read.
        public static string openedURL;

        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        public static void OpenURL(string url) {
            openedURL = url;
        }
    }

    public static class JsonUtility {
        public static T FromJson<T>(string json) {
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }
}

namespace UnityEngine.SceneManagement {

    // The scenes are not written: a load drops the objects not kept and records the scene asked
    // for, and the host builds it.
    public static class SceneManager {
        public static string loaded;

        public static void LoadScene(string sceneName) {
            Engine.objects.Where(o => !o.kept).ToList().ForEach(Object.Destroy);
            loaded = sceneName;
        }
    }
}

namespace UnityEngine.Analytics {

    public static class Analytics {
        // The events sent, kept for the host to read.
        public static readonly List<(string name, IDictionary<string, object> data)> events = new List<(string, IDictionary<string, object>)>();

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) {
            events.Add((customEventName, eventData));
        }
    }
}
