// Stand-in for the Unity engine (UnityEngine), which can't run here: objects, components and their
// messages found by name, frames with a time scale, 2D bodies and circle triggers, text, input that
// the host sets, resources read from files, PlayerPrefs kept in a file and WWW over real HTTP.
// Only what the game calls is here; EngineHost is the host's side (frames, prefabs, reset).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using Newtonsoft.Json;

namespace UnityEngine {
    public class SerializeField : Attribute {}

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute {
        public Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public struct Quaternion {}

    public struct Vector2 {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 up { get { return new Vector2(0, 1); } }
        public Vector2 normalized { get { float m = (float)Math.Sqrt(x * x + y * y); return m > 0 ? new Vector2(x / m, y / m) : zero; } }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        /// <summary>
        /// Only a vector of length exactly 0 comes back unchanged; Unity returns zero for any
        /// vector shorter than 1e-5 and does not stretch it to length 1.
        /// </summary>
        public Vector3 normalized { get { float m = Distance(this, new Vector3()); return m > 0 ? this * (1 / m) : this; } }
        public static float Distance(Vector3 a, Vector3 b) { Vector3 d = a - b; return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
            float d = Distance(current, target);
            return d <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / d);
        }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static bool operator ==(Vector3 a, Vector3 b) { return Distance(a, b) < 1e-5f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public static class Mathf {
        public const float PI = (float)Math.PI;
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
    }

    public static class Random {
        static System.Random random = new System.Random();
        public static void InitState(int seed) { random = new System.Random(seed); }
        /// <summary>The maximum is excluded.</summary>
        public static int Range(int min, int max) { return random.Next(min, max); }
        /// <summary>Both ends are included.</summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public static class Debug {
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    public static class Time {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// deltaTime is the host's step times timeScale, with no upper limit; Unity caps it at
        /// Time.maximumDeltaTime.
        /// </summary>
        internal static void Advance(float dt) { unscaledDeltaTime = dt; deltaTime = dt * timeScale; }
    }

    public enum KeyCode { Escape }

    /// <summary>The host sets the pointer (in world units) and the keys pressed this frame.</summary>
    public static class Input {
        static Vector3? pointer;
        static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get { return pointer ?? new Vector3(); } }
        /// <summary>
        /// The button index is ignored, so every button reads as held while a pointer is set; Unity
        /// tells the buttons apart and reports mousePosition in screen pixels.
        /// </summary>
        public static bool GetMouseButton(int button) { return pointer.HasValue; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static void Touch(Vector3? position) { pointer = position; }
        public static void PressKey(KeyCode key) { keysDown.Add(key); }
        internal static void EndFrame() { keysDown.Clear(); }
    }

    public class Object {
        internal bool destroyed;
        string _name;
        public virtual string name { get { return _name; } set { _name = value; } }

        public static bool operator ==(Object a, Object b) {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) {
            foreach (GameObject go in EngineHost.objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        /// <summary>
        /// The target's root is kept even when the target is a child; Unity applies
        /// DontDestroyOnLoad only to root objects.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { EngineHost.Root(target).keepOnLoad = true; }

        /// <summary>
        /// Destruction takes effect at once here and calls OnDisable but no OnDestroy, and a
        /// component passed in is ignored; Unity destroys at the end of the frame, calls OnDestroy
        /// and removes a component passed to it.
        /// </summary>
        public static void Destroy(Object obj) {
            GameObject go = obj as GameObject;
            if (go == null) return;
            foreach (GameObject g in go.Tree().Where(g => g.activeInHierarchy).ToList()) EngineHost.CallAll(g, "OnDisable");
            foreach (GameObject g in go.Tree()) {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
                EngineHost.objects.Remove(g);
            }
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
        }

        /// <summary>Clones a prefab or object with its children and components; references inside
        /// the copy point at the copy, and [Serializable] models are copied too.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            // Only a GameObject can be cloned and the rotation is ignored; Unity also clones
            // components and applies the rotation.
            var map = new Dictionary<object, object>();
            GameObject copy = Clone(((GameObject)original).transform, null, map);
            foreach (object o in map.Values)
                if (o is MonoBehaviour) Remap(o, map);
            copy.transform.position = position;
            // Awake and OnEnable go to every pending behaviour in the scene, not only to the
            // copy's.
            EngineHost.AwakePending();
            return copy;
        }

        static GameObject Clone(Transform t, Transform parent, Dictionary<object, object> map) {
            var go = new GameObject(t.gameObject.name + (parent == null ? "(Clone)" : ""));
            go.tag = t.gameObject.tag;
            go.activeSelf = t.gameObject.activeSelf;
            go.transform.localPosition = t.localPosition;
            go.transform.localScale = t.localScale;
            if (parent != null) { go.transform.parent = parent; parent.children.Add(go.transform); }
            map[t.gameObject] = go;
            map[t] = go.transform;
            foreach (Component c in t.gameObject.components.Skip(1)) {
                // MemberwiseClone copies every field, private and unserialized ones too; Unity's
                // Instantiate copies only serialized fields.
                Component cc = (Component)c.MemberwiseClone();
                cc.gameObject = go;
                if (cc is MonoBehaviour) { ((MonoBehaviour)cc).awoken = false; ((MonoBehaviour)cc).started = false; }
                go.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in t.children.ToArray()) Clone(child, go.transform, map);
            return go;
        }

        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance);

        static void Remap(object o, Dictionary<object, object> map) {
            for (Type type = o.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    object value = f.GetValue(o);
                    if (value == null) continue;
                    // References inside lists or arrays are not remapped, and a [Serializable]
                    // model is copied one level deep, so its own references stay shared; Unity
                    // copies and remaps all serialized data.
                    if (map.ContainsKey(value)) f.SetValue(o, map[value]);
                    else if (f.FieldType.Assembly == typeof(Object).Assembly && f.FieldType.IsDefined(typeof(SerializableAttribute), false) && !(value is Object))
                        f.SetValue(o, memberwiseClone.Invoke(value, null));
                }
        }
    }

    public class GameObject : Object {
        internal List<Component> components = new List<Component>();
        internal bool keepOnLoad, isAsset;
        /// <summary>
        /// Any string is accepted as a tag; Unity's tag setter throws for a tag that the project
        /// does not define.
        /// </summary>
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; }
        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public GameObject(string name) {
            this.name = name;
            activeSelf = true;
            components.Add(new Transform { gameObject = this });
            EngineHost.objects.Add(this);
        }

        internal IEnumerable<GameObject> Tree() {
            yield return this;
            foreach (Transform child in transform.children.ToArray())
                foreach (GameObject g in child.gameObject.Tree()) yield return g;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        Component AddComponent(Type type) {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            EngineHost.AwakePending();
            return c;
        }

        public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
        Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T[] GetComponents<T>() where T : class { return components.OfType<T>().ToArray(); }

        public void SetActive(bool value) {
            if (activeSelf == value) return;
            var before = Tree().Where(g => g.activeInHierarchy).ToList();
            activeSelf = value;
            foreach (GameObject g in Tree().ToList())
                if (before.Contains(g) && !g.activeInHierarchy) EngineHost.CallAll(g, "OnDisable");
            var enable = Tree().Where(g => !before.Contains(g) && g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.awoken).ToList();
            EngineHost.AwakePending();
            foreach (MonoBehaviour b in enable) EngineHost.Call(b, "OnEnable");
        }

        /// <summary>Calls every method of that name on the object's behaviours, private ones too.</summary>
        public void SendMessage(string methodName, object value = null) {
            bool received = false;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                received |= EngineHost.Call(b, methodName, value == null ? new object[0] : new[] { value });
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name) {
            return EngineHost.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
        internal new object MemberwiseClone() { return base.MemberwiseClone(); }
    }

    /// <summary>
    /// There is no enabled flag, so a behaviour cannot be switched off on its own; Unity skips
    /// Update for a disabled behaviour.
    /// </summary>
    public class Behaviour : Component {}

    public class MonoBehaviour : Behaviour {
        internal bool awoken, started;
    }

    public class Transform : Component {
        internal List<Transform> children = new List<Transform>();
        public Transform parent { get; internal set; }
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        /// <summary>Rotation is not modelled: up is always the world's up.</summary>
        public Vector3 up { get { return Vector3.up; } }
        public Vector3 position {
            // The parent's scale plays no part in the world position, while Unity's Transform
            // applies both the parent's scale and its rotation.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }
        public void SetParent(Transform p) {
            Vector3 world = position;
            if (parent != null) parent.children.Remove(this);
            parent = p;
            if (p != null) p.children.Add(this);
            position = world;
        }
    }

    /// <summary>
    /// A body only moves by its velocity, with no gravity, mass or collisions; Unity's default
    /// dynamic Rigidbody2D falls under gravity.
    /// </summary>
    public class Rigidbody2D : Component { public Vector2 velocity; }
    public class Collider2D : Behaviour {}
    public class CircleCollider2D : Collider2D { public float radius = 0.5f; }
    public class TextMesh : Component { public string text = ""; }
    /// <summary>
    /// aspect stays at 1 unless something sets it; Unity derives it from the screen.
    /// </summary>
    public class Camera : Behaviour { public float aspect = 1f; }

    public class TextAsset : Object { public string text; }

    /// <summary>Loads TextAssets from the Resources folder beside the program, as path + ".json".</summary>
    public static class Resources {
        /// <summary>
        /// The type argument is ignored and only a .json file is read, always as a TextAsset.
        /// </summary>
        public static Object Load(string path, Type type) {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            return File.Exists(file) ? new TextAsset { text = File.ReadAllText(file) } : null;
        }
    }

    /// <summary>Kept in a JSON file, written on every change; the host may point file elsewhere.</summary>
    public static class PlayerPrefs {
        static string _file;
        static Dictionary<string, string> prefs;
        public static string file {
            get { return _file; }
            set { _file = value; prefs = File.Exists(value) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(value)) : new Dictionary<string, string>(); }
        }
        static Dictionary<string, string> Prefs { get { if (prefs == null) file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json"); return prefs; } }
        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
        public static string GetString(string key) { string v; return Prefs.TryGetValue(key, out v) ? v : ""; }
        /// <summary>
        /// Values are all kept as text, so GetString also reads an int's digits and GetInt throws
        /// on a text value; Unity keeps the types apart and returns the default on a mismatch.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) { string v; return Prefs.TryGetValue(key, out v) ? int.Parse(v) : defaultValue; }
        public static void SetString(string key, string value) { Prefs[key] = value; Save(); }
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
        public static void Save() { string json = JsonConvert.SerializeObject(Prefs); File.WriteAllText(file, json); }
    }

    public class WWWForm {
        internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    /// <summary>Real HTTP: a GET, or a POST of the form; done when the reply or the failure is in.
    /// While one is in flight, frames keep to real time.</summary>
    public class WWW {
        static readonly HttpClient client = new HttpClient();
        internal static int inFlight;
        readonly System.Threading.Tasks.Task<string> reply;
        string _error;
        public WWW(string url, WWWForm form = null) {
            reply = Send(url, form);
        }
        async System.Threading.Tasks.Task<string> Send(string url, WWWForm form) {
            System.Threading.Interlocked.Increment(ref inFlight);
            try {
                HttpResponseMessage r = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                if (!r.IsSuccessStatusCode) _error = (int)r.StatusCode + " " + r.ReasonPhrase;
                return await r.Content.ReadAsStringAsync();
            } catch (Exception e) {
                _error = e.Message;
                return "";
            } finally {
                System.Threading.Interlocked.Decrement(ref inFlight);
            }
        }
        public bool isDone { get { return reply.IsCompleted; } }
        public string text { get { return isDone ? reply.Result : ""; } }
        public string error { get { return isDone ? _error : null; } }
    }

    /// <summary>The host's side of the engine: frames, scene loads, prefabs and a reset.</summary>
    public static class EngineHost {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static bool loading;
        internal static int? pendingScene;
        public static List<string> exceptions = new List<string>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        public static IEnumerable<GameObject> Objects { get { return objects.ToList(); } }

        /// <summary>Takes a laid-out object out of the scene, as a prefab to instantiate.</summary>
        public static GameObject Prefab(GameObject go) {
            foreach (GameObject g in go.Tree()) { objects.Remove(g); g.isAsset = true; }
            return go;
        }

        public static void Reset() {
            foreach (GameObject go in objects.ToList()) if (go.transform.parent == null) Object.Destroy(go);
            Time.timeScale = 1f;
            Input.Touch(null);
            pendingScene = null;
            SceneManagement.SceneManager.active = new SceneManagement.Scene();
            exceptions.Clear();
        }

        internal static GameObject Root(Object o) {
            Transform t = o is GameObject ? ((GameObject)o).transform : ((Component)o).transform;
            while (t.parent != null) t = t.parent;
            return t.gameObject;
        }

        /// <summary>Awake, then OnEnable, for behaviours of active objects that have not had them.</summary>
        internal static void AwakePending() {
            if (loading) return;
            foreach (GameObject go in objects.ToList())
                if (go.activeInHierarchy)
                    foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                        if (!b.awoken && !b.destroyed) {
                            b.awoken = true;
                            Call(b, "Awake");
                            if (!b.destroyed && go.activeInHierarchy) Call(b, "OnEnable");
                        }
        }

        internal static void CallAll(GameObject go, string name, params object[] args) {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                if (b.awoken) Call(b, name, args);
        }

        /// <summary>Calls the named method if the behaviour has one; an exception is logged, as the
        /// engine does, and the frame goes on.</summary>
        internal static bool Call(MonoBehaviour b, string name, params object[] args) {
            string key = b.GetType().FullName + "." + name + "/" + args.Length;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m)) {
                for (Type t = b.GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            if (m == null || b.destroyed) return false;
            try {
                m.Invoke(b, args);
            } catch (TargetInvocationException e) {
                exceptions.Add(e.InnerException.ToString());
                Debug.Log(e.InnerException);
            }
            return true;
        }

        /// <summary>One frame: Start where due, Update, bodies moved and triggers raised, then a
        /// scene load asked for during the frame.</summary>
        public static void Frame(float dt) {
            // FixedUpdate, LateUpdate and coroutines never run here, and bodies move after Update;
            // Unity runs its physics step before Update.
            if (WWW.inFlight > 0) System.Threading.Thread.Sleep((int)(dt * 1000));
            Time.Advance(dt);
            var live = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in live)
                if (b.awoken && !b.started && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in live)
                if (b.started && b.gameObject.activeInHierarchy) Call(b, "Update");
            Physics();
            Input.EndFrame();
            if (pendingScene.HasValue) Load(pendingScene.Value);
        }

        static HashSet<Tuple<CircleCollider2D, CircleCollider2D>> touching = new HashSet<Tuple<CircleCollider2D, CircleCollider2D>>();

        static void Physics() {
            foreach (GameObject go in objects.Where(g => g.activeInHierarchy).ToList()) {
                Rigidbody2D rb = go.GetComponent<Rigidbody2D>();
                if (rb != null) go.transform.position += (Vector3)(rb.velocity * Time.deltaTime);
            }
            var colliders = objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<CircleCollider2D>()).Where(c => c != null).ToList();
            var now = new HashSet<Tuple<CircleCollider2D, CircleCollider2D>>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++) {
                    CircleCollider2D a = colliders[i], b = colliders[j];
                    Vector3 d = a.transform.position - b.transform.position;
                    // Any two overlapping active circles trigger, without an isTrigger flag,
                    // without a Rigidbody2D and with the radius unscaled; only OnTriggerEnter2D is
                    // sent, never the Stay or Exit messages that Unity also sends.
                    if (Vector3.Distance(new Vector3(d.x, d.y, 0), new Vector3()) < a.radius + b.radius) now.Add(Tuple.Create(a, b));
                }
            foreach (var pair in now)
                if (!touching.Contains(pair)) {
                    if (pair.Item1.gameObject.activeInHierarchy && pair.Item2.gameObject.activeInHierarchy) CallAll(pair.Item1.gameObject, "OnTriggerEnter2D", pair.Item2);
                    if (pair.Item1.gameObject.activeInHierarchy && pair.Item2.gameObject.activeInHierarchy) CallAll(pair.Item2.gameObject, "OnTriggerEnter2D", pair.Item1);
                }
            // A pair whose object went inactive is left, so it enters again when reactivated.
            now.RemoveWhere(p => !p.Item1.gameObject.activeInHierarchy || !p.Item2.gameObject.activeInHierarchy);
            touching = now;
        }

        static void Load(int index) {
            pendingScene = null;
            foreach (GameObject go in objects.ToList())
                if (go.transform.parent == null && !go.keepOnLoad) Object.Destroy(go);
            SceneManagement.SceneManager.active = new SceneManagement.Scene(index);
            loading = true;
            try {
                // sceneLoaded runs while Awake is held back, so the new scene's Awake and OnEnable
                // come after it; in Unity they come before it.
                SceneManagement.SceneManager.Loaded();
            } finally {
                loading = false;
            }
            AwakePending();
        }
    }
}

namespace UnityEngine.SceneManagement {
    public enum LoadSceneMode { Single }

    public struct Scene {
        internal Scene(int buildIndex) { this.buildIndex = buildIndex; }
        public int buildIndex { get; }
        public string name { get { return SceneManager.buildOrder[buildIndex]; } }
    }

    /// <summary>Scenes load at the end of the frame; sceneLoaded is where the host lays them out.</summary>
    public static class SceneManager {
        internal static readonly string[] buildOrder = { "Home", "Demo", "Demo Boss" };
        internal static Scene active;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        internal static void Loaded() { if (sceneLoaded != null) sceneLoaded(active, LoadSceneMode.Single); }
        public static Scene GetActiveScene() { return active; }
        public static void LoadScene(int sceneBuildIndex) { EngineHost.pendingScene = sceneBuildIndex; }
        /// <summary>
        /// A name missing from buildOrder still queues a load, at index -1; Unity logs an error and
        /// loads nothing.
        /// </summary>
        public static void LoadScene(string sceneName) { LoadScene(Array.IndexOf(buildOrder, sceneName)); }
    }
}
