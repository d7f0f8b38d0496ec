// The engine's part for the game: registers the scene builders (Scenes.cs), loads HomeScene, runs
// the frame loop and takes typed commands, one a line, from standard input (see README.md).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public static class Commands
{
    public static void Main()
    {
        // Start resets the host and loads HomeScene before any input is read, so the first command
        // already meets a built scene that has run one frame.
        Start();
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null) Run(line);
        // The loop ends either on a quit command, which sets QuitRequested, or at end of input;
        // only the second case still needs Application.Quit here.
        if (!Host.QuitRequested) Application.Quit();
    }

    public static void Start()
    {
        Host.Reset();
        Scenes.Register();
        Host.LoadScene("HomeScene");
        Host.Frame();
    }

    /// <summary>Echoes and carries out one command; all but wait and quit then run one frame.</summary>
    public static void Run(string line)
    {
        Console.WriteLine("> " + line);
        // At most four pieces, so the last argument of send keeps its spaces: "send Canvas show a
        // b" gives send, Canvas, show and "a b".
        var a = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            // An empty or blank line leaves no pieces and falls to the unknown-command branch.
            switch (a.Length > 0 ? a[0] : "")
            {
                case "send":
                    // A missing argument throws IndexOutOfRangeException, which the catch below
                    // prints, and the frame still runs; only a non-null return value is printed.
                    object result = Host.Send(Find(a[1]), a[2], a.Length > 3 ? a[3] : null);
                    if (result != null) Console.WriteLine("= " + result);
                    break;
                case "page":
                    // page acts as a swipe: it sets the content's page, then sends the handler
                    // named in Scenes.PageHandlers to the Canvas with the snap as argument, so
                    // "page sContent 3" sets page 3 and sends pageChanged. A content missing from
                    // that table throws KeyNotFoundException.
                    var snap = Find(a[1]).GetComponent<HorizontalScrollSnap>();
                    snap._currentPage = int.Parse(a[2]);
                    Host.Send(GameObject.Find("Canvas"), Scenes.PageHandlers[a[1]], snap);
                    break;
                case "press": Host.Press(Enum.Parse<KeyCode>(a[1], true)); break;
                case "release": Host.Release(Enum.Parse<KeyCode>(a[1], true)); break;
                // wait runs round(seconds / 0.02) frames itself, so "wait 1" runs 50, and returns
                // to skip the extra frame.
                case "wait": Host.Run(float.Parse(a[1], CultureInfo.InvariantCulture)); return;
                case "touch":
                case "untouch": Host.Touch(Find(a[1]), Find(a[2]), a[0] == "touch"); break;
                case "enter": Host.Enter(Find(a[1]), Find(a[2])); break;
                case "screen": Screen(GameObject.Find("Canvas").transform, ""); break;
                // Rejoining the rest allows names with spaces, such as "Main Camera".
                case "inspect": Inspect(string.Join(" ", a.Skip(1))); break;
                case "quit": Application.Quit(); return;
                default: Console.WriteLine("unknown command"); return;
            }
        }
        catch (Exception e)
        {
            // Only the message is printed; the command still gets its frame.
            Console.WriteLine(e.Message);
        }
        Host.Frame();
    }

    static GameObject Find(string name)
    {
        // Only active objects are found, so a name under an inactive panel fails here.
        var found = GameObject.Find(name);
        if (found == null) throw new ArgumentException("no active object " + name);
        return found;
    }

    /// <summary>The active objects under the Canvas, indented, with their Texts; a CanvasGroup at
    /// alpha 0 hides its object.</summary>
    static void Screen(Transform parent, string indent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            var g = parent.GetChild(i).gameObject;
            var group = g.GetComponent<CanvasGroup>();
            // Skipping an object also hides its whole subtree.
            if (!g.activeSelf || (group != null && group.alpha == 0)) continue;
            var text = g.GetComponent<Text>();
            Console.WriteLine(indent + g.name + (text != null ? ": " + text.text : ""));
            Screen(g.transform, indent + "  ");
        }
    }

    static void Inspect(string name)
    {
        // An active object's name wins over a class of the same name; a class is looked up by full
        // name in the assembly that holds Punch, and only its public static members are shown.
        var g = GameObject.Find(name);
        if (g != null)
        {
            foreach (var c in g.GetComponents<Component>())
            {
                Console.WriteLine(c.GetType().Name);
                // DeclaredOnly lists just what the component's own class declares, not inherited
                // members.
                Members(c.GetType(), c, BindingFlags.Instance | BindingFlags.DeclaredOnly);
            }
            return;
        }
        var type = typeof(Punch).Assembly.GetType(name);
        if (type == null) throw new ArgumentException("no active object or class " + name);
        Members(type, null, BindingFlags.Static);
    }

    static void Members(Type type, object target, BindingFlags scope)
    {
        foreach (var f in type.GetFields(BindingFlags.Public | scope)) Console.WriteLine("  " + f.Name + " = " + Show(f.GetValue(target)));
        // Indexers and write-only properties are left out, since GetValue could not read them
        // without arguments.
        foreach (var p in type.GetProperties(BindingFlags.Public | scope).Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
            Console.WriteLine("  " + p.Name + " = " + Show(p.GetValue(target)));
    }

    static string Show(object value)
    {
        // Collections print as "[1, 2]"; strings, though enumerable, print as text, and null
        // prints as an empty string.
        return value is IEnumerable && !(value is string) ? "[" + string.Join(", ", ((IEnumerable)value).Cast<object>()) + "]" : value + "";
    }
}
