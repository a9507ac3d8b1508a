// The start: does Unity's part and no more. It sets the player settings, registers the game's
// three scenes with the objects, components and inspector references that the code finds by
// name, registers the components that prefabs carry and no code adds, maps the game server's
// URL to its stand-in, loads the splash scene and runs frames; then it reads commands, one a
// line, from standard input and prints what the screens show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args)
    {
        string data = "userdata";
        for (int i = 0; i + 1 < args.Length; i++) if (args[i] == "--data") data = args[i + 1];
        Host.Start(data);
        Console.WriteLine("Game started. Commands: screen [PATH], click PATH, type PATH TEXT, toggle PATH, select PATH INDEX, call PATH METHOD [ARG], wait SECONDS, quit");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            string output = Host.Run(line);
            if (output.Length > 0) Console.WriteLine(output);
            if (Host.Quit) break;
        }
        Host.Stop();
        return 0;
    }
}

public static class Host
{
    public static bool Quit { get; private set; }
    public const string ServerUrl = "https://www.game-portal.example/";
    static int reportedErrors;

    public static void Start(string dataFolder)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Application.persistentDataPath = Path.GetFullPath(dataFolder);
        Directory.CreateDirectory(Application.persistentDataPath);
        Debug.writer = new StreamWriter(Path.Combine(Application.persistentDataPath, "game.log"), true) { AutoFlush = true };
        PlayerPrefs.Reload();
        Screen.width = 1080;
        Screen.height = 1920;
        Application.identifier = "com.example.footballmanager";
        Application.platform = RuntimePlatform.LinuxPlayer;

        GameServer.dataFolder = Application.persistentDataPath;
        WWW.handlers[ServerUrl] = GameServer.Handle;

        Engine.RegisterPrefab("GameContainer", typeof(Game), typeof(FacebookManager));
        Engine.RegisterPrefab("GameCanvas", g =>
        {
            Kid(g, "", typeof(Canvas), typeof(CanvasScaler));
            Kid(g, "Toast", typeof(Image), typeof(Toast)).GetComponent<Image>().enabled = false;
            Kid(g, "Toast/Text", typeof(Text));
        });
        Engine.RegisterPrefab("OverlayCanvas", typeof(Canvas), typeof(CanvasScaler));
        Engine.RegisterPrefab("AudioController", typeof(AudioController));
        Engine.RegisterPrefab("AdsController", typeof(AdsController));
        Engine.RegisterPrefab("ModalController", typeof(ModalController));
        Engine.RegisterPrefab("Overlay/TopBar", typeof(TopBar));
        Engine.RegisterPrefab("mobile", typeof(PrefabControllerMobile));

        RegisterPrefabContent();
        Engine.RegisterScene("Splash", BuildSplash);
        Engine.RegisterScene("SP_Generated_Scene", BuildMain);
        Engine.RegisterScene("Scenes/Match", BuildMatch);
        Engine.LoadScene("Splash");
        Settle(120f);
    }

    public static void Stop()
    {
        Engine.Quit();
        Debug.writer.Flush();
    }

    // ---- scenes and prefabs ----
    /// <summary>The object at a path under a prefab or scene object (made blank where missing), with these components.</summary>
    static GameObject Kid(GameObject g, string path, params Type[] components)
    {
        GameObject k = path.Length == 0 ? g : g.transform.Find(path).gameObject;
        foreach (Type t in components) if (k.GetComponents<Component>().All(c => c.GetType() != t)) k.AddComponent(t);
        return k;
    }

    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent, false);
        foreach (Type t in components) g.AddComponent(t);
        return g;
    }

    /// <summary>What prefabs hold that the code counts on and no placeholder rule makes.</summary>
    static void RegisterPrefabContent()
    {
        CoreScreens();
        SquadScreens();
        TransferScreens();
        FacilityScreens();
        CompetitionScreens();
        ClubAndManagerScreens();
    }

    static void CoreScreens()
    {
        // Each facility box shows its progress as five star images.
        Engine.RegisterPrefab("Screens/ClubOverviewScreenMobile", g =>
        {
            foreach (string box in new[] { "TrainingContainer", "ScoutContainer", "StadiumContainer", "YouthContainer" })
                for (int i = 1; i <= 5; i++) Kid(g, "OverviewContainer3/Facilities/FacilitiesContainer/" + box + "/Rating/Star" + i, typeof(Image));
        });
    }

    static void SquadScreens() { }
    static void TransferScreens() { }
    static void FacilityScreens() { }
    static void CompetitionScreens() { }
    static void ClubAndManagerScreens() { }

    static void BuildSplash()
    {
        Transform canvas = Make("Canvas", null, typeof(Canvas), typeof(Animator)).transform;
        Make("Background", canvas, typeof(Image));
        Make("SoccerManager", canvas, typeof(Image));
        Make("ParticleFlash", canvas, typeof(ParticleSystem));
        Make("JalleVik", canvas, typeof(Image)).SetActive(false);
        Make("LoadSpinner", canvas, typeof(CanvasGroup));
        Make("SplashController", null, typeof(SplashController));
    }

    static void BuildMain()
    {
        Make("Main Camera", null, typeof(Camera)).tag = "MainCamera";
        Make("EventSystem", null, typeof(EventSystem), typeof(StandaloneInputModule));
        Make("UI", null, typeof(UI), typeof(MediaPrefabs));
        StartGame start = Make("StartGame", null, typeof(StartGame)).GetComponent<StartGame>();
        UnityEngine.Object.DestroyImmediate(start.mobile);
        UnityEngine.Object.DestroyImmediate(start.desktop);
        start.mobile = Resources.Load<GameObject>("mobile");
    }

    static void BuildMatch()
    {
        Make("PitchHolder", null, typeof(SeController));
        Make("TimeOfDay", Make("Lighting", null).transform, typeof(MatchTimeOfDay));
        Transform manager = Make("SceneManager", null, typeof(MatchCamera)).transform;
        Make("GameCamera", Make("CameraAnchor", manager).transform, typeof(Camera)).GetComponent<Camera>().enabled = false;
        Transform weather = Make("WeatherEffects", null).transform;
        foreach (string w in new[] { "HeavyRain", "LightRain", "HeavySnow", "LightSnow" }) Make(w, weather, typeof(ParticleSystem));
        Transform canvas = Make("OverlayCanvasMatch", null, typeof(Canvas), typeof(CanvasScaler)).transform;
        Transform overlay = Make("MatchOverlay", canvas, typeof(MatchOverlay), typeof(Animator)).transform;
        Make("CommentryBox", overlay);
        Make("Last5Possesion", overlay);
        Make("debugMatchText", overlay, typeof(Text));
        Make("Toast", canvas, typeof(Toast));
        Make("TacticsScreenMatch", canvas, typeof(TacticsMatchScreen)).SetActive(false);
    }

    // ---- commands ----
    static void Settle(float maxSeconds = 60f) { Engine.RunUntilIdle(maxSeconds); }

    public static string Run(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        string rest = words.Length > 1 ? words[1].Trim() : "";
        var output = new StringBuilder();
        try
        {
            switch (words[0])
            {
                case "screen": output.Append(Screen_(rest)); break;
                case "click": Click(Resolve(rest)); Settle(); break;
                case "toggle": Toggle_(Resolve(rest)); Settle(); break;
                case "type":
                    {
                        (GameObject g, string text) = ResolveWithArgument(rest);
                        InputField f = g.GetComponents<InputField>().FirstOrDefault() ?? throw new ArgumentException(rest + " is not an input field");
                        f.Type(text);
                        Settle();
                        break;
                    }
                case "select":
                    {
                        (GameObject g, string arg) = ResolveWithArgument(rest);
                        Dropdown d = g.GetComponents<Dropdown>().FirstOrDefault() ?? throw new ArgumentException("not a dropdown");
                        d.value = int.Parse(arg);
                        Settle();
                        break;
                    }
                case "call": output.Append(Call(rest)); Settle(); break;
                case "wait": Engine.RunFor(float.Parse(rest, CultureInfo.InvariantCulture)); Settle(); break;
                case "quit": Quit = true; break;
                default: return "unknown command: " + words[0];
            }
        }
        catch (Exception e) when (!(e is TargetInvocationException))
        {
            output.Append("error: " + e.Message);
        }
        // Each error the game's code threw during the command, once, with how often (Unity logs them and goes on).
        foreach (var g in Engine.errors.Skip(reportedErrors).GroupBy(e => e.GetType().Name + ": " + e.Message + " at " + e.StackTrace?.Split('\n')[0].Trim()))
            output.Append((output.Length > 0 ? "\n" : "") + "! game error: " + g.Key + (g.Count() > 1 ? " (x" + g.Count() + ")" : "") + " (details in game.log)");
        reportedErrors = Engine.errors.Count;
        return output.ToString();
    }

    static IEnumerable<GameObject> Children(GameObject g)
    {
        return g == null ? Engine.Roots : g.transform.Cast<Transform>().Select(t => t.gameObject);
    }
    static string Label(GameObject g, IEnumerable<GameObject> siblings)
    {
        GameObject[] same = siblings.Where(s => s.activeSelf && s.name == g.name).ToArray();
        return same.Length > 1 ? g.name + "[" + Array.IndexOf(same, g) + "]" : g.name;
    }

    /// <summary>Finds an active object by the path that `screen` shows (Name or Name[i] for repeated names).</summary>
    public static GameObject Resolve(string path)
    {
        GameObject g = null;
        foreach (string part in path.Trim().Trim('/').Split('/'))
        {
            GameObject[] kids = Children(g).Where(c => c.activeSelf).ToArray();
            GameObject next = kids.FirstOrDefault(c => Label(c, kids) == part) ?? kids.FirstOrDefault(c => c.name == part);
            if (next == null) throw new ArgumentException("no active object '" + part + "' at " + (g == null ? "the top" : PathOf(g)));
            g = next;
        }
        return g;
    }
    static (GameObject, string) ResolveWithArgument(string rest)
    {
        string[] p = rest.Split(new[] { ' ' }, 2);
        return (Resolve(p[0]), p.Length > 1 ? p[1] : "");
    }
    public static string PathOf(GameObject g)
    {
        var parts = new List<string>();
        for (Transform t = g.transform; t != null; t = t.parent)
            parts.Insert(0, Label(t.gameObject, Children(t.parent?.gameObject)));
        return string.Join("/", parts);
    }

    public static void Click(GameObject g)
    {
        if (!g.activeInHierarchy) throw new ArgumentException(PathOf(g) + " is not active");
        Toggle toggle = g.GetComponents<Toggle>().FirstOrDefault();
        if (toggle != null) { Toggle_(g); return; }
        var e = new PointerEventData(EventSystem.current) { pointerPress = g };
        MonoBehaviour[] handlers = g.GetComponents<MonoBehaviour>();
        if (!handlers.Any(h => h is IPointerClickHandler || h is IPointerDownHandler || h is IPointerUpHandler))
            throw new ArgumentException(PathOf(g) + " is not clickable");
        foreach (IPointerDownHandler h in handlers.OfType<IPointerDownHandler>().ToArray()) h.OnPointerDown(e);
        foreach (IPointerUpHandler h in handlers.OfType<IPointerUpHandler>().ToArray()) h.OnPointerUp(e);
        foreach (IPointerClickHandler h in handlers.OfType<IPointerClickHandler>().ToArray()) h.OnPointerClick(e);
    }
    static void Toggle_(GameObject g)
    {
        Toggle t = g.GetComponents<Toggle>().FirstOrDefault() ?? throw new ArgumentException(PathOf(g) + " is not a toggle");
        if (!t.interactable) throw new ArgumentException(PathOf(g) + " is not interactable");
        t.OnPointerClick(new PointerEventData(EventSystem.current));
    }

    static string Call(string rest)
    {
        string[] p = rest.Split(new[] { ' ' }, 3);
        if (p.Length < 2) throw new ArgumentException("call PATH METHOD [ARG]");
        GameObject g = Resolve(p[0]);
        foreach (MonoBehaviour m in g.GetComponents<MonoBehaviour>())
        {
            MethodInfo method = m.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == p[1] && x.GetParameters().Length == (p.Length > 2 ? 1 : 0));
            if (method == null) continue;
            object[] args = p.Length > 2 ? new[] { Convert.ChangeType(p[2], method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) } : null;
            object result = method.Invoke(m, args);
            if (result is System.Collections.IEnumerator r) m.StartCoroutine(r);
            return "";
        }
        throw new ArgumentException("no method " + p[1] + " on " + PathOf(g));
    }

    // ---- screen ----
    public static string Screen_(string path)
    {
        var sb = new StringBuilder();
        IEnumerable<GameObject> tops = path.Length > 0 ? new[] { Resolve(path) }
            : Engine.SceneObjects().Where(g => g.activeInHierarchy && g.GetComponents<Canvas>().Any() && (g.transform.parent == null || g.transform.parent.GetComponentInParent<Canvas>() == null));
        foreach (GameObject top in tops) Print(top, PathOf(top), 0, sb);
        return sb.ToString().TrimEnd();
    }
    static bool Print(GameObject g, string label, int depth, StringBuilder sb)
    {
        var mine = new StringBuilder();
        string info = Describe(g);
        var kids = new StringBuilder();
        GameObject[] children = Children(g).Where(c => c.activeSelf && c.GetComponents<CanvasGroup>().All(x => x.alpha > 0)).ToArray();
        foreach (GameObject c in children) Print(c, Label(c, children), depth + 1, kids);
        if (info.Length == 0 && kids.Length == 0 && depth > 0) return false;
        sb.Append(new string(' ', depth * 2)).Append(label).Append(info).Append('\n').Append(kids);
        return true;
    }
    static string Describe(GameObject g)
    {
        var parts = new List<string>();
        foreach (Component c in g.GetComponents<Component>())
        {
            if (c is Text t && t.enabled && t.text.Length > 0) parts.Add("\"" + t.text.Replace("\n", " / ") + "\"");
            else if (c is InputField f) parts.Add("<input: " + f.text + ">");
            else if (c is Toggle o) parts.Add(o.isOn ? "[x]" : "[ ]");
            else if (c is Dropdown d) parts.Add("<" + string.Join(" | ", d.options.Select((x, i) => (i == d.value ? "*" : "") + i + ":" + x.text)) + ">");
            else if (c is Slider s) parts.Add("<slider " + s.value + ">");
            else if (c is Button b && b.enabled && b.interactable && b.onClick.ListenerCount > 0) parts.Add("[button]");
            else if (c is EventTrigger e && e.triggers.Count > 0) parts.Add("[button]");
            else if (c is Image i && i.fillAmount < 1f && i.type == Image.Type.Filled) parts.Add("(" + Mathf.RoundToInt(i.fillAmount * 100) + "%)");
        }
        return parts.Count == 0 ? "" : " " + string.Join(" ", parts.Distinct());
    }
}
