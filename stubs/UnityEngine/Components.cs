// Stand-in for the Unity engine's built-in components (Camera, Animator, AudioSource, Rigidbody,
// Collider), AudioClip, Collision, UI.Text and Social. There is no renderer, sound or physics:
// each keeps what it was told, for the host to read, and the host sends what physics would.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {

    public class Camera : Component {
        public float fieldOfView = 60;

        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Animator : Component {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public void SetFloat(string name, float value) => floats[name] = value;

        // A trigger reads back as a bool that is true once set.
        public void SetTrigger(string name) => bools[name] = true;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0;
    }

    // A blank placeholder clip of a given length.
    public class AudioClip : Object {
        public float length;
    }

    public class AudioSource : Component {
        public AudioClip clip;
        public bool loop, playOnAwake, isPlaying;
        // The clip last started, by Play or PlayOneShot.
        public AudioClip played;
        float vol = 1;

        public float volume { get => vol; set => vol = Math.Clamp(value, 0, 1); }

        public void Play() {
            isPlaying = true;
            played = clip;
        }

        public void Stop() {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip oneShot, float volumeScale) {
            played = oneShot;
        }
    }

    public class Rigidbody : Component {
        public Vector3 velocity;
    }

    public class Collider : Component {
    }

    public class Collision {
        public GameObject gameObject { get; }

        public Collision(GameObject other) {
            gameObject = other;
        }
    }

    public static class Social {
        static ISocialPlatform active;

        // Before a platform is activated, a local user who is not signed in.
        public static ISocialPlatform Active { get => active ?? (active = new Local()); set => active = value; }
        public static ILocalUser localUser => Active.localUser;

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
            Active.ReportProgress(achievementID, progress, callback);
        }

        class Local : ISocialPlatform, ILocalUser {
            public ILocalUser localUser => this;
            public bool authenticated => false;
            public void Authenticate(Action<bool> callback) => callback(false);
            public void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback(false);
        }
    }
}

namespace UnityEngine.SocialPlatforms {

    public interface ILocalUser {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
    }
}

namespace UnityEngine.UI {

    public class Text : Component {
        public string text;
    }
}
