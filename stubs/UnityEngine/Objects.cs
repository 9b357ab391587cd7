// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform,
// MonoBehaviour): only what the game's scripts call. Engine.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

    public class Object {
        public string name;
        internal bool destroyed;

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }

        // OnDestroy runs once, before the object is gone.
        public static void Destroy(Object obj) {
            // The object is marked destroyed and removed at once, whereas Unity defers destruction
            // until after the current Update loop.
            if (obj is GameObject go) {
                go.components.OfType<MonoBehaviour>().Where(b => !b.destroyed).ToList().ForEach(b => b.Call("OnDestroy"));
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
                Engine.objects.Remove(go);
            }
            else if (obj is Component c) {
                if (!c.destroyed && c is MonoBehaviour behaviour) {
                    behaviour.Call("OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        public static void DontDestroyOnLoad(Object target) {
            ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
        }

        // A copy of the object with its components and their public fields; each copy's Awake runs
        // once all its fields are set. The host keeps prefabs inactive, and a copy is in play.
        public static GameObject Instantiate(GameObject original) {
            return Instantiate(original, original.transform.position, original.transform.rotation);
        }

        public static T FindObjectOfType<T>() where T : Component {
            return Engine.objects.Where(o => o.active).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
            GameObject copy = new GameObject(original.name) { tag = original.tag, active = false };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component c in original.components.Where(c => !(c is Transform))) {
                Component added = copy.AddComponent(c.GetType());
                // Only public instance fields are copied, and references keep pointing where they
                // did; Unity also copies serialized non-public fields and redirects references
                // into the original's hierarchy to the copy.
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
                    f.SetValue(added, f.GetValue(c));
                }
            }
            copy.SetActive(true);
            return copy;
        }
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        internal bool active = true, kept;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf => active;

        public GameObject(string name = "GameObject") {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public void SetActive(bool value) {
            active = value;
            if (value) {
                foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) {
                    b.Wake();
                }
            }
        }

        public T GetComponent<T>() where T : Component {
            return components.OfType<T>().FirstOrDefault(c => !c.destroyed);
        }

        public T AddComponent<T>() where T : Component {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type) {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (active && c is MonoBehaviour b) {
                b.Wake();
            }
            return c;
        }

        public static GameObject FindWithTag(string tag) {
            // A tag no object has gives null whether or not it is defined, while Unity throws for
            // a tag that is not defined.
            return Engine.objects.FirstOrDefault(o => o.active && o.tag == tag);
        }

        // Calls the named method on every script of an active object, as physics, animation events
        // and the host do.
        public void SendMessage(string methodName, object value = null) {
            if (destroyed || !active) {
                return;
            }
            // A name no script has is skipped silently, unlike Unity, whose default options log an
            // error when there is no receiver.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) {
                MethodInfo m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == (value == null ? 0 : 1));
                m?.Invoke(b, value == null ? null : new[] { value });
            }
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>() where T : Component {
            return gameObject.components.OfType<T>().Where(c => !c.destroyed).ToArray();
        }
    }

    public enum Space { World, Self }

    public class Transform : Component {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        // There is no hierarchy here, so local and world positions are the same.
        public Vector3 localPosition { get => position; set => position = value; }
        public Vector3 right => rotation * new Vector3(1, 0, 0);
        public Vector3 up => rotation * new Vector3(0, 1, 0);

        public void Translate(Vector3 translation, Space relativeTo = Space.Self) {
            position += relativeTo == Space.Self ? rotation * translation : translation;
        }

        public void Rotate(Vector3 eulers) {
            rotation = rotation * Quaternion.Euler(eulers);
        }
    }

    public class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public class MonoBehaviour : Component {
        bool awake;
        internal bool started;
        readonly List<(IEnumerator routine, float resumeAt)> coroutines = new List<(IEnumerator, float)>();
        readonly List<(string method, float at)> invokes = new List<(string, float)>();

        internal void Wake() {
            if (!awake && !destroyed) {
                awake = true;
                Call("Awake");
            }
        }

        internal void Call(string method) {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
        }

        public void StartCoroutine(IEnumerator routine) {
            Resume(routine);
        }

        public void StopAllCoroutines() {
            coroutines.Clear();
        }

        void Resume(IEnumerator routine) {
            if (routine.MoveNext()) {
                float wait = (routine.Current as WaitForSeconds)?.seconds ?? 0;
                coroutines.Add((routine, Time.time + wait));
            }
        }

        public void Invoke(string methodName, float time) {
            invokes.Add((methodName, Time.time + time));
        }

        public void CancelInvoke() {
            invokes.Clear();
        }

        // Runs the invokes and coroutines that are due, after Update.
        internal void RunDue() {
            foreach (var due in invokes.Where(i => i.at <= Time.time).ToList()) {
                invokes.Remove(due);
                Call(due.method);
            }
            foreach (var due in coroutines.Where(c => c.resumeAt <= Time.time).ToList()) {
                if (coroutines.Remove(due)) {
                    Resume(due.routine);
                }
            }
        }
    }
}
