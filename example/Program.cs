/*
 * Main loads the scene named by its first argument, then hands each line of standard input to
 * Step. Load resets the engine, builds one named scene in code and keeps a function that formats
 * that scene's state. Step turns one line into Input values, runs its frames through Engine.Frame
 * and returns that function's text. Load must come before Step, because Step calls what Load
 * stored.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part, as Unity's editor and devices do it: builds a scene in code as its scene file
/// would, then runs "[N] word..." lines from standard input, N frames holding that input, and
/// prints the scene's state after each.
/// </summary>
public static class Program
{
    /// <summary>
    /// Set by Load; Step calls it after its last frame, so the text shows the state after that
    /// frame.
    /// </summary>
    static Func<string> state;

    public static void Main(string[] args)
    {
        // Width and height are parsed only when both are given; otherwise the scene runs at 800 by
        // 480.
        Load(args[0], args.Length > 2 ? int.Parse(args[1]) : 800, args.Length > 2 ? int.Parse(args[2]) : 480);
        string line;
        // Ends when input runs out or once Application.Quit has set isQuitting.
        while (!Application.isQuitting && (line = Console.ReadLine()) != null)
            Console.WriteLine(Step(line));
    }

    public static void Load(string scene, int width = 800, int height = 480)
    {
        // Reset empties the object list and clears the mouse, pause and quit flags, so no objects
        // carry over between loads.
        Engine.Reset(width, height);
        // Set before the scene is built, because AddComponent calls Awake at once, before any
        // frame.
        Application.loadedLevelName = scene;
        state = scene switch
        {
            "MainMenu" => MainMenu(false),
            "About" => MainMenu(true),
            "Dialog" => Dialog(),
            "Menu" => Menu(),
            "Race" => Race(),
            "Touch" => TouchScene(),
            _ => throw new ArgumentException("no scene " + scene),
        };
    }

    public static string Step(string line)
    {
        // Example: "2 Vertical=0.5" gives two frames with the Vertical axis at 0.5. An empty line
        // gives one frame with no axes, no touches and no click.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        bool counted = words.Length > 0 && int.TryParse(words[0], out _);
        int frames = counted ? int.Parse(words[0]) : 1;
        var touches = new List<Touch>();
        // Axes last for one line only; an axis the line does not name reads 0 through GetAxis.
        Input.axes.Clear();
        for (int i = counted ? 1 : 0; i < words.Length; i++)
        {
            string word = words[i];
            // Escape and click act only on the line's first frame, because Engine.Frame clears
            // keysDown and mouseButtonDown after each frame. Axes, the mouse position and touches
            // hold for all of the line's frames.
            if (word == "Escape")
                Input.keysDown.Add(KeyCode.Escape);
            else if (word.Contains('='))
                Input.axes[word.Split('=')[0]] = Number(word.Split('=')[1]);
            else if (word == "mouse" || word == "click")
            {
                // Each ++i takes the next word, so "click 70 253" puts the mouse at x 70, y 253,
                // with y counted from the screen's bottom; too few words throw.
                Input.mousePosition = new Vector3(Number(words[++i]), Number(words[++i]), 0);
                Input.mouseButtonDown = word == "click";
            }
            else if (word == "touch")
                touches.Add(new Touch { phase = Enum.Parse<TouchPhase>(words[++i]), position = new Vector2(Number(words[++i]), Number(words[++i])) });
            else
                throw new ArgumentException("unknown word " + word);
        }
        // Replaced on every line, so a touch lasts only for the line that names it.
        Input.touches = touches.ToArray();
        for (int frame = 0; frame < frames && !Application.isQuitting; frame++)
            Engine.Frame();
        return state();
    }

    /// <summary>
    /// Invariant culture, so "0.5" parses the same under any locale.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
    /// <summary>
    /// Up to four decimals with trailing zeros dropped: 49.7 prints as "49.7" and 0 as "0".
    /// </summary>
    static string Text(float value) => value.ToString("0.####", CultureInfo.InvariantCulture);
    static string Text(Vector3 v) => Text(v.x) + "," + Text(v.y) + "," + Text(v.z);

    static MainMenuNew AddMenu()
    {
        // The camera is created first so that Camera.main, which takes the first object holding a
        // camera, finds it.
        new GameObject("Main Camera").AddComponent<Camera>();
        return new GameObject("Menu").AddComponent<MainMenuNew>();
    }

    static Func<string> MainMenu(bool showAbout)
    {
        MainMenuNew menu = AddMenu();
        // Set after AddComponent has run Awake but before the first frame runs Start.
        menu.showAbout = showAbout;
        return () => "drawn=" + string.Join(",", GUI.drawn) + " Isdialog=" + menu.Isdialog + " showAbout=" + menu.showAbout
            + " sound=" + menu.soundButton.normal.background?.name + " SOUND=" + PlayerPrefs.GetString("SOUND", "none") + " pause=" + AudioListener.pause;
    }

    /// <summary>
    /// A level whose own script shows the main menu's dialog in its OnGUI.
    /// </summary>
    public class DialogCaller : MonoBehaviour
    {
        public MainMenuNew menu;

        /// <summary>
        /// Added after MainMenuNew on the same object, so each frame calls this OnGUI after the
        /// menu's own.
        /// </summary>
        public virtual void OnGUI()
        {
            menu.dialog();
        }
    }

    static Func<string> Dialog()
    {
        MainMenuNew menu = AddMenu();
        menu.gameObject.AddComponent<DialogCaller>().menu = menu;
        return () => "drawn=" + string.Join(",", GUI.drawn) + " loadedLevelName=" + Application.loadedLevelName;
    }

    static Func<string> Menu()
    {
        // At z -10 with no rotation it looks along +z, so a ray from it reaches boxes at z 0.
        new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        // At 800 by 480 with orthographicSize 5, a unit is 48 pixels. Screen y 288 is therefore
        // world y 1 (Play) and y 192 is world y -1 (Quit); each box spans screen x 328 to 472.
        var boxes = new[] { MenuBox("Play", 1, false), MenuBox("Quit", -1, true) };
        return () => string.Join(" ", boxes.Select(box => box.name + "=" + box.GetComponent<Renderer>().material.color));
    }

    static GameObject MenuBox(string name, float y, bool isQuit)
    {
        var box = new GameObject(name);
        box.transform.position = new Vector3(0, y, 0);
        box.AddComponent<Collider>().size = new Vector3(3, 1, 1);
        box.AddComponent<Renderer>();
        box.AddComponent<MenuControl>().isQuit = isQuit;
        return box;
    }

    static Func<string> Race()
    {
        // Pieces one to five all start at z 0, and piece six starts at -49.
        var pieces = Enumerable.Range(1, 6).Select(n => new GameObject("track" + n)).ToArray();
        pieces[5].transform.position = new Vector3(0, 0, -49);
        var bottom = new GameObject("TrackBottomCollider");
        bottom.AddComponent<Collider>().size = new Vector3(10, 1, 49.7f);
        var car = new GameObject("Car");
        Rigidbody body = car.AddComponent<Rigidbody>();
        // Physics.Step divides each wheel's torque by radius times mass. A torque of 47.5 at
        // radius 0.3 and mass 10 therefore adds about 0.32 speed a frame.
        body.mass = 10;
        AudioSource sound = car.AddComponent<AudioSource>();
        Player player = car.AddComponent<Player>();
        player.FrontWheel = car.AddComponent<WheelCollider>();
        player.BackWheel = car.AddComponent<WheelCollider>();
        player.FrontWheel.radius = player.BackWheel.radius = 0.3f;
        player.GearRatio = new[] { 4f, 1.5f, 0.6f };
        player.track1 = pieces[0];
        player.track2 = pieces[1];
        player.track3 = pieces[2];
        player.track4 = pieces[3];
        player.track5 = pieces[4];
        player.track6 = pieces[5];
        player.TrackBottomCollider = bottom;
        return () =>
        {
            // onTrack is the index of the first set flag plus one, or 0 when none is set.
            bool[] onTrack = { player.onTrack1, player.onTrack2, player.onTrack3, player.onTrack4, player.onTrack5, player.onTrack6 };
            return "z=" + Text(car.transform.position.z) + " speed=" + Text(body.velocity.magnitude) + " gear=" + player.CurrentGear
                + " rpm=" + Text(player.BackWheel.rpm) + " torque=" + Text(player.BackWheel.motorTorque) + " steer=" + Text(player.FrontWheel.steerAngle)
                + " pitch=" + Text(sound.pitch) + " drag=" + Text(body.drag) + " trackCounter=" + player.trackCounter
                + " onTrack=" + (Array.IndexOf(onTrack, true) + 1) + " pieces=" + string.Join(",", pieces.Select(p => Text(p.transform.position.z)));
        };
    }

    static Func<string> TouchScene()
    {
        var camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 10, 0);
        // Turned 90 degrees about x, its forward becomes (0,-1,0), so it looks straight down at
        // the box from y 10.
        camera.transform.rotation = Quaternion.Euler(90, 0, 0);
        camera.AddComponent<ontuch>();
        var box = new GameObject("Box");
        box.AddComponent<Collider>().size = new Vector3(2, 2, 2);
        var marker = new GameObject("Marker");
        // The @ is needed because object is a C# keyword.
        new GameObject("Mover").AddComponent<TouchMove>().@object = marker;
        return () => "box=" + Text(box.transform.position) + " marker=" + Text(marker.transform.position);
    }
}
