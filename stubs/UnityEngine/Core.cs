// Stand-in for the Unity engine: objects, components, scripts, coroutines and scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal virtual bool alive { get { return !destroyed; } }

        // A destroyed object compares as false and as equal to null, as in Unity.
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && o.alive; }
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = ObjectOf(original);
            GameObject copy = source.Copy(null);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.AwakeAll(copy);
            return copy;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0); }

        public static void Destroy(Object obj, float t)
        {
            if (obj) Engine.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // This stub keeps the root of a child object, with everything under it; Unity honours
            // DontDestroyOnLoad only on root objects and warns otherwise.
            ObjectOf(target).transform.root.gameObject.kept = true;
        }

        static GameObject ObjectOf(Object o) { return o is Component ? ((Component)o).gameObject : (GameObject)o; }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool inScene;
        internal bool kept;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            AddComponent<Transform>();
            if (inScene) Engine.objects.Add(this);
        }

        public Transform transform { get { return GetComponent<Transform>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            Attach(c);
            if (!Engine.loading && c is MonoBehaviour) Engine.Awake((MonoBehaviour)c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        /// <summary>A copy of this object, its components and its children, put in the scene.</summary>
        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name);
            copy.tag = tag;
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components)
                if (!(c is Transform)) copy.Attach(c.Clone());
            foreach (Transform child in transform.children.ToList()) child.gameObject.Copy(copy.transform);
            return copy;
        }

        public static GameObject Find(string name) { return Engine.Live().FirstOrDefault(o => o.name == name); }
        public static GameObject FindWithTag(string tag) { return Engine.Live().FirstOrDefault(o => o.tag == tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Live().Where(o => o.tag == tag).ToArray(); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        internal override bool alive { get { return !destroyed && gameObject.alive; } }
        public string tag { get { return gameObject.tag; } }

        public Transform transform { get { return gameObject.transform; } }
        public AudioSource audio { get { return gameObject.audio; } }
        public Collider collider { get { return gameObject.collider; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        internal virtual Component Clone()
        {
            Component c = (Component)MemberwiseClone();
            c.destroyed = false;
            return c;
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        // A child follows its parent's position and rotation.
        public Vector3 position
        {
            // Parent scale is ignored here; in Unity a parent's scale also multiplies the child's
            // local position.
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform == null ? value : parentTransform.rotation.inverse * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : parentTransform.rotation.inverse * value; }
        }

        public Vector3 right { get { return rotation * Vector3.right; } }

        /// <summary>
        /// Only direct children match, by exact name, and destroyed ones are skipped; Unity's
        /// Transform.Find also accepts a '/' path down to deeper descendants.
        /// </summary>
        public Transform Find(string name) { return children.FirstOrDefault(c => c.alive && c.name == name); }
        public Transform FindChild(string name) { return Find(name); }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.Run(this, routine); }
        public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

        internal override Component Clone()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Clone();
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int readyFrame;
        internal float readyTime;
        internal WWW request;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// The player loop that the host drives: frames of 0.02 s, scene loads, pending destroys,
    /// coroutines, and the scripts' messages.
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 0.02f;

        /// <summary>The host prints what happens through this: scenes, sounds, URLs, exceptions.</summary>
        public static Action<string> Print = s => { };
        /// <summary>The host builds the objects of the scene with this index.</summary>
        public static Action<int> BuildScene = i => { };
        public static string[] SceneNames = new string[0];

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<MonoBehaviour> waitingAwake = new List<MonoBehaviour>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static bool loading;
        internal static int frame;
        internal static int pendingLevel = -1;

        public static IEnumerable<GameObject> Live() { return objects.Where(o => o.alive); }

        /// <summary>An object kept out of the scene, as a prefab or an asset is.</summary>
        public static GameObject Prefab(string name) { return new GameObject(name, false); }

        public static void LoadNow(int index)
        {
            pendingLevel = -1;
            foreach (GameObject o in objects.ToList())
                if (!o.transform.root.gameObject.kept) Kill(o);
            Application.loadedLevel = index;
            Application.loadedLevelName = SceneNames[index];
            Print("scene " + index + " " + SceneNames[index]);
            loading = true;
            try { BuildScene(index); }
            finally { loading = false; }
            foreach (GameObject o in objects.ToList()) AwakeAll(o);
        }

        public static void Frame()
        {
            frame++;
            // Time advances exactly 0.02 s per frame, whatever the real time taken; in Unity it
            // follows the real clock.
            Time.time = frame * FrameTime;
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                IEnumerator routine = Send(b, "Start") as IEnumerator;
                if (routine != null) Run(b, routine);
            }
            Physics.Step();
            foreach (MonoBehaviour b in Behaviours()) Send(b, "Update");
            foreach (Coroutine c in routines.ToList())
                if (routines.Contains(c) && frame >= c.readyFrame && Time.time >= c.readyTime - 0.0001f)
                {
                    if (c.request != null) c.request.Wait();
                    Step(c);
                }
            foreach (MonoBehaviour b in Behaviours()) Send(b, "LateUpdate");
            GUI.items.Clear();
            GUI.clickTaken = false;
            foreach (MonoBehaviour b in Behaviours())
            {
                GUI.Reset();
                Send(b, "OnGUI");
            }
            foreach (var d in destroys.Where(d => d.Value <= Time.time + 0.0001f).ToList())
            {
                destroys.Remove(d);
                Kill(d.Key);
            }
            if (pendingLevel >= 0) LoadNow(pendingLevel);
        }

        internal static IEnumerable<MonoBehaviour> Behaviours()
        {
            return Live().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList().Where(b => b.alive);
        }

        internal static void AwakeAll(GameObject o)
        {
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList()) Awake(b);
            foreach (Transform child in o.transform.children.ToList()) AwakeAll(child.gameObject);
        }

        internal static void Awake(MonoBehaviour b)
        {
            if (b.awoken || !b.gameObject.inScene) return;
            b.awoken = true;
            Send(b, "Awake");
        }

        static void Kill(Object o)
        {
            if (o.destroyed) return;
            o.destroyed = true;
            GameObject go = o as GameObject;
            if (ReferenceEquals(go, null)) return;
            objects.Remove(go);
            foreach (Transform child in go.transform.children) Kill(child.gameObject);
        }

        /// <summary>Calls a script's message, if it has one; an exception is printed and the frame goes on.</summary>
        internal static object Send(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo m;
            string key = b.GetType().FullName + "." + message;
            if (!methods.TryGetValue(key, out m))
                methods[key] = m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null || !b.alive) return null;
            try { return m.Invoke(b, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Report(e.InnerException, key); return null; }
        }

        static void Report(Exception e, string where)
        {
            Print("exception " + e.GetType().Name + ": " + e.Message + " (" + where + ")");
        }

        internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            routines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.owner.alive && c.routine.MoveNext(); }
            catch (Exception e) { Report(e, c.owner.GetType().Name + " coroutine"); more = false; }
            if (!more) { routines.Remove(c); return; }
            c.readyFrame = frame + 1;
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            c.readyTime = wait == null ? 0 : Time.time + wait.seconds;
            c.request = c.routine.Current as WWW;
        }
    }

    public static class Time
    {
        public static float time;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed defaults that only the host changes; Unity reports the real screen size.
        /// </summary>
        public static int width = 800;
        public static int height = 480;
        public static int sleepTimeout;
    }

    /// <summary>
    /// Nine languages plus Unknown, in the order of the codes below; Unity's enum has many more
    /// members in another order, so numeric values differ.
    /// </summary>
    public enum SystemLanguage { English, Spanish, Portuguese, Russian, German, French, Italian, Chinese, Japanese, Unknown }

    public static class Application
    {
        public static int loadedLevel;
        public static string loadedLevelName;

        /// <summary>From the system's UI culture; a language with no entry is Unknown.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
                string[] codes = { "en", "es", "pt", "ru", "de", "fr", "it", "zh", "ja" };
                int i = Array.IndexOf(codes, lang);
                return i < 0 ? SystemLanguage.Unknown : (SystemLanguage)i;
            }
        }

        // Takes effect at the end of the frame.
        public static void LoadLevel(int index) { Engine.pendingLevel = index; }
        public static void LoadLevel(string name) { LoadLevel(Array.IndexOf(Engine.SceneNames, name)); }

        /// <summary>
        /// The URL is printed, not opened as in Unity.
        /// </summary>
        public static void OpenURL(string url) { Engine.Print("url " + url); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Only ints, held in memory for this run; Unity's PlayerPrefs persist between runs and
        /// also hold floats and strings.
        /// </summary>
        static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();
        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static int GetInt(string key) { int v; return prefs.TryGetValue(key, out v) ? v : 0; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
    }

    public static class Resources
    {
        /// <summary>The file of that name in the Resources folder beside the game, as a Texture, or null.</summary>
        public static Object Load(string name)
        {
            string folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
            bool found = System.IO.Directory.Exists(folder)
                && System.IO.Directory.GetFiles(folder).Any(f => System.IO.Path.GetFileNameWithoutExtension(f) == name);
            // Any file with that base name in the folder gives a new Texture of that name; Unity
            // loads the asset itself, with its own type, and accepts subfolder paths.
            return found ? new Texture(name) : null;
        }
    }

    public static class SystemInfo
    {
        /// <summary>A stable id of this machine.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                // Derived from the SHA-1 of the machine name, so two machines with the same name
                // share an id.
                byte[] hash = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }
    }
}
