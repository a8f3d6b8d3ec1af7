// The example: starts the OnePlay server stand-in and the game in Home, runs the frames, and reads
// the player's input as lines, printing what the screen shows after each.
using System;
using System.Collections.Generic;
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
        else if (w[0] == "tap" && (w.Length == 2 || w.Length == 3)) { string error = Tap(w[1], w.Length == 3 ? w[2] : null); if (error != null) return error; }
        else return "lines: wait SECONDS | touch X Y | release | key escape | tap NAME [ARG]";
        // Two frames: a scene asked for in the first has begun by the end of the second.
        if (w[0] != "wait") Wait(2 * FrameTime);
        return null;
    }

    /// <summary>A button's message to the first object on screen that receives it; an error text when none does or the argument doesn't fit.</summary>
    static string Tap(string name, string arg) {
        foreach (GameObject go in EngineHost.Objects.Where(g => g.activeInHierarchy))
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
                foreach (MethodInfo m in b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == name && m.GetParameters().Length == (arg == null ? 0 : 1)) {
                        object value = null;
                        if (arg != null) {
                            Type type = m.GetParameters()[0].ParameterType;
                            try { value = Convert.ChangeType(arg, type, CultureInfo.InvariantCulture); }
                            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException) { return name + " takes " + type.Name + ", not " + arg; }
                        }
                        go.SendMessage(name, value);
                        return null;
                    }
        return "no button sends " + name;
    }

    /// <summary>The scene, every text on show, the objects with a sprite or a collider (the screen's edges
    /// aside) by name and sprite, what plays, and the popups open with their active buttons.</summary>
    public static string Screen() {
        var live = EngineHost.Objects.Where(g => g.activeInHierarchy).ToList();
        string text = "scene: " + SceneManager.GetActiveScene().name + "\n";
        foreach (GameObject go in live)
            if (go.GetComponent<TextMesh>() != null) text += go.name + ": " + go.GetComponent<TextMesh>().text.Replace("\n", "\n  ") + "\n";
        var shown = live.Where(g => (g.GetComponent<tk2dSprite>() != null || g.GetComponent<Collider2D>() != null) && g.tag != "BoderDeathBullet")
            .GroupBy(g => (g.name + " " + (g.GetComponent<tk2dSprite>() == null ? "" : g.GetComponent<tk2dSprite>().name)).Trim())
            .Select(g => g.Key + (g.Count() > 1 ? " x" + g.Count() : ""));
        text += "objects: " + string.Join(", ", shown) + "\n";
        SoundController sound = SoundController.Instance;
        if (sound != null) text += "music: " + (sound.musicPlaying ? "on" : "off") + ", last sound: " + (sound.lastSound == "" ? "none" : sound.lastSound) + "\n";
        return text + "popups: " + string.Join(" ", live.Where(g => g.name.StartsWith("Popup") && g.transform.localScale.x > 0).Select(g => Buttons(live, g)));
    }

    static string Buttons(List<GameObject> live, GameObject popup) {
        var buttons = live.Where(b => b.transform.parent == popup.transform && b.GetComponent<TextMesh>() == null).Select(b => b.name).ToList();
        return popup.name + (buttons.Count == 0 ? "" : " (" + string.Join(" ", buttons) + ")");
    }
}
