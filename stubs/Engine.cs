// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement,
// UnityEngine.Events): objects, components, frames, time, screen, player prefs and resources,
// with only the members the game's scripts call. Nothing is drawn or played; what a player would
// see or hear is written with Debug.Log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (!a || !b) return !a && !b;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object && this == (Object)o; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static GameObject Instantiate(GameObject original) { return original.Copy(); }

        /// <summary>
        /// Here destruction happens at once, and anything that is not a GameObject is ignored.
        /// Unity defers destruction to the end of the current frame, and it removes a component
        /// that is passed to it.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go == null || go.destroyed) return;
            go.transform.SetParent(null);
            go.Kill();
        }

        /// <summary>
        /// Here the cast throws when a component is passed. Unity accepts a component and keeps
        /// that component's GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj) { ((GameObject)obj).keep = true; }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        bool active = true;
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        internal bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Here this only sets the flag. Unity also sends OnEnable or OnDisable to the object's
        /// behaviours.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }

        /// <summary>
        /// Here Awake runs at once, even on an inactive GameObject. Unity waits until the object is
        /// first active.
        /// </summary>
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Engine.Call(c, "Awake");
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
                if (c is T) return c as T;
            return null;
        }

        /// <summary>
        /// Here a method name that no component has is skipped silently. By default Unity logs an
        /// error for a message with no receiver.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (Component c in components.ToArray()) Engine.Call(c, methodName);
        }

        internal GameObject Copy()
        {
            GameObject go = new GameObject(name + "(Clone)");
            go.active = active;
            go.transform.localPosition = transform.localPosition;
            go.transform.localScale = transform.localScale;
            go.transform.sizeDelta = transform.sizeDelta;
            foreach (Component c in components)
            {
                if (c is Transform) continue;
                Component copy = c.CopyFor(go);
                go.components.Add(copy);
                Engine.Call(copy, "Awake");
            }
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Copy().transform.SetParent(go.transform);
            return go;
        }

        internal void Kill()
        {
            destroyed = true;
            Engine.objects.Remove(this);
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Kill();
            foreach (Component c in components)
            {
                c.destroyed = true;
                Engine.invokes.RemoveAll(i => i.target == c);
                Engine.Call(c, "OnDestroy");
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        internal Component CopyFor(GameObject go)
        {
            Component c = (Component)MemberwiseClone();
            c.gameObject = go;
            return c;
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Pending { target = this, method = methodName, due = Time.time + time });
        }

        public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.target == this); }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector2 sizeDelta;

        public Transform parent { get { return parentTransform; } }
        public int childCount { get { return children.Count; } }

        /// <summary>
        /// Here only the parents' positions are added. Unity also applies each parent's rotation
        /// and scale.
        /// </summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void SetParent(Transform p)
        {
            Vector3 world = position;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = p;
            if (p != null) p.children.Add(this);
            position = world;
        }

        /// <summary>
        /// Here this matches only a direct child's exact name. Unity also follows a slash-separated
        /// path into deeper children.
        /// </summary>
        public Transform Find(string n)
        {
            foreach (Transform child in children)
                if (child.gameObject.name == n) return child;
            return null;
        }
    }

    public class RectTransform : Transform { }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator *(float k, Vector2 a) { return new Vector2(k * a.x, k * a.y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
    }

    public static class Screen
    {
        public static int width = 1080, height = 1920;
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
    }

    public enum RuntimePlatform { WindowsPlayer, Android, IPhonePlayer }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
        public static string version = "1.0.0";
        public static string unityVersion = "2019.4";
        public static void OpenURL(string url) { Debug.Log("[Engine] open URL " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogFormat(string format, params object[] args) { Console.WriteLine(format, args); }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        /// <summary>
        /// Values are held only in memory here and are emptied by Engine.Clear, whereas Unity saves
        /// them. Reading a key that was stored with the other type throws on the cast here, whereas
        /// Unity returns the default.
        /// </summary>
        static T Get<T>(string key, T fallback) { object v; return values.TryGetValue(key, out v) ? (T)v : fallback; }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetString(string key, string value) { values[key] = value; }
    }

    public static class Random
    {
        /// <summary>
        /// Here the generator is seeded with 1 and reseeded by Engine.Clear, so every run draws the
        /// same sequence. Unity seeds differently on each run.
        /// </summary>
        internal static System.Random generator = new System.Random(1);
        public static int Range(int min, int max) { return generator.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
    }

    public class TextAsset : Object { public string text; }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public static class Resources
    {
        /// <summary>
        /// Here any Sprite path gives a new sprite, even one with no file. A type other than Sprite
        /// or TextAsset gives null. A missing folder makes Directory.GetFiles throw, whereas Unity
        /// returns null.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(Sprite)) return new Sprite { name = path } as T;
            foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path)), Path.GetFileName(path) + ".*"))
                return new TextAsset { name = path, text = File.ReadAllText(file) } as T;
            return null;
        }
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public void PlayOneShot(AudioClip clip) { if (!mute) Debug.Log("[Engine] play sound " + clip.name); }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    /// <summary>The engine's part, for the example and the tests: frames and a clean start.</summary>
    public static class Engine
    {
        internal class Pending { public MonoBehaviour target; public string method; public float due; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<Action> nextFrame = new List<Action>();

        /// <summary>Runs one frame of the given length: callbacks due, Start, Update, then due Invokes.</summary>
        public static void RunFrame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Action[] callbacks = nextFrame.ToArray();
            nextFrame.Clear();
            foreach (Action a in callbacks) a();
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour) live.Add((MonoBehaviour)c);
            foreach (MonoBehaviour b in live)
                if (!b.started && !b.destroyed) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in live)
                if (!b.destroyed) Call(b, "Update");
            foreach (Pending p in invokes.ToArray())
                if (p.due <= Time.time && invokes.Remove(p)) Call(p.target, p.method);
        }

        public static void RunFrames(int count, float seconds)
        {
            for (int i = 0; i < count; i++) RunFrame(seconds);
        }

        /// <summary>Forgets every object, pending call, saved value and setting.</summary>
        public static void Clear()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) Object.Destroy(go);
            objects.Clear();
            invokes.Clear();
            nextFrame.Clear();
            PlayerPrefs.values.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            Screen.width = 1080;
            Screen.height = 1920;
            Application.platform = RuntimePlatform.WindowsPlayer;
            SceneManagement.SceneManager.active = "";
            Random.generator = new System.Random(1);
            strange.extensions.context.impl.MVCSContext.firstContext = null;
            AnyThinkAds.Api.ATAds.Clear();
            GameServer.Clear();
        }

        internal static void Call(object target, string method)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null) { m.Invoke(target, null); return; }
            }
        }

        internal static void Unload()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.keep && go.transform.parent == null) Object.Destroy(go);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Text : Behaviour { public string text = ""; }

    public class Image : Behaviour { public Sprite sprite; }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        internal static string active = "";

        /// <summary>Leaves the current scene (its objects are destroyed but those kept on load) and makes the named one active; the caller builds its objects.</summary>
        public static void LoadScene(string sceneName)
        {
            // Here the old objects go and the name changes at once. Unity completes a scene load
            // in the next frame.
            Engine.Unload();
            active = sceneName;
            Debug.Log("[Engine] scene " + sceneName + " loaded");
        }

        public static Scene GetActiveScene() { return new Scene { name = active }; }
    }
}
