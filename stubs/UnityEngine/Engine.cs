// Stand-in for the Unity engine (not Unity itself): the objects, components, messages, coroutines
// and frame loop that the game's scripts use, plus the few calls a host needs to build scenes, run
// frames and feed input. No renderer, physics or audio output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        internal virtual bool Alive => !destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || !a.Alive, bNull = b is null || !b.Alive;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other && this == other;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// In this stub destruction takes effect at once, and a destroyed component gets no
        /// OnDestroy. Unity delays destruction until the end of the current frame's update and
        /// sends OnDestroy to a destroyed behaviour.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) go.Remove();
            else if (obj is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
        }

        public static void DontDestroyOnLoad(Object obj) => ((obj as Component)?.gameObject ?? (GameObject)obj).kept = true;

        public static Object FindObjectOfType(Type type) =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);

        /// <summary>
        /// The rotation argument is ignored and the clone keeps the original's name, whereas Unity
        /// applies the rotation and appends "(Clone)" to the name. Only a GameObject can be cloned
        /// here.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject clone = ((GameObject)(Object)original).Clone(null);
            clone.transform.position = position;
            return (T)(Object)clone;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true, kept;
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            return c;
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            c.Added();
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject clone = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            clone.transform.parent = parent;
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localScale = transform.localScale;
            clone.transform.eulerAngles = transform.eulerAngles;
            foreach (Component c in components.Where(c => !(c is Transform)))
                clone.Attach(c.Copy());
            foreach (Transform child in transform.children)
                child.gameObject.Clone(clone.transform);
            return clone;
        }

        internal void Remove()
        {
            if (destroyed) return;
            destroyed = true;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().Where(b => b.started).ToList()) b.Send("OnDestroy");
            Engine.objects.Remove(this);
            transform.parent?.children.Remove(transform);
            foreach (Transform child in transform.children.ToList()) child.gameObject.Remove();
        }

        /// <summary>
        /// Only an exact name matches, while Unity's Find also accepts a path of names separated by
        /// slashes.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool started;
        internal override bool Alive => !destroyed && gameObject.Alive;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal virtual void Added() { }

        internal Component Copy()
        {
            Component c = (Component)MemberwiseClone();
            c.started = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) Engine.Wait(this, routine);
        }

        public static void print(object message) => Debug.Log(message);

        internal void Send(string message)
        {
            for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (m != null) { m.Invoke(this, null); return; }
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>The host's side: scenes by name, the frame loop, the input of the next frame.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float until, int frame)> waiting = new List<(MonoBehaviour, IEnumerator, float, int)>();
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string sceneToLoad;
        public static string scene;
        internal static float time;
        static int frame;
        public static bool quit;

        internal static void Wait(MonoBehaviour owner, IEnumerator routine) =>
            waiting.Add((owner, routine, time + (routine.Current is WaitForSeconds w ? w.seconds : 0f), frame));

        /// <summary>Starts from an empty world: no objects, coroutines or input.</summary>
        public static void Clear()
        {
            foreach (GameObject g in objects.ToList()) g.Remove();
            waiting.Clear();
            ClearInput();
            sceneToLoad = scene = null;
            time = 0;
            quit = false;
            Time.timeScale = 1f;
        }

        static void ClearInput()
        {
            Input.touches = new Touch[0];
            Input.key = null;
        }

        /// <summary>The touch (or the key) that the next frame sees.</summary>
        public static void Touch(TouchPhase phase) => Input.touches = new[] { new Touch { phase = phase } };
        public static void Press(KeyCode key) => Input.key = key;

        /// <summary>Builds the named scene at once, as a load would.</summary>
        public static void Load(string name)
        {
            foreach (GameObject g in objects.Where(g => !g.kept && g.transform.parent == null).ToList()) g.Remove();
            scene = name;
            scenes[name]();
        }

        /// <summary>Runs one frame: Awake and Start for new behaviours, Update, coroutines, then a scene load.</summary>
        public static void Frame()
        {
            time += Time.deltaTime;
            frame++;
            List<MonoBehaviour> fresh;
            while ((fresh = Live().Where(b => !b.started).ToList()).Count > 0)
            {
                // Only enabled behaviours get Awake here, while Unity also calls Awake on a
                // disabled script once its object is active.
                foreach (MonoBehaviour b in fresh) if (b.Alive) b.Send("Awake");
                foreach (MonoBehaviour b in fresh) { b.started = true; if (b.Alive) b.Send("Start"); }
            }
            foreach (MonoBehaviour b in Live().ToList())
                if (b.Alive && b.gameObject.activeInHierarchy && b.enabled) b.Send("Update");
            foreach (var w in waiting.ToList())
            {
                if (w.frame == frame || w.until > time + 1e-4f) continue;
                waiting.Remove(w);
                if (w.owner.Alive && w.routine.MoveNext()) Wait(w.owner, w.routine);
            }
            ClearInput();
            if (sceneToLoad != null) { string name = sceneToLoad; sceneToLoad = null; Load(name); }
        }

        static IEnumerable<MonoBehaviour> Live() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled);
    }
}
