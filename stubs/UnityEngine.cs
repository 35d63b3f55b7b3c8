// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement), written
// from the calls of the game's scripts and of the console host, not from Unity's source. It keeps
// objects, behaviours, frames, timers, coroutines, scenes, keys and PlayerPrefs in plain C#; there
// is no physics, rendering or sound. EngineLoop.Frame, Input.PressKey/ReleaseKey and
// SceneManager.sceneBuilder are the stand-in's hooks for the host, which does the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal readonly int scene = SceneManager.generation;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            SceneManager.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        /// <summary>
        /// Only the flag changes here; Unity also sends OnEnable or OnDisable to the object's
        /// behaviours.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            // Awake runs here even on an inactive object, or is deferred only to the end of a
            // scene build; Unity delays Awake until the object is first active.
            if (component is MonoBehaviour behaviour) EngineLoop.Awake(behaviour);
            return component;
        }

        public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() where T : class { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>() where T : class
        {
            return GetComponent<T>() ?? SceneManager.objects.Where(o => o.transform.parent == transform)
                .Select(o => o.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        /// <summary>
        /// Checks only this object's own flag, so a child of a hidden parent is still found;
        /// Unity's Find skips objects that are inactive in the hierarchy.
        /// </summary>
        public static GameObject Find(string name) { return SceneManager.objects.FirstOrDefault(o => o.active && o.name == name); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time) { EngineLoop.Schedule(this, methodName, time, 0); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineLoop.Schedule(this, methodName, time, repeatRate); }
        public void StartCoroutine(IEnumerator routine) { EngineLoop.Step(this, routine); }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            // World position is the parent's position plus the local offset, ignoring parent
            // rotation and scale; Unity applies both to the offset.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
    }

    // The engine's player loop: the host runs it frame by frame.
    public static class EngineLoop
    {
        class Timer { public MonoBehaviour behaviour; public string method; public float due, rate; }
        static readonly List<Timer> timers = new List<Timer>();
        static List<KeyValuePair<MonoBehaviour, IEnumerator>> nextFrame = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        static List<KeyValuePair<MonoBehaviour, IEnumerator>> endOfFrame = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        static List<MonoBehaviour> awaking;
        internal static AsyncOperation pending;

        public static void Frame(float seconds)
        {
            // A pending load runs all at once at the start of the next frame; Unity's
            // LoadSceneAsync loads over several frames.
            if (pending != null && pending.allowSceneActivation)
            {
                var load = pending;
                pending = null;
                SceneManager.LoadScene(load.sceneName);
            }
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            var resume = nextFrame;
            nextFrame = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
            foreach (var b in Live()) if (!b.started && Running(b)) { b.started = true; Send(b, "Start"); }
            foreach (var b in Live()) if (Running(b)) Send(b, "Update");
            foreach (var t in timers.ToList())
            {
                if (t.due > Time.time || !Current(t.behaviour)) continue;
                if (t.rate > 0) t.due += t.rate; else timers.Remove(t);
                Send(t.behaviour, t.method);
            }
            Resume(resume);
            foreach (var b in Live()) if (Running(b)) Send(b, "LateUpdate");
            var ending = endOfFrame;
            endOfFrame = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
            Resume(ending);
            timers.RemoveAll(t => !Current(t.behaviour));
            Input.Clear();
        }

        static List<MonoBehaviour> Live() { return SceneManager.objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList(); }
        static bool Current(MonoBehaviour b) { return b.gameObject.scene == SceneManager.generation; }
        static bool Running(MonoBehaviour b) { return Current(b) && b.enabled && b.gameObject.activeSelf; }

        // Calls the named message (Start, Update, OnTriggerEnter, an invoked method...) if the behaviour has it.
        public static void Send(MonoBehaviour b, string method, params object[] args)
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null && m.GetParameters().Length == args.Length) m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void Schedule(MonoBehaviour b, string method, float delay, float rate)
        {
            timers.Add(new Timer { behaviour = b, method = method, due = Time.time + delay, rate = rate });
        }

        internal static void Step(MonoBehaviour b, IEnumerator routine)
        {
            // Any yielded value other than WaitForEndOfFrame, including another IEnumerator,
            // resumes the routine next frame, where Unity runs a yielded IEnumerator to its end
            // first.
            if (!routine.MoveNext()) return;
            (routine.Current is WaitForEndOfFrame ? endOfFrame : nextFrame).Add(new KeyValuePair<MonoBehaviour, IEnumerator>(b, routine));
        }

        static void Resume(List<KeyValuePair<MonoBehaviour, IEnumerator>> routines)
        {
            foreach (var r in routines) if (Current(r.Key)) Step(r.Key, r.Value);
        }

        internal static void Awake(MonoBehaviour b)
        {
            if (awaking != null) awaking.Add(b); else Send(b, "Awake");
        }

        // Builds a scene: the fields of its objects are set before any of them wakes.
        internal static void Build(Action build)
        {
            awaking = new List<MonoBehaviour>();
            build();
            var woken = awaking;
            awaking = null;
            foreach (var b in woken) Send(b, "Awake");
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Mathf
    {
        public static float Round(float f) { return (float)Math.Round(f); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    var v = new Vector3((float)random.NextDouble() * 2 - 1, (float)random.NextDouble() * 2 - 1, (float)random.NextDouble() * 2 - 1);
                    if (v.magnitude <= 1) return v;
                }
            }
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public Vector3 normalized { get { var m = magnitude; return m > 1e-5f ? this * (1 / m) : zero; } }
        public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        // The rotation whose forward (z) axis points along forward, with y as near to up as it can be.
        public static Quaternion LookRotation(Vector3 forward)
        {
            var f = forward.normalized;
            var r = Vector3.Cross(Vector3.up, f).normalized;
            if (f.magnitude == 0) return identity;
            if (r.magnitude == 0) r = new Vector3(1, 0, 0);
            var u = Vector3.Cross(f, r);
            float trace = r.x + u.y + f.z, s;
            if (trace > 0) { s = (float)Math.Sqrt(trace + 1) * 2; return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4); }
            if (r.x > u.y && r.x > f.z) { s = (float)Math.Sqrt(1 + r.x - u.y - f.z) * 2; return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s); }
            if (u.y > f.z) { s = (float)Math.Sqrt(1 + u.y - r.x - f.z) * 2; return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s); }
            s = (float)Math.Sqrt(1 + f.z - r.x - u.y) * 2;
            return new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, s / 4, (r.y - u.x) / s);
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
            if (dot < 0) { b = new Quaternion(-b.x, -b.y, -b.z, -b.w); dot = -dot; }
            float wa = 1 - t, wb = t;
            if (dot < 0.9995f)
            {
                double theta = Math.Acos(dot), sin = Math.Sin(theta);
                wa = (float)(Math.Sin((1 - t) * theta) / sin);
                wb = (float)(Math.Sin(t * theta) / sin);
            }
            var q = new Quaternion(wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
            float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            var t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color black { get { return new Color { a = 1 }; } }
    }

    // Values kept in memory; Save writes them to a file in the working folder, read at the next start.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        /// <summary>
        /// Only int values exist here; Unity's PlayerPrefs also holds float and string values.
        /// </summary>
        static readonly Dictionary<string, int> values = File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void Save() { File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value)); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        /// <summary>
        /// Fixed values; Unity reads both from the project's player settings.
        /// </summary>
        public static string identifier = "com.DefaultCompany.Game";
        public static string companyName = "DefaultCompany";
        public static event Action quitting;

        public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
        public static void Quit() { Console.WriteLine("Quit"); quitting?.Invoke(); }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static void PressKey(KeyCode key) { down.Add(key); }
        public static void ReleaseKey(KeyCode key) { up.Add(key); }
        internal static void Clear() { down.Clear(); up.Clear(); }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            // Checks only the object's flag and tag; Unity's Camera.main also needs the Camera
            // itself to be enabled.
            get { return SceneManager.objects.FirstOrDefault(o => o.activeSelf && o.tag == "MainCamera")?.GetComponent<Camera>(); }
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop; in Unity it turns false when a non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Animation : Behaviour
    {
        string playing;
        /// <summary>
        /// The last name passed to Play counts as playing until the next Play; Unity stops
        /// reporting it once the clip ends.
        /// </summary>
        public void Play(string animation) { playing = animation; }
        public bool IsPlaying(string animation) { return playing == animation; }
    }

    public class Collider : Component { }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public Material sharedMaterial = new Material();
    }

    public enum FullScreenMovieControlMode { Hidden }

    public static class Handheld
    {
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            Console.WriteLine("PlayFullScreenMovie " + path);
        }
    }

    public class AsyncOperation
    {
        internal string sceneName;
        public bool allowSceneActivation = true;
    }

    public class WaitForEndOfFrame { }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Slider : MonoBehaviour
    {
        /// <summary>
        /// A plain field: Unity's Slider clamps the value to its range and calls onValueChanged
        /// when it is set.
        /// </summary>
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        // Stand-in hook: the host gives the builder of a scene's objects, or null for a scene it doesn't have.
        public static Func<string, Action> sceneBuilder;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static int generation;
        static string active;

        public static Scene GetActiveScene() { return new Scene { name = active }; }

        public static void LoadScene(string sceneName)
        {
            var build = sceneBuilder?.Invoke(sceneName);
            if (build == null)
            {
                Debug.Log("Scene '" + sceneName + "' couldn't be loaded: it is not in the build");
                return;
            }
            // The new scene replaces the old one at once, inside this call; Unity's LoadScene
            // finishes on the next frame.
            generation++;
            objects.Clear();
            active = sceneName;
            EngineLoop.Build(build);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return EngineLoop.pending = new AsyncOperation { sceneName = sceneName };
        }
    }
}
