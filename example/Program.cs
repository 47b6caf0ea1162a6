// The start: stands in for the engine's player. It registers the scenes, loads "Main Menu", then reads
// the player's commands, one a line, until the input ends or the game quits.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Runs commands until standard input ends or Engine.QuitRequested is set. Argument, format and
    /// invalid-operation errors go to standard error and the loop carries on; any other exception
    /// ends the program.
    /// </summary>
    public static void Main()
    {
        Start(Console.Out);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            try { Run(line, Console.Out); }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is InvalidOperationException) { Console.Error.WriteLine(e.Message); }
        }
    }

    /// <summary>Registers the scenes in build order and loads the first.</summary>
    public static void Start(System.IO.TextWriter output)
    {
        // Reset comes before Register. The SceneLoaded handler is added before the first
        // LoadScene, so the menu's load is printed too.
        Engine.Reset();
        Scenes.Register();
        Engine.SceneLoaded += name => output.WriteLine("== scene: " + name);
        SceneManager.LoadScene("Main Menu");
        Engine.Step();
    }

    /// <summary>Carries out one command of the player's.</summary>
    public static void Run(string line, System.IO.TextWriter output)
    {
        var words = Words(line);
        if (words.Count == 0) return;
        // Arg throws ArgumentException for a missing word, and float.Parse throws FormatException
        // on a bad number; Main catches both. Parsing is culture-invariant, so decimals always use
        // a dot.
        string Arg(int i) => i < words.Count ? words[i] : throw new ArgumentException("missing argument: " + line);
        float Number(int i) => float.Parse(Arg(i), System.Globalization.CultureInfo.InvariantCulture);
        switch (words[0])
        {
            case "press":
                // A word that parses as a KeyCode (case-sensitive, and any integer also parses) is
                // pressed as a key with an extra step. Any other word is taken as a button name.
                if (Enum.TryParse(Arg(1), out KeyCode key)) { Input.PressKey(key); Engine.Step(); }
                else Input.PressButton(Arg(1));
                Engine.Step();
                break;
            // hold alone does not step the engine.
            case "hold": Input.HoldAxis(Arg(1), Number(2)); break;
            case "scroll": Input.Scroll(Number(1)); Engine.Step(); break;
            // Invokes the Button's onClick listeners directly.
            case "click": Component<Button>(Arg(1)).onClick.Invoke(); Engine.Step(); break;
            case "type": Component<InputField>(Arg(1)).text = Arg(2); Engine.Step(); break;
            case "slide": Component<Slider>(Arg(1)).value = Number(2); Engine.Step(); break;
            case "wait": Engine.Run(Number(1)); break;
            case "show":
                // show alone prints the tree of each active root; show with a path prints that
                // object's details.
                if (words.Count == 1) foreach (var root in Roots()) ShowTree(root.transform, 0, output);
                else ShowObject(Find(Arg(1)), output);
                break;
            default: throw new ArgumentException("unknown command: " + words[0]);
        }
    }

    static List<string> Words(string line)
    {
        var words = new List<string>();
        // A token is either a double-quoted run, returned without its quotes, or a run of
        // non-spaces: click "Game 1" gives [click, Game 1].
        foreach (var m in System.Text.RegularExpressions.Regex.Matches(line.Trim(), "\"([^\"]*)\"|(\\S+)").Cast<System.Text.RegularExpressions.Match>())
            words.Add(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value);
        return words;
    }

    /// <summary>An active object by name, or by a path "Parent/Child" below one.</summary>
    public static GameObject Find(string path)
    {
        // The first part goes through GameObject.Find, which finds only active objects; later
        // parts walk Transform.Find child by child. Any miss or inactive result throws
        // ArgumentException.
        var parts = path.Split('/');
        var g = GameObject.Find(parts[0]);
        foreach (var part in parts.Skip(1)) g = g ? g.transform.Find(part)?.gameObject : null;
        return g && g.activeInHierarchy ? g : throw new ArgumentException("no active object " + path);
    }

    public static T Component<T>(string path) => Find(path).GetComponent<T>() ?? throw new ArgumentException(path + " has no " + typeof(T).Name);

    static IEnumerable<GameObject> Roots() => Engine.SceneRoots().Where(g => g.activeSelf);

    static void ShowTree(Transform t, int depth, System.IO.TextWriter output)
    {
        // Two spaces of indent per level; inactive children are skipped along with their subtrees.
        output.WriteLine(new string(' ', depth * 2) + t.gameObject.name);
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).gameObject.activeSelf) ShowTree(t.GetChild(i), depth + 1, output);
    }

    static void ShowObject(GameObject g, System.IO.TextWriter output)
    {
        var p = g.transform.position;
        output.WriteLine($"{g.name} (active: {g.activeInHierarchy}, tag: {g.tag}, layer: {g.layer}, position: {Format(p)}, rotation: {Format(g.transform.eulerAngles)}, scale: {Format(g.transform.localScale)})");
        // Transform is left out because position, rotation and scale are already on the header
        // line.
        foreach (var c in g.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            output.WriteLine("  " + c.GetType().Name);
            foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                output.WriteLine($"    {f.Name}: {Format(f.GetValue(c))}");
            // Lists properties only for engine components (same assembly as Component), only those
            // declared on the type itself, and no indexers.
            if (c.GetType().Assembly == typeof(Component).Assembly)
                foreach (var pr in c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(pr => pr.GetIndexParameters().Length == 0))
                    output.WriteLine($"    {pr.Name}: {Format(pr.GetValue(c))}");
        }
    }

    static string Format(object v)
    {
        switch (v)
        {
            case null: return "None";
            // Checked through Unity's bool conversion, so a destroyed object prints None.
            case UnityEngine.Object o: return o ? o.name : "None";
            // Strings are matched before IEnumerable; otherwise a string would print as a list of
            // chars.
            case string s: return "\"" + s + "\"";
            // -0 equals 0, so it prints as 0. "0.###" keeps at most three decimals, so 0.30000001
            // prints 0.3.
            case float f: return (f == 0 ? 0f : f).ToString("0.###", System.Globalization.CultureInfo.InvariantCulture);
            case Vector3 v3: return $"({Format(v3.x)}, {Format(v3.y)}, {Format(v3.z)})";
            case Vector2 v2: return $"({Format(v2.x)}, {Format(v2.y)})";
            case IEnumerable e: return "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]";
            default: return v.ToString();
        }
    }
}
