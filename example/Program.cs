// The host: does Unity's part for the game's scripts. It builds the scenes in code (Scenes.cs),
// runs the frame loop of the Unity stand-in and turns typed commands into input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Program
{
    public static int Main(string[] args)
    {
        int data = Array.IndexOf(args, "--data");
        Application.persistentDataPath = data >= 0 && data + 1 < args.Length
            ? Path.GetFullPath(args[data + 1])
            : Path.Combine(Environment.CurrentDirectory, "save");
        Directory.CreateDirectory(Application.persistentDataPath);
        Scenes.Start();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            if (line == "quit") break;
            try { Run(line); }
            catch (Exception e) { Console.WriteLine("! " + (e.InnerException ?? e).Message); }
        }
        return 0;
    }

    /// <summary>Runs one command line of README.md's command table.</summary>
    public static void Run(string line)
    {
        string[] p = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (p[0])
        {
            case "call": Call(p[1], p.Skip(2).ToArray()); Engine.Flush(); Engine.Step(); break;
            case "wait": Engine.RunSeconds(float.Parse(p[1], CultureInfo.InvariantCulture)); break;
            case "drag":
                Drag(int.Parse(p[1]), new Vector2(float.Parse(p[2], CultureInfo.InvariantCulture), float.Parse(p[3], CultureInfo.InvariantCulture)));
                break;
            case "key": Engine.PressKey(Enum.Parse<KeyCode>(p[1], true)); Engine.Step(); Engine.Flush(); break;
            case "click": Clickable(Named<UnityEngine.UI.Button>(p[1])).OnPointerClick(null); Engine.Flush(); Engine.Step(); break;
            case "slide": Named<UnityEngine.UI.Slider>(p[1]).value = float.Parse(p[2], CultureInfo.InvariantCulture); Engine.Step(); break;
            case "show": Console.Write(Show()); break;
            default: Console.WriteLine("! unknown command: " + p[0]); break;
        }
    }

    /// <summary>Calls a public method on the first active component of that type, as a bound button would.</summary>
    public static object Call(string target, params string[] args)
    {
        int dot = target.LastIndexOf('.');
        Type type = typeof(StartScene).Assembly.GetType(target.Substring(0, dot))
            ?? throw new ArgumentException("no type " + target.Substring(0, dot));
        string name = target.Substring(dot + 1);
        var method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
            .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length)
            ?? throw new ArgumentException("no method " + target + " with " + args.Length + " arguments");
        object self = method.IsStatic ? null : (object)UnityEngine.Object.FindAnyObjectByType(type);
        if (!method.IsStatic && self == null) throw new ArgumentException("no active " + type.Name);
        var values = method.GetParameters().Select((q, i) => Convert(args[i], q.ParameterType)).ToArray();
        return method.Invoke(self, values);
    }

    /// <summary>The first active component of T on an object of that name.</summary>
    static T Named<T>(string name) where T : Component
    {
        return Engine.FindAll<T>().FirstOrDefault(c => c.name == name) ?? throw new ArgumentException("no active " + typeof(T).Name + " " + name);
    }

    /// <summary>The button, unless a shown image drawn after it lies over it. Unity's pointer finds a button by its own
    /// image, and a later sibling's image at that place first; a button built without an image is always reached.</summary>
    static UnityEngine.UI.Button Clickable(UnityEngine.UI.Button b)
    {
        var t = b.transform;
        var later = Enumerable.Range(0, t.parent?.childCount ?? 0).Select(i => t.parent.GetChild(i)).SkipWhile(s => s != t).Skip(1);
        var over = b.GetComponent<UnityEngine.UI.Image>() == null ? null
            : later.FirstOrDefault(s => s.gameObject.activeSelf && s.position == t.position && s.GetComponent<UnityEngine.UI.Image>() != null);
        return over == null ? b : throw new ArgumentException(over.name + " lies over " + b.name);
    }

    static object Convert(string s, Type t)
    {
        if (t.IsEnum) return Enum.Parse(t, s);
        if (t == typeof(string)) return s;
        return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
    }

    /// <summary>Plays hand card N: pointer down on it, drag to the world point and release there. N equal to
    /// the hand's size is the commander slot: its commander card, or its skill card once the commander is out.</summary>
    public static void Drag(int n, Vector2 world)
    {
        var hand = SigleManger_Mono<Card_Manager>.Instance.Card_list;
        var slot = SigleManger_Mono<Commander_Panel>.Instance;
        var card = n < hand.Count ? hand[n].card : slot.Skill_Card.gameObject.activeInHierarchy ? slot.skill.card : slot.commander.card;
        var cam = Camera.main;
        var go = card.gameObject;
        Vector3 from = card.transform.position; // the hand is a screen-space canvas
        Vector3 to = cam.WorldToScreenPoint(world);
        var data = new PointerEventData(null) { position = from, pressPosition = from };
        Engine.SetMouse(from);
        Send<IPointerDownHandler>(go, h => h.OnPointerDown(data));
        Send<IBeginDragHandler>(go, h => h.OnBeginDrag(data));
        Engine.Step();
        data.position = to;
        Engine.SetMouse(to);
        Send<IDragHandler>(go, h => h.OnDrag(data));
        Engine.Step();
        Send<IEndDragHandler>(go, h => h.OnEndDrag(data));
        Send<IPointerUpHandler>(go, h => h.OnPointerUp(data));
        Engine.Step();
    }

    static void Send<T>(GameObject go, Action<T> send) where T : class
    {
        foreach (var c in go.GetComponents<Component>().OfType<T>()) send(c);
    }

    /// <summary>The screen: the loaded scene, the active texts and every active object with a Health.</summary>
    public static string Show()
    {
        var sb = new System.Text.StringBuilder();
        sb.AppendLine("scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        foreach (var t in Engine.FindAll<UnityEngine.UI.Text>())
            if (!string.IsNullOrEmpty(t.text)) sb.AppendLine($"  text {t.name}: {t.text}");
        foreach (var h in Engine.FindAll<Health>())
        {
            int team = h.Owner != null ? h.Owner.Team : h.Owner_builds != null ? h.Owner_builds.Team : h.Owner_cmd != null ? 1 : 2;
            var pos = h.transform.position;
            sb.AppendLine($"  unit {h.name} team {team} at ({pos.x:0.0},{pos.y:0.0}) health {h.Cur_Health:0}/{h.Max_health:0}");
        }
        return sb.ToString();
    }
}
