// Stand-in for the Unity engine's object model and player loop (UnityEngine.Object, GameObject,
// Component, Transform, MonoBehaviour, coroutines, scenes, Application). Not Unity: a plain host that
// lets the game's scripts run, with only the members that the scripts and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override string ToString() => name;
        internal Object Copy() => (Object)MemberwiseClone();

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Unlike Unity, only a GameObject can be copied here; any other original throws
            // InvalidCastException. The copy also has no children, whereas Unity clones the whole
            // hierarchy.
            GameObject copy = ((GameObject)original).Clone();
            copy.transform.position = position;
            Host.objects.Add(copy);
            Host.Wake(copy);
            return copy;
        }

        /// <summary>
        /// Unity destroys at the end of the frame, removes a Component passed to it and calls
        /// OnDestroy. This stub destroys at once, does nothing for a Component, and calls only
        /// OnDisable.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go && !go.destroyed)
            {
                foreach (Transform child in go.transform.children.ToList()) Destroy(child.gameObject);
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>())
                    if (b.awoken) Host.Call(b, "OnDisable");
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
                Host.objects.Remove(go);
            }
        }

        public static T[] FindObjectsOfType<T>() =>
            Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public Transform transform;
        public string tag = "Untagged";
        public bool activeSelf = true;

        // Created while a scene is being built, the object belongs to that scene; otherwise it is an
        // asset (a prefab), which gets no lifecycle calls.
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (Host.building) Host.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Unlike Unity, changing activity here calls no OnEnable or OnDisable. Scripts are only
        /// woken later by Host.Frame.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity calls Awake and OnEnable as soon as a script is added to an active object;
            // this stub waits for Host to wake it.
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        internal GameObject Clone()
        {
            GameObject copy = (GameObject)Copy();
            copy.name = name + "(Clone)";
            copy.components = components.Select(c => (Component)c.Copy()).ToList();
            foreach (Component c in copy.components) c.gameObject = copy;
            copy.transform = copy.GetComponent<Transform>();
            copy.transform.children = new List<Transform>();
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent;
        internal List<Transform> children = new List<Transform>();
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p)
        {
            // Unity drops the child from its old parent and accepts a null parent. Here the old
            // parent keeps the child in its list, and null throws NullReferenceException.
            parent = p;
            p.children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting this flag only stops the Start and Update calls; unlike Unity, it calls no
        /// OnEnable or OnDisable.
        /// </summary>
        public bool enabled = true;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this, routine = routine };
            Host.Resume(c);
            return c;
        }

        public void StopAllCoroutines() => Host.coroutines.RemoveAll(c => c.owner == this);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
        internal int frame;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android }

    public static class Application
    {
        /// <summary>
        /// This stub always reports Android, whatever machine it runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        /// <summary>A folder in the user's local application data; tests point it elsewhere.</summary>
        public static string persistentDataPath { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "flood-tiles");
        public static void Quit() => Host.quitPending = true;
    }

    public static class JsonUtility
    {
        static readonly System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => System.Text.Json.JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => System.Text.Json.JsonSerializer.Deserialize<T>(json, options);
    }

    /// <summary>
    /// Does the engine's part: holds the live scene, loads scenes, runs frames. Not a Unity API: the
    /// example (the start) and the tests drive the game through it.
    /// </summary>
    public static class Host
    {
        public const float FrameSeconds = 0.1f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static Dictionary<int, Action> scenes;
        internal static bool building, quitPending;
        internal static int pendingScene = -1;
        static int frameCount;
        static double time;
        public static bool closed { get; private set; }

        /// <summary>Starts the game afresh: registers the scene builders and loads scene 0.</summary>
        public static void Boot(Dictionary<int, Action> sceneBuilders)
        {
            scenes = sceneBuilders;
            objects.Clear();
            coroutines.Clear();
            Input.Clear();
            Advertisements.Advertisement.ready = false;
            quitPending = closed = false;
            time = frameCount = 0;
            Directory.CreateDirectory(Application.persistentDataPath);
            Load(0);
        }

        public static void Frame()
        {
            if (closed) return;
            frameCount++;
            foreach (MonoBehaviour b in Live())
                if (!b.started)
                {
                    Wake(b);
                    b.started = true;
                    Call(b, "Start");
                }
            foreach (MonoBehaviour b in Live())
                if (b.started) Call(b, "Update");
            time += FrameSeconds;
            foreach (Coroutine c in coroutines.ToList())
                if (c.owner.destroyed) coroutines.Remove(c);
                else if (c.frame < frameCount && time >= c.resumeAt - 1e-6)
                {
                    coroutines.Remove(c);
                    Resume(c);
                }
            Input.Clear();
            if (pendingScene >= 0) Load(pendingScene);
            if (quitPending)
            {
                Unload();
                closed = true;
            }
        }

        /// <summary>Runs a script's code as the engine does: an exception is printed and play goes on.</summary>
        public static void Run(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException t) e = t.InnerException;
                Console.WriteLine(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
            }
        }

        internal static void Call(MonoBehaviour b, string method)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) Run(() => m.Invoke(b, null));
        }

        internal static void Wake(GameObject go)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) Wake(b);
        }

        static void Wake(MonoBehaviour b)
        {
            if (b.awoken || !b.gameObject.activeInHierarchy) return;
            b.awoken = true;
            Call(b, "Awake");
            if (b.enabled) Call(b, "OnEnable");
        }

        internal static void Resume(Coroutine c)
        {
            Run(() =>
            {
                if (!c.routine.MoveNext()) return;
                c.frame = frameCount;
                c.resumeAt = time + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
                coroutines.Add(c);
            });
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            foreach (GameObject go in objects.ToList())
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                    if (go.activeInHierarchy && b.enabled) yield return b;
        }

        static void Unload()
        {
            foreach (GameObject go in objects.ToList()) Object.Destroy(go);
            coroutines.Clear();
        }

        static void Load(int index)
        {
            pendingScene = -1;
            Unload();
            building = true;
            try { scenes[index](); }
            finally { building = false; }
            foreach (GameObject go in objects.ToList()) Wake(go);
        }
    }

    namespace SceneManagement
    {
        public static class SceneManager
        {
            /// <summary>Takes effect at the end of the frame.</summary>
            public static void LoadScene(int sceneBuildIndex) => Host.pendingScene = sceneBuildIndex;
        }
    }
}
