/*
 * Drives the engine from standard input. Main first takes an optional "WIDTHxHEIGHT" argument for
 * the screen size. If GAME_SERVER is set, it points the stats and abuse URLs at that host. It then
 * wires the engine's printing, scene names and scene building to the console and Scenes, and loads
 * scene 0. Each non-blank input line goes to Command, which sets input state around one or more
 * Engine.Frame calls. A failed parse prints "bad command" and the loop reads on. Show prints the
 * GUI items and every live object's transform, renderer, inset, mesh and audio state.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the Unity player's part: builds the scenes, runs frames of 0.02 s, takes the player's
/// input as typed commands, one a line, and prints the screen.
/// </summary>
static class Program
{
    static bool started;

    static void Main(string[] args)
    {
        // Float parsing and the "0.00" formats in Show then use a dot, whatever the machine's
        // locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        if (args.Length > 0)
        {
            // "1024x600" gives a width of 1024 and a height of 600.
            string[] size = args[0].Split('x');
            Screen.width = int.Parse(size[0]);
            Screen.height = int.Parse(size[1]);
        }
        string server = Environment.GetEnvironmentVariable("GAME_SERVER");
        if (!string.IsNullOrEmpty(server))
        {
            GameLang.statsURL = PointAt(GameLang.statsURL, server);
            GameLang.abuseURL = PointAt(GameLang.abuseURL, server);
        }
        Engine.Print = Console.WriteLine;
        Engine.SceneNames = Scenes.Names;
        Engine.BuildScene = Scenes.Build;
        Engine.LoadNow(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            try { Command(words, line); }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine("bad command: " + line);
            }
        }
    }

    /// <summary>The url with its scheme and host replaced by the server's.</summary>
    static string PointAt(string url, string server)
    {
        Uri uri = new Uri(url);
        return server.TrimEnd('/') + uri.PathAndQuery;
    }

    static void Command(string[] words, string line)
    {
        // A saved game's prefs come before the menu's first frame.
        if (words[0] == "pref")
        {
            PlayerPrefs.SetInt(words[1], int.Parse(words[2]));
            return;
        }
        // Any command other than pref first runs the menu's first frame, so prefs given before it
        // are already set when that frame runs.
        if (!started) { started = true; Engine.Frame(); }
        // Every verb except type and key parses its other words as floats, unknown verbs included,
        // so "foo x" fails here and prints "bad command" rather than "unknown command".
        float[] n = words[0] == "type" || words[0] == "key" ? null : words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
        switch (words[0])
        {
            case "click":
                // A click is two frames: one with the button pressed and held, then one with it
                // released.
                Mouse(true, true, false, n[0], n[1]);
                Mouse(false, false, true, n[0], n[1]);
                break;
            case "drag":
                Mouse(true, true, false, n[0], n[1]);
                // Four in-between frames with the button held: drag 0 0 100 40 passes (25,10),
                // (50,20), (75,30) and (100,40), then a release frame at the end point, six frames
                // in all.
                for (int i = 1; i <= 4; i++) Mouse(false, true, false, n[0] + (n[2] - n[0]) * i / 4, n[1] + (n[3] - n[1]) * i / 4);
                Mouse(false, false, true, n[2], n[3]);
                break;
            case "swipe":
                Touch(TouchPhase.Began, n[0], n[1]);
                // Equal start and end make a tap: one Began frame, then one Ended frame.
                if (n[0] != n[2] || n[1] != n[3])
                    for (int i = 1; i <= 5; i++) Touch(TouchPhase.Moved, n[0] + (n[2] - n[0]) * i / 5, n[1] + (n[3] - n[1]) * i / 5);
                Touch(TouchPhase.Ended, n[2], n[3]);
                // This sets the touch again with 0 in place of Touch's 1 and runs no frame, so the
                // Ended touch is not left in place for later frames.
                Input.SetTouch(0, TouchPhase.Ended, 0, 0);
                break;
            case "key":
                // The name must match a KeyCode member, case included; otherwise Enum.Parse throws
                // ArgumentException and the line prints as bad. The key is down for exactly one
                // frame.
                Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                Engine.Frame();
                Input.SetKey(KeyCode.None);
                break;
            case "type":
                // Everything after "type " is taken raw, inner spaces kept; a bare "type" sends an
                // empty string.
                Input.typed = line.Length > 5 ? line.Substring(5) : "";
                Engine.Frame();
                break;
            case "wait":
                // Seconds become whole frames: wait 1 runs 50 frames, and a wait of under half a
                // frame, or a negative one, runs none.
                for (int i = (int)Math.Round(n[0] / Engine.FrameTime); i > 0; i--) Engine.Frame();
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>One frame with the mouse so; x and y are pixels from the top-left.</summary>
    static void Mouse(bool down, bool held, bool up, float x, float y)
    {
        // Input y counts from the bottom, as in Unity: at the default height of 480, click 100 50
        // reaches the scripts as y 430.
        Input.SetMouse(down, held, up, x, Screen.height - y);
        Engine.Frame();
        // The position stays but every button flag clears, so the next frame sees no press unless
        // one is set again.
        Input.SetMouse(false, false, false, x, Screen.height - y);
    }

    static void Touch(TouchPhase phase, float x, float y)
    {
        Input.SetTouch(1, phase, x, Screen.height - y);
        Engine.Frame();
    }

    static void Show()
    {
        Console.WriteLine(string.Format("screen at {0:0.00} s in scene {1} {2}", Time.time, Application.loadedLevel, Application.loadedLevelName));
        foreach (GuiItem item in GUI.items) Console.WriteLine("gui " + item);
        foreach (GameObject o in Engine.Live())
        {
            string s = "object " + PathOf(o.transform) + " " + o.transform.position;
            float angle = o.transform.rotation.eulerAngles.z;
            // Both 0 and 360 count as unrotated.
            if (Math.Abs(angle) > 0.01f && Math.Abs(angle - 360) > 0.01f) s += string.Format(" rot {0:0.0}", angle);
            if (o.transform.localScale != new Vector3(1, 1, 1)) s += " scale " + o.transform.localScale;
            Renderer r = o.renderer;
            LineRenderer line = r as LineRenderer;
            if (line != null) s += " line " + line.points[0] + " " + line.points[1];
            if (r != null)
                s += (r.enabled ? " shown" : " hidden") + (r.material.mainTexture == null ? "" : " [" + r.material.mainTexture.name + "]")
                    + string.Format(" alpha {0:0.00}", r.material.color.a);
            GUITexture inset = o.GetComponent<GUITexture>();
            if (inset != null) s += " inset " + inset.pixelInset;
            MeshFilter filter = o.GetComponent<MeshFilter>();
            if (filter != null && filter.mesh != null) s += " mesh " + string.Join(" ", filter.mesh.vertices);
            AudioSource audio = o.audio;
            if (audio != null)
                s += string.Format(" volume {0:0.00}", audio.volume) + (audio.mute ? " muted" : "") + (audio.isPlaying ? " playing " + audio.clip.name : "");
            Console.WriteLine(s);
        }
    }

    static string PathOf(Transform t)
    {
        // A name is printed after all its parents, for example "Sphere/Plane".
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }
}
