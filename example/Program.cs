// The example: starts the OnePlay server stand-in and the game in Home, runs the frames, and reads
// the player's input as lines, printing what the screen shows after each.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program {
    public const float FrameTime = 0.02f;

    public static int Main() {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        var server = new OnePlayServer(Path.Combine(AppContext.BaseDirectory, "oneplay-data.json")).Start();
        Scenes.ServerUrl = server.Url;
        Start();
        Console.WriteLine(Screen());
        string line;
        while ((line = Console.ReadLine()) != null) {
            string error = Input(line);
            Console.WriteLine(error ?? Screen());
        }
        server.Stop();
        return 0;
    }

    /// <summary>Loads the first scene of the build, Home, and runs its first frame.</summary>
    public static void Start() {
        Scenes.Register();
        SceneManager.LoadScene(0);
        EngineHost.Frame(FrameTime);
    }

    public static void Wait(float seconds) {
        for (int i = 0; i < Math.Round(seconds / FrameTime); i++) EngineHost.Frame(FrameTime);
    }

    /// <summary>Takes one input line and runs the frames after it; an error text when the line is not understood.</summary>
    public static string Input(string line) {
        string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return null;
        float x, y, s;
        if (w[0] == "wait" && w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out s)) Wait(s);
        else if (w[0] == "touch" && w.Length == 3 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) UnityEngine.Input.Touch(new Vector3(x, y, 0));
        else if (w[0] == "release" && w.Length == 1) UnityEngine.Input.Touch(null);
        else if (w[0] == "key" && w.Length == 2 && w[1] == "escape") UnityEngine.Input.PressKey(KeyCode.Escape);
        else if (w[0] == "tap" && (w.Length == 2 || w.Length == 3)) { if (!Tap(w[1], w.Length == 3 ? w[2] : null)) return "no button sends " + w[1]; }
        else return "lines: wait SECONDS | touch X Y | release | key escape | tap NAME [ARG]";
        // Two frames: a scene asked for in the first has begun by the end of the second.
        if (w[0] != "wait") Wait(2 * FrameTime);
        return null;
    }

    /// <summary>A button's message to the first object on screen that receives it.</summary>
    static bool Tap(string name, string arg) {
        foreach (GameObject go in EngineHost.Objects.Where(g => g.activeInHierarchy))
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
                foreach (MethodInfo m in b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == name && m.GetParameters().Length == (arg == null ? 0 : 1)) {
                        go.SendMessage(name, arg == null ? null : Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture));
                        return true;
                    }
        return false;
    }

    /// <summary>The scene, every text on show and the popups open.</summary>
    public static string Screen() {
        var live = EngineHost.Objects.Where(g => g.activeInHierarchy).ToList();
        string text = "scene: " + SceneManager.GetActiveScene().name + "\n";
        foreach (GameObject go in live)
            if (go.GetComponent<TextMesh>() != null) text += go.name + ": " + go.GetComponent<TextMesh>().text.Replace("\n", "\n  ") + "\n";
        return text + "popups: " + string.Join(" ", live.Where(g => g.name.StartsWith("Popup") && g.transform.localScale.x > 0).Select(g => g.name));
    }
}
