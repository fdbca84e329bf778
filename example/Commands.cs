/*
 * Reads one typed line, turns its first word into an action on the running scene, and prints
 * either what happened or a "Can't do" message. Objects are picked by the tail of their hierarchy
 * path, with "#n" to choose among several matches. Ride controls go through InputSystem. Speed and
 * contacts go to the scene's bike. "show" and "prefs" print values through reflection and Format.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// A player's input, one typed command a line, as the host turns it into taps, contacts and frames.
public static class Commands
{
    public static void Run(string line)
    {
        // The limit of 3 keeps everything after the second word as one argument, so "type PName
        // John Smith" gives the arguments PName and "John Smith".
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // A missing argument surfaces as IndexOutOfRangeException on args[0], and a bad number as
        // FormatException; both are printed as "Can't do". Any other exception leaves Run.
        try
        {
            Console.WriteLine(Do(words[0], words.Skip(1).ToArray()));
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            Console.WriteLine("Can't do \"" + line.Trim() + "\": " + e.Message);
        }
    }

    static string Do(string command, string[] args)
    {
        switch (command)
        {
            case "open":
                Host.Open(args[0]);
                return "opened " + args[0];
            case "click":
                // Only an object that is active in the hierarchy and has a Button can be clicked;
                // Host.Click's false result is reported rather than thrown.
                GameObject button = Find(args[0], o => o.activeInHierarchy && o.GetComponent<Button>() != null);
                return Host.Click(button) ? "clicked " + Path(button) : Path(button) + " can't be pressed";
            case "type":
                Host.Type(Find(args[0], o => o.GetComponent<InputField>() != null).GetComponent<InputField>(), args.Length > 1 ? args[1] : "");
                return "typed";
            case "down":
            case "up":
                return Press(args[0], command == "down");
            case "tilt":
                Input.acceleration = new Vector3(Number(args[0]), 0, 0);
                return "tilted " + args[0];
            case "speed":
                GameObject bike = Rider();
                // Converts km/h to m/s along the bike's facing: "speed 72" sets 20 m/s.
                bike.GetComponent<Rigidbody>().velocity = bike.transform.forward * (Number(args[0]) / 3.6f);
                return "riding at " + args[0] + " km/h";
            case "touch":
                Host.Touch(Rider(), Find(args[0], o => o.activeInHierarchy));
                return "touched " + args[0];
            case "hit":
                Host.Hit(Rider(), Find(args[0], o => o.activeInHierarchy), Number(args[1]));
                return "hit " + args[0];
            case "frames":
                Host.Frames(int.Parse(args[0]));
                return "ran " + args[0] + " frames";
            case "show":
                // Rebuilds a name that had spaces in it, and matches inactive objects too.
                return Show(Find(string.Join(" ", args), o => true));
            case "install":
                AndroidJavaObject.InstalledPackages.Add(args[0]);
                return "installed " + args[0];
            case "skip":
                GoogleMobileAds.Api.RewardBasedVideoAd.Instance.ClosedEarly = true;
                return "the next reward video will be closed before its end";
            case "prefs":
                return string.Join("\n", PlayerPrefs.Entries.Select(e => e.Key + " = " + Format(e.Value)));
        }
        // Unknown commands reach this line and are reported by Run's catch.
        throw new ArgumentException("no such command; see the README");
    }

    static GameObject Rider()
    {
        // Throwing ArgumentException here makes speed, touch and hit report a missing bike instead
        // of failing on null.
        if (!RMCRealisticMotorcycleController.Inst) throw new ArgumentException("no bike in this scene");
        return RMCRealisticMotorcycleController.Inst.gameObject;
    }

    static string Press(string control, bool down)
    {
        // Array index minus one gives the axis value: brake and left give −1, gas and right give
        // +1, and a release sends 0.
        string[] vertical = { "brake", "", "gas" }, horizontal = { "left", "", "right" };
        // Fails unless a button of that name is active, so "left" is refused while a
        // gas-and-brake-only layout is shown.
        Find(control, o => o.activeInHierarchy);
        InputSystem input = UnityEngine.Object.FindObjectOfType<InputSystem>();
        if (vertical.Contains(control)) input.Vertical(down ? Array.IndexOf(vertical, control) - 1 : 0);
        else if (horizontal.Contains(control)) input.Horizontal(down ? Array.IndexOf(horizontal, control) - 1 : 0);
        else throw new ArgumentException(control + " is no ride control");
        return (down ? "pressed " : "released ") + control;
    }

    // The object whose path ends with the given name or path; the first that fits the test, or the n-th for "name#n".
    public static GameObject Find(string name, Func<GameObject, bool> fits)
    {
        int hash = name.LastIndexOf('#'), n;
        // "Stars#2" picks the second match; a '#' at index 0 or a non-number after it leaves the
        // whole text as the name.
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out n)) name = name.Substring(0, hash);
        else n = 1;
        // Matches in Host.Objects order. Skip(n − 1) with n of 0 or less skips nothing, so "#0"
        // acts like "#1".
        GameObject found = Host.Objects.Where(o => (Path(o) == name || Path(o).EndsWith("/" + name)) && fits(o)).Skip(n - 1).FirstOrDefault();
        if (found == null) throw new ArgumentException("no object " + name + " here");
        return found;
    }

    static string Path(GameObject o)
    {
        return o.transform.parent == null ? o.name : Path(o.transform.parent.gameObject) + "/" + o.name;
    }

    static string Show(GameObject o)
    {
        // The suffix tells apart an object switched off itself from one hidden only by an inactive
        // parent.
        var lines = new[] { Path(o) + (o.activeInHierarchy ? " (active)" : o.activeSelf ? " (inside an inactive object)" : " (inactive)"),
            "  position " + o.transform.position + ", rotation " + o.transform.eulerAngles }.ToList();
        foreach (Component c in o.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            // Public properties without indexers plus public fields are kept only if their value
            // has one of the printable types. A getter that throws yields null and so drops out.
            var values = c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 0).Select(p => (p.Name, Value: Read(() => p.GetValue(c))))
                .Concat(c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).Select(f => (f.Name, Value: Read(() => f.GetValue(c)))))
                .Where(v => v.Value is float || v.Value is int || v.Value is bool || v.Value is string || v.Value is Color || v.Value is Color[] || v.Value is Material || v.Value is float[] || v.Value is int[])
                .Where(v => v.Name != "name" && v.Name != "tag" && v.Name != "enabled");
            lines.Add("  " + c.GetType().Name + ": " + string.Join(", ", values.Select(v => v.Name + " " + Format(v.Value))));
        }
        return string.Join("\n", lines);
    }

    static object Read(Func<object> get)
    {
        try { return get(); }
        catch (TargetInvocationException) { return null; }
    }

    static string Format(object value)
    {
        // Collections print recursively in brackets, space-separated.
        if (value is IEnumerable list && !(value is string)) return "[" + string.Join(" ", list.Cast<object>().Select(Format)) + "]";
        if (value is Material m) return "(" + m.color + (m.mainTexture ? " " + m.mainTexture.name : "") + ")";
        // Floats print with at most two decimals and a '.' separator: 1.25 stays 1.25, 0.333
        // becomes 0.33, 120 becomes 120.
        return value is float f ? f.ToString("0.##", CultureInfo.InvariantCulture) : value is string s ? "\"" + s + "\"" : value.ToString();
    }

    /// <summary>
    /// InvariantCulture makes "0.5" parse the same on every locale.
    /// </summary>
    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }
}
