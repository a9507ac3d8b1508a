// Stand-in for Unity's assets and platform services: Resources (text assets read from
// Resources/ next to the program, blank placeholders for prefabs, sprites, materials and
// textures), PlayerPrefs kept in a file, Application, Time, Screen, Input, Debug, JsonUtility
// and the rendering components the game touches (kept as plain values, nothing is drawn).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly string content;
        public TextAsset(string text) { content = text; }
        public string text { get { return content; } }
        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(content); } }
        public override string ToString() { return content; }
    }
    public class Texture : Object
    {
        public int width { get; set; } = 4;
        public int height { get; set; } = 4;
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        /// <summary>
        /// Any non-empty data counts as loaded, and width and height stay as they were; Unity
        /// decodes the image, resizes the texture to it and gives false for data it cannot read.
        /// </summary>
        public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
        public void Apply() { }
        public void SetPixel(int x, int y, Color c) { }
        /// <summary>
        /// Always an empty array here; Unity gives the texture encoded as PNG.
        /// </summary>
        public byte[] EncodeToPNG() { return new byte[0]; }
    }
    public class RenderTexture : Texture { }
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        /// <summary>
        /// Always an all-zero value here; Unity derives the bounds from the sprite's rect and
        /// pixels per unit.
        /// </summary>
        public Bounds bounds { get { return new Bounds(); } }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture?.name };
        }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot); }
    }
    public struct Bounds { public Vector3 center, size, extents; }
    /// <summary>
    /// Gives a new shader for any name, unlike Unity, which gives null when no shader has that
    /// name.
    /// </summary>
    public class Shader : Object { public static Shader Find(string n) { return new Shader { name = n }; } }
    public class Material : Object
    {
        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; shader = source.shader; }
        public Material(Shader shader) { this.shader = shader; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        public Shader shader { get; set; }
        public Vector2 mainTextureScale { get; set; } = Vector2.one;
        public Vector2 mainTextureOffset { get; set; }
        /// <summary>
        /// The property name is ignored: any colour goes to color and any texture to mainTexture,
        /// where Unity sets the named shader property.
        /// </summary>
        public void SetColor(string n, Color c) { color = c; }
        public void SetTexture(string n, Texture t) { mainTexture = t; }
        public void SetFloat(string n, float v) { }
    }
    public class Font : Object { }
    public class Mesh : Object { }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public static class Resources
    {
        internal static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();
        public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        /// <summary>
        /// Text assets need the file name exactly as given under the Resources folder, while Unity
        /// takes the path without extension; other types never give null for a missing asset here,
        /// but a blank placeholder cached per path and type, where Unity gives null.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            if (path == null) return null;
            string file = Path.Combine(folder, path);
            if (type == typeof(TextAsset) || (type == typeof(Object) && File.Exists(file)))
                return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } : null;
            if (type == typeof(Object)) type = typeof(GameObject);
            if (cache.TryGetValue((path, type), out Object o) && o != null) return o;
            if (type == typeof(GameObject))
            {
                var g = new GameObject(Path.GetFileName(path), true);
                Engine.BuildPrefab(path, g);
                o = g;
            }
            else if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
            else if (type == typeof(Texture2D)) o = new Texture2D(4, 4);
            else o = (Object)Activator.CreateInstance(type, true);
            o.name = Path.GetFileName(path);
            return cache[(path, type)] = o;
        }
        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
        public static Object[] LoadAll(string path, Type type)
        {
            return Engine.folders.TryGetValue(path, out Func<IEnumerable<string>> names) ? names().Select(n => Load(path + "/" + n, type)).ToArray() : new Object[0];
        }
        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            // The request is finished before it is returned; in Unity the load may finish on a
            // later frame.
            var r = new ResourceRequest { asset = Load(path, type) };
            r.Finish();
            return r;
        }
        public static void UnloadAsset(Object o) { }
        public static AsyncOperation UnloadUnusedAssets() { var a = new AsyncOperation(); a.Finish(); return a; }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static string File_ { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(File_) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(File_))
                                                : new Dictionary<string, JsonElement>();
                return values;
            }
        }
        /// <summary>
        /// Each change writes the whole file at once, while Unity writes PlayerPrefs on Save or on
        /// quitting.
        /// </summary>
        static void Set(string key, object v) { Values[key] = JsonSerializer.SerializeToElement(v); Save(); }
        public static void SetInt(string key, int v) { Set(key, v); }
        public static void SetFloat(string key, float v) { Set(key, v); }
        public static void SetString(string key, string v) { Set(key, v ?? ""); }
        public static int GetInt(string key, int d = 0)
        {
            return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? (int)e.GetDouble() : d;
        }
        public static float GetFloat(string key, float d = 0)
        {
            return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? (float)e.GetDouble() : d;
        }
        public static string GetString(string key, string d = "")
        {
            return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : d;
        }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(File_, JsonSerializer.Serialize(Values));
        }
        /// <summary>Forgets the loaded values so that they are read again from the data folder.</summary>
        public static void Reload() { values = null; }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WebGLPlayer = 17 }
    public enum SystemLanguage { Chinese = 6, English = 10, French = 14, German = 15, Italian = 21, Portuguese = 28, Russian = 30, Spanish = 34, Turkish = 37, Unknown = 42, ChineseSimplified = 40 }
    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string persistentDataPath = Path.Combine(Environment.CurrentDirectory, "userdata");
        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static string temporaryCachePath { get { return Path.Combine(persistentDataPath, "cache"); } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        public static string identifier = "com.example.footballmanager";
        public static string version = "1.0";
        public static string productName = "Football Manager";
        public static string companyName = "";
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static ThreadPriority backgroundLoadingPriority { get; set; }
        public static int targetFrameRate { get; set; }
        public static bool runInBackground { get; set; }
        public static readonly List<string> openedUrls = new List<string>();
        public static bool quitRequested;
        /// <summary>
        /// Only records and logs the address; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { openedUrls.Add(url); Debug.Log("OpenURL " + url); }
        /// <summary>
        /// Only sets quitRequested; Unity ends the running player.
        /// </summary>
        public static void Quit() { quitRequested = true; }
    }

    public static class Time
    {
        public static float deltaTime { get { return Engine.deltaTime * timeScale; } }
        public static float unscaledDeltaTime { get { return Engine.deltaTime; } }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        /// <summary>
        /// time, unscaledTime, realtimeSinceStartup and timeSinceLevelLoad are all the same engine
        /// clock here, untouched by timeScale; in Unity time is scaled and realtimeSinceStartup
        /// follows the wall clock.
        /// </summary>
        public static float time { get { return Engine.time; } }
        public static float unscaledTime { get { return Engine.time; } }
        public static float realtimeSinceStartup { get { return Engine.time; } }
        public static float timeSinceLevelLoad { get { return Engine.time; } }
        public static int frameCount { get { return Engine.frameCount; } }
        public static float timeScale { get; set; } = 1f;
    }

    public struct Resolution { public int width, height, refreshRate; }
    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }
    public static class Screen
    {
        public static int width = 1080, height = 1920;
        public static float dpi = 420;
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static int sleepTimeout { get; set; }
        public static bool fullScreen { get; set; }
        /// <summary>
        /// The full-screen argument is ignored here; Unity applies it too.
        /// </summary>
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; }
    }
    public static class SleepTimeout { public const int NeverSleep = -1; }

    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch { public Vector2 position, deltaPosition; public TouchPhase phase; public int fingerId; }
    public static class Input
    {
        public static Vector3 mousePosition;
        // The pointer (mouse button 0): the host presses it on an object, moves it over another and
        // lets go; each takes effect from the next frame. Physics2D finds what it is over.
        internal static GameObject over;
        static bool held;
        static int changed = -1;
        public static void Press(GameObject g) { MoveTo(g); held = true; changed = Engine.frameCount + 1; }
        public static void MoveTo(GameObject g)
        {
            over = g;
            mousePosition = Camera.main == null ? Vector3.zero : Camera.main.WorldToScreenPoint(g.transform.position);
        }
        public static void Release() { held = false; changed = Engine.frameCount + 1; }
        public static bool GetMouseButton(int b) { return b == 0 && held; }
        public static bool GetMouseButtonDown(int b) { return b == 0 && held && changed == Engine.frameCount; }
        public static bool GetMouseButtonUp(int b) { return b == 0 && !held && changed == Engine.frameCount; }
        /// <summary>
        /// No keyboard here: every key query is false, and touches and axes below are none or zero.
        /// </summary>
        public static bool GetKey(KeyCode k) { return false; }
        public static bool GetKeyDown(KeyCode k) { return false; }
        public static bool GetKeyUp(KeyCode k) { return false; }
        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int i) { return new Touch(); }
        public static float GetAxis(string a) { return 0; }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }
    public static class Debug
    {
        /// <summary>Where the game's log goes; the host points it at a file or standard error.</summary>
        public static System.IO.TextWriter writer = Console.Error;
        public static bool isDebugBuild { get { return false; } }
        static void Write(string kind, object m) { writer?.WriteLine(kind + (m == null ? "Null" : m.ToString())); }
        public static void Log(object m) { Write("", m); }
        public static void Log(object m, Object context) { Write("", m); }
        public static void LogFormat(string f, params object[] a) { Write("", string.Format(f, a)); }
        public static void LogWarning(object m) { Write("Warning: ", m); }
        public static void LogWarning(object m, Object context) { Write("Warning: ", m); }
        public static void LogError(object m) { Write("Error: ", m); }
        public static void LogError(object m, Object context) { Write("Error: ", m); }
        public static void LogErrorFormat(string f, params object[] a) { Write("Error: ", string.Format(f, a)); }
        public static void LogException(Exception e) { Write("Exception: ", e); }
        public static void Assert(bool condition) { if (!condition) Write("Assertion failed", ""); }
        public static void Assert(bool condition, object m) { if (!condition) Write("Assertion failed: ", m); }
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c, float d) { }
        public static void DrawRay(Vector3 a, Vector3 b, Color c) { }
        public static void Break() { }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
        public static object FromJson(string json, Type t) { return JsonSerializer.Deserialize(json, t, options); }
        /// <summary>
        /// System.Text.Json also writes and reads public properties, which Unity's JsonUtility
        /// skips; the pretty flag below is ignored.
        /// </summary>
        public static string ToJson(object o) { return JsonSerializer.Serialize(o, o.GetType(), options); }
        public static string ToJson(object o, bool pretty) { return ToJson(o); }
    }

    public enum ShadowQuality { Disable, HardOnly, All }
    public static class QualitySettings
    {
        public static ShadowQuality shadows { get; set; } = ShadowQuality.All;
        public static int vSyncCount { get; set; }
        public static int antiAliasing { get; set; }
        public static void SetQualityLevel(int l) { }
    }
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier = "device-0001";
        public static string deviceModel = "Linux";
        public static string operatingSystem = Environment.OSVersion.ToString();
        public static int systemMemorySize = 4096;
    }

    namespace SocialPlatforms
    {
        public interface ILocalUser
        {
            bool authenticated { get; }
            string userName { get; }
            string id { get; }
            void Authenticate(Action<bool> callback);
            void Authenticate(Action<bool, string> callback);
        }
    }
    /// <summary>No platform game service here: the local user never signs in.</summary>
    public static class Social
    {
        class NoUser : SocialPlatforms.ILocalUser
        {
            public bool authenticated { get { return false; } }
            public string userName { get { return ""; } }
            public string id { get { return ""; } }
            public void Authenticate(Action<bool> callback) { callback?.Invoke(false); }
            public void Authenticate(Action<bool, string> callback) { callback?.Invoke(false, "no game service"); }
        }
        public static SocialPlatforms.ILocalUser localUser { get; } = new NoUser();
    }

    // ---- rendering components: plain holders ----
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; }
        public float fieldOfView { get; set; } = 60f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public Color backgroundColor { get; set; }
        public CameraClearFlags clearFlags { get; set; }
        public int cullingMask { get; set; } = -1;
        public float depth { get; set; }
        /// <summary>
        /// Falls back to any enabled camera when none is tagged MainCamera, where Unity gives null.
        /// </summary>
        public static Camera main { get { return allCameras.FirstOrDefault(c => c.gameObject.tag == "MainCamera") ?? allCameras.FirstOrDefault(); } }
        public static Camera[] allCameras { get { return Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Camera>()).Where(c => c.enabled).ToArray(); } }
        /// <summary>
        /// Always an orthographic ray along +z from the camera plane, whatever orthographic holds;
        /// Unity casts perspective rays for a perspective camera.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), Vector3.forward); }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float s = orthographicSize * 2 / Screen.height;
            return transform.position + new Vector3((p.x - Screen.width / 2f) * s, (p.y - Screen.height / 2f) * s, p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float s = Screen.height / (orthographicSize * 2);
            Vector3 d = p - transform.position;
            return new Vector3(d.x * s + Screen.width / 2f, d.y * s + Screen.height / 2f, d.z);
        }
    }
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public int sortingOrder { get; set; }
        public float scaleFactor { get; set; } = 1f;
        public bool overrideSorting { get; set; }
        public float planeDistance { get; set; } = 100f;
        public static void ForceUpdateCanvases() { }
    }
    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; } = new Material { name = "material" };
        /// <summary>
        /// The same object as material; in Unity, material gives the renderer its own copy while
        /// sharedMaterial is the common asset.
        /// </summary>
        public Material sharedMaterial { get { return material; } set { material = value; } }
        public Material[] materials { get; set; } = new Material[0];
        public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
        public int sortingOrder { get; set; }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class LineRenderer : Renderer { }
    public class MeshFilter : Component { public Mesh mesh { get; set; } }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public Vector2 size { get; set; } = Vector2.one;
    }
    public enum LightType { Spot, Directional, Point }
    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
        public Color color { get; set; } = Color.white;
        public LightType type { get; set; }
        public float shadowStrength { get; set; } = 1f;
    }
    public class Projector : Behaviour { public Material material { get; set; } }
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed { get; set; } = 1f;
        public void SetTrigger(string n) { parameters[n] = true; }
        public void ResetTrigger(string n) { parameters.Remove(n); }
        public void SetFloat(string n, float v) { parameters[n] = v; }
        public void SetBool(string n, bool v) { parameters[n] = v; }
        public void SetInteger(string n, int v) { parameters[n] = v; }
        public bool GetBool(string n) { return parameters.TryGetValue(n, out object v) && v is bool b && b; }
        public void Play(string state) { }
        public void Play(string state, int layer, float t) { }
    }
    public class Animation : Behaviour
    {
        public bool isPlaying { get { return false; } }
        public bool Play() { return true; }
        public bool Play(string n) { return true; }
    }
    public class ParticleSystem : Component
    {
        public struct MainModule
        {
            public Color startColor { get; set; }
            public float startSpeed { get; set; }
            public float simulationSpeed { get; set; }
            public bool loop { get; set; }
        }
        /// <summary>
        /// A new blank module on each read, so its setters change nothing; Unity's module writes
        /// through to the particle system.
        /// </summary>
        public MainModule main { get { return new MainModule(); } }
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Clear() { }
        public void Emit(int n) { }
    }
    public class Collider : Component { public bool enabled { get; set; } = true; }
    public class BoxCollider : Collider { }
    public class Collider2D : Component { public bool enabled { get; set; } = true; }
    public class BoxCollider2D : Collider2D { }
    public class Rigidbody : Component { }
    public struct RaycastHit2D
    {
        public Transform transform { get; set; }
        public Collider2D collider { get; set; }
        public Vector2 point { get; set; }
    }
    public static class Physics2D
    {
        public static RaycastHit2D[] GetRayIntersectionAll(Ray ray) { return GetRayIntersectionAll(ray, Mathf.Infinity); }
        /// <summary>Along a ray from the camera at the pointer: what RaycastAll finds there.</summary>
        public static RaycastHit2D[] GetRayIntersectionAll(Ray ray, float distance) { return RaycastAll(ray.origin, Vector2.zero); }
        /// <summary>At the pointer: the 2D colliders on the object it is over and the objects holding it, innermost first.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
        {
            var hits = new List<RaycastHit2D>();
            Camera c = Camera.main;
            // The direction is ignored and only an origin within 0.01 of the pointer's world point
            // hits; Unity casts along the direction against the colliders in the scene.
            if (Input.over == null || !Input.over.activeInHierarchy || c == null || Vector2.Distance(origin, c.ScreenToWorldPoint(Input.mousePosition)) > 0.01f) return hits.ToArray();
            for (Transform t = Input.over.transform; t != null; t = t.parent)
                foreach (Collider2D k in t.GetComponents<Collider2D>()) if (k.enabled) hits.Add(new RaycastHit2D { transform = t, collider = k, point = origin });
            return hits.ToArray();
        }
        /// <summary>
        /// Never hits here; Unity casts against the scene's 2D colliders.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return new RaycastHit2D(); }
    }

    /// <summary>The Android bridge: no Java here. An object keeps the calls made on it (a call that
    /// returns an object returns this one, as the Intent setters do); a void call is logged.</summary>
    public class AndroidJavaObject : IDisposable
    {
        readonly List<string> calls = new List<string>();
        public AndroidJavaObject(string className, params object[] args) { calls.Add(Show(className, args)); }
        static string Show(string name, object[] args) { return args.Length == 0 ? name : name + "(" + string.Join(", ", args) + ")"; }
        T Result<T>(string call)
        {
            calls.Add(call);
            if (typeof(T) == typeof(string)) return (T)(object)call;
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)this : default(T);
        }
        public void Call(string method, params object[] args) { Debug.Log("Android (stand-in): " + this + "." + Show(method, args)); }
        public T Call<T>(string method, params object[] args) { return Result<T>(Show(method, args)); }
        public void CallStatic(string method, params object[] args) { Call(method, args); }
        public T CallStatic<T>(string method, params object[] args) { return new AndroidJavaObject(ToString()).Result<T>(Show(method, args)); }
        public T GetStatic<T>(string field) { return new AndroidJavaObject(ToString()).Result<T>(field); }
        public override string ToString() { return string.Join(".", calls); }
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }
}
