// The start (host/): does the Unity player's part and no more. It loads the scene DiveScene builds,
// runs frames at a fixed step of game time, delivers typed commands as taps, and prints what the
// screen shows after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Holds every message logged through Unity since the last Screen call; Screen prints it and
    /// empties it.
    /// </summary>
    static readonly List<string> log = new List<string>();

    /// <summary>Builds and loads the scene and runs its first frame.</summary>
    public static void Start()
    {
        Engine.Reset();
        log.Clear();
        // The handler is attached before Build and Load, so messages from building the scene and
        // from its first frame reach the first screen.
        Application.logMessageReceived = (message, stackTrace, type) => log.Add(message);
        DiveScene.Build();
        Engine.Load();
        Engine.Step();
    }

    public static void Stop()
    {
        // Preferences are saved before the reset, so values set during the run are written.
        PlayerPrefs.Save();
        Engine.Reset();
    }

    public static void Frames(float seconds)
    {
        // Seconds are rounded to whole frames: 2.4 frames' worth runs 2 frames, and under half a
        // frame runs none. A quit request stops the loop between frames.
        for (int i = (int)Math.Round(seconds / Engine.FrameTime); i > 0 && !Engine.quitRequested; i--) Engine.Step();
    }

    /// <summary>Runs one command in the frame it is typed, and returns the screen after it.</summary>
    public static string Execute(string line)
    {
        // This gives the command word and the rest of the line, kept whole with its spaces. A
        // blank line gives no words and only prints the screen.
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1].Trim() : null;
        try
        {
            switch (words.Length == 0 ? string.Empty : words[0])
            {
                case "": break;
                case "wait":
                    Frames(float.Parse(arg, CultureInfo.InvariantCulture));
                    break;
                case "key":
                    // Key names are matched without regard to case.
                    Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
                    Frames(2 * Engine.FrameTime);
                    break;
                case "focus":
                    Engine.Focus(bool.Parse(arg));
                    Engine.Step();
                    break;
                case "toggle":
                    // Find throws for an inactive object, so only toggles on a shown panel can be
                    // flipped.
                    UIToggle toggle = Find(arg).GetComponent<UIToggle>();
                    toggle.value = !toggle.value;
                    Engine.Step();
                    break;
                default:
                    Tap(words[0], arg);
                    Engine.Step();
                    break;
            }
        }
        catch (Exception e)
        {
            // Parse failures, a missing object or method, and any exception thrown by the command
            // land here and print with the next screen; work done before the throw stays done.
            log.Add("Error: " + e.Message);
        }
        return Screen();
    }

    /// <summary>Object.Method [arg]: sends Method to each script on the named active object.</summary>
    static void Tap(string target, string arg)
    {
        int dot = target.IndexOf('.');
        if (dot < 0) throw new ArgumentException("unknown command " + target);
        string method = target.Substring(dot + 1);
        bool found = false;
        foreach (MonoBehaviour script in Find(target.Substring(0, dot)).GetComponents<MonoBehaviour>())
        {
            // Public and private instance methods both match. GetMethod throws
            // AmbiguousMatchException for an overloaded name, which Execute reports as an error.
            MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) continue;
            found = true;
            ParameterInfo[] ps = m.GetParameters();
            // Every script on the object that has the method gets it, each with an argument
            // converted from the same text; only the first parameter is filled.
            Engine.Send(script, method, ps.Length == 0 ? null : Argument(arg, ps[0]));
        }
        if (!found) throw new ArgumentException("no method " + target);
    }

    static object Argument(string arg, ParameterInfo p)
    {
        Type t = p.ParameterType;
        // Without text, the parameter's default is used, or else zero or false for value types and
        // null for others. So "Obj.Method" alone sends false to a bool parameter that has no
        // default.
        if (arg == null) return p.HasDefaultValue ? p.DefaultValue : t.IsValueType ? Activator.CreateInstance(t) : null;
        if (t == typeof(bool)) return bool.Parse(arg);
        if (t == typeof(float)) return float.Parse(arg, CultureInfo.InvariantCulture);
        if (t == typeof(int)) return int.Parse(arg, CultureInfo.InvariantCulture);
        if (t == typeof(string)) return arg;
        // A prefab of that name wins over an active scene object. A component parameter gets the
        // object's component of that type, or null if it has none.
        GameObject go = DiveScene.Prefabs.TryGetValue(arg, out GameObject prefab) ? prefab : Find(arg);
        return t == typeof(GameObject) ? go : (object)go.GetComponent(t);
    }

    static GameObject Find(string name)
    {
        // GameObject.Find sees only active objects, so a hidden panel's buttons cannot be tapped.
        GameObject go = GameObject.Find(name);
        if (!go) throw new ArgumentException("no active object " + name);
        return go;
    }

    /// <summary>The lines logged since the last screen, the shown panels, labels and toggles, and the diver.</summary>
    public static string Screen()
    {
        StringBuilder text = new StringBuilder();
        foreach (string line in log) text.AppendLine("| " + line);
        log.Clear();
        List<string> shown = new List<string>();
        List<string> labels = new List<string>();
        foreach (GameObject go in DiveScene.Ui)
        {
            if (!go.activeInHierarchy) continue;
            UILabel label = go.GetComponent<UILabel>();
            UIToggle toggle = go.GetComponent<UIToggle>();
            // A label with empty text appears nowhere, not even under shown; labels and toggles
            // never appear in the shown list.
            if (label) { if (label.text.Length > 0) labels.Add(go.name + ": " + label.text); }
            else if (toggle) labels.Add(go.name + ": [" + (toggle.value ? "x" : " ") + "]");
            else shown.Add(go.name);
        }
        text.AppendLine("shown: " + string.Join(", ", shown));
        foreach (string label in labels) text.AppendLine("  " + label);
        // This line appears only while a Diver holds Diver.I.
        if (Diver.I)
            text.AppendLine("diver: " + Diver.I.state + ", height " + Diver.I.transform.position.y.ToString("0.0", CultureInfo.InvariantCulture)
                + " m, turns " + Diver.I.turns.ToString("0.00", CultureInfo.InvariantCulture));
        return text.ToString();
    }
}
