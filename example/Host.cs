using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using EVP;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Vehicles.Aeroplane;

// Does the engine's part for the game's scripts: builds each scene's objects with their fields set
// as the scenes set them, runs frames, and turns typed commands into button presses, keys and triggers.
public static class Host
{
    /// <summary>
    /// Game seconds per frame before timeScale: wait 1 runs Math.Round(1 / 0.02) = 50 frames.
    /// </summary>
    const float frame = 0.02f;
    public static bool quit;
    /// <summary>
    /// Every object made through Make for the current scene, shown or hidden; objects a script
    /// makes itself, such as iTween's fade, are never pressed or reported.
    /// </summary>
    static readonly List<GameObject> built = new List<GameObject>();
    /// <summary>
    /// A GameObject maps to its last reported activeSelf, and a Text maps to its last reported
    /// text.
    /// </summary>
    static readonly Dictionary<object, object> shown = new Dictionary<object, object>();

    // Public methods that the game calls itself, not buttons: unlocks, scores and the ad's callback.
    static readonly string[] notButtons =
    {
        "PlaneSelection.buyThisVehicle", "GamePlayManager.checkNextLevel", "GamePlayManager.calculateScores",
        "GamePlayManager.showLevelCompletePanel", "GamePlayManager.onRewardedVideoComplete", "OffsetSpinner.levelComplete",
    };

    static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>
    {
        ["Splash"] = () => Script<splashscreen>("splashscreen").sceneName = "MainMenu",
        ["MainMenu"] = () => Menu<MainMenuManager>(),
        ["ModSelection"] = () => Menu<ModSelection>(),
        ["PlaneSelection"] = () => Menu<PlaneSelection>().planes = Many("plane", 5),
        ["LevelSelection"] = () => Menu<LevelSelectionController>().lockImg = Many("lockImg", 2),
    };

    // The level scenes of modes 1 to 5; "GamePlay", the level being played, is that of GameConstants.activeMod.
    static readonly string[] levelScenes = { "Parking", "Ring", "Crash", "City", "Sea" };

    static Host()
    {
        foreach (var level in levelScenes) scenes[level] = () => Level(level);
        // Maps "GamePlay" to a level scene: with activeMod 3 it becomes levelScenes[2], "Crash".
        // With activeMod 0, or any name not in the table, the lookup fails and the null tells
        // LoadScene the scene isn't in the build.
        SceneManager.sceneBuilder = name =>
            scenes.TryGetValue(name == "GamePlay" && GameConstants.activeMod > 0 ? levelScenes[GameConstants.activeMod - 1] : name, out var build) ? () => Build(build) : null;
        Application.quitting += () => quit = true;
    }

    // Starts the engine at the splash scene.
    public static string Start()
    {
        quit = false;
        Time.timeScale = 1;
        // Loading Splash builds and wakes its objects; the one frame then sends them Start and
        // Update.
        return Capture(() => { SceneManager.LoadScene("Splash"); EngineLoop.Frame(frame); });
    }

    // Runs one command and returns what it printed.
    public static string Do(string line)
    {
        return Capture(() =>
        {
            var error = Command(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
            if (error != null)
            {
                Console.WriteLine(error);
                return;
            }
            Console.WriteLine("[" + SceneManager.GetActiveScene().name + "]");
            Report(true);
        });
    }

    // The scene's object of that name, shown or hidden.
    public static GameObject Find(string name)
    {
        // Searches the built list, so hidden objects are found too, unlike GameObject.Find, which
        // returns only active ones.
        return built.FirstOrDefault(o => o.name == name);
    }

    static string Command(string[] w)
    {
        if (w.Length == 0) return "unknown command";
        float value = 0;
        if (w[0] == "wait" || w[0] == "altitude" || w[0] == "slide")
        {
            if (w.Length != 2 || !float.TryParse(w[1], out value)) return "unknown command: " + string.Join(" ", w);
        }
        var player = GameObject.Find("Player");
        switch (w[0])
        {
            case "wait":
                // wait runs whole frames and returns before the extra frame at the end: wait 0.5
                // gives 25 frames, while wait 0.01 gives Math.Round(0.5), which rounds to even, so
                // no frame runs at all.
                for (int i = 0; i < Math.Round(value / frame); i++) EngineLoop.Frame(frame);
                return null;
            case "key":
                // The key is down for one frame, and Input.Clear ends that; released afterwards,
                // GetKeyUp is true in the frame that follows the switch.
                if (w.Length != 2 || !Enum.TryParse<KeyCode>(w[1], out var key)) return "unknown key";
                Input.PressKey(key);
                EngineLoop.Frame(frame);
                Input.ReleaseKey(key);
                break;
            case "enter":
                var trigger = w.Length == 2 ? GameObject.Find(w[1]) : null;
                if (trigger == null || player == null) return "no trigger " + string.Join(" ", w.Skip(1)) + " here";
                // Every MonoBehaviour on the trigger gets OnTriggerEnter with the player's
                // Collider, enabled or not; Send skips any without a one-argument method of that
                // name.
                foreach (var b in trigger.GetComponents<MonoBehaviour>()) EngineLoop.Send(b, "OnTriggerEnter", player.GetComponent<Collider>());
                break;
            case "altitude":
                if (player == null) return "no player here";
                var p = player.transform.position;
                player.transform.position = new Vector3(p.x, value, p.z);
                break;
            case "slide":
                var slider = GameObject.Find("ThrustSlider");
                if (slider == null) return "no slider here";
                slider.GetComponent<Slider>().value = value;
                // The stub Slider's value is a plain field that raises no event, so changeSpeed is
                // called by hand to apply it.
                slider.GetComponent<ToggleSpeed>().changeSpeed();
                break;
            default:
                if (!Press(w)) return "unknown command: " + string.Join(" ", w);
                break;
        }
        // Every command except wait and failures runs one more frame, so the scripts react before
        // Report.
        EngineLoop.Frame(frame);
        return null;
    }

    // A button press: the public method of that name on the scene's script that has it.
    static bool Press(string[] w)
    {
        if (w[0] == "toLevelSelection" && GameObject.Find("selectBtn") == null) return false;
        foreach (var script in built.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList())
        {
            // DeclaredOnly keeps inherited methods such as MonoBehaviour.Invoke or StartCoroutine
            // from being taken as buttons.
            var m = script.GetType().GetMethod(w[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            var ps = m?.GetParameters();
            object[] args = null;
            if (m == null || ps.Length != w.Length - 1 || notButtons.Contains(script.GetType().Name + "." + m.Name)) continue;
            if (ps.Length == 1)
            {
                // A single argument must parse as the parameter's type: "NAME 2" fits an int
                // parameter and "NAME true" a bool one; anything else moves on to the next script.
                if (ps[0].ParameterType == typeof(int) && int.TryParse(w[1], out var i)) args = new object[] { i };
                else if (ps[0].ParameterType == typeof(bool) && bool.TryParse(w[1], out var b)) args = new object[] { b };
                else continue;
            }
            m.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
            return true;
        }
        return false;
    }

    // Prints +NAME or -NAME for each object turned on or off, and NAME: TEXT for each changed Text.
    static void Report(bool print)
    {
        foreach (var o in built)
        {
            // An object seen for the first time is only recorded; a change prints +NAME when it
            // turned on and -NAME when it turned off.
            if (print && shown.TryGetValue(o, out var was) && (bool)was != o.activeSelf) Console.WriteLine((o.activeSelf ? "+" : "-") + o.name);
            shown[o] = o.activeSelf;
        }
        foreach (var t in built.Select(o => o.GetComponent<Text>()).Where(t => t != null))
        {
            if (print && shown.TryGetValue(t, out var was) && (string)was != t.text) Console.WriteLine(t.gameObject.name + ": " + t.text);
            shown[t] = t.text;
        }
    }

    static string Capture(Action action)
    {
        // Output is redirected for the action and restored in finally, so an exception still
        // resets Console.Out, but the captured text is lost with it.
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    /// <summary>
    /// Runs inside EngineLoop.Build, which holds back the Awake calls until this returns, so
    /// scripts wake with their fields already filled.
    /// </summary>
    static void Build(Action build)
    {
        built.Clear();
        shown.Clear();
        build();
        // ToList takes the scripts first, because Fill adds new objects to built; components on
        // those new objects, such as a Text, are not filled in turn.
        foreach (var script in built.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList()) Fill(script);
        Report(false);
    }

    // Each field the scene leaves unset gets a fresh object named after the field.
    static void Fill(MonoBehaviour script)
    {
        // GetFields gives public fields only, and a value type is never null, so only unset
        // GameObject, AudioClip, Text and AudioSource references are filled; arrays and other
        // types stay null.
        foreach (var f in script.GetType().GetFields().Where(f => f.GetValue(script) == null))
        {
            if (f.FieldType == typeof(GameObject)) f.SetValue(script, Make(f.Name));
            else if (f.FieldType == typeof(AudioClip)) f.SetValue(script, new AudioClip { name = f.Name });
            else if (f.FieldType == typeof(Text) || f.FieldType == typeof(AudioSource)) f.SetValue(script, Make(f.Name).AddComponent(f.FieldType));
        }
    }

    // Panels and dialogs that the code opens start hidden.
    static GameObject Make(string name)
    {
        var o = new GameObject(name);
        // The match is case-sensitive and may fall anywhere in the name, except loading, which
        // must start it: pausePanel or loadingScreen start hidden, while Player starts shown.
        o.SetActive(!Regex.IsMatch(name, "Panel|Layer|^loading|Locked|Particles"));
        built.Add(o);
        return o;
    }

    static GameObject[] Many(string name, int count)
    {
        return Enumerable.Range(1, count).Select(i => Make(name + i)).ToArray();
    }

    static T Script<T>(string name) where T : Component
    {
        return Make(name).AddComponent<T>();
    }

    static T Menu<T>() where T : Component
    {
        var camera = Make("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        return Script<T>(typeof(T).Name);
    }

    static void Level(string scene)
    {
        var gpm = Script<GamePlayManager>("GamePlayManager");
        var lm = Script<LevelManager>("LevelManager");
        var levelTime = Script<LevelTime>("levelTime");
        levelTime.gameObject.AddComponent<Text>();
        levelTime.gpm = lm.gpm = gpm;
        gpm.lm = lm;
        gpm.levelTime = levelTime;

        gpm.Player = Make("Player");
        gpm.Player.tag = "Player";
        gpm.Player.AddComponent<Collider>();
        var plane = gpm.Player.AddComponent<AeroplaneController>();
        var loader = gpm.Player.AddComponent<PlaneLoader>();
        loader.planes = Many("plane", 5);
        loader.planeFixedCam = Many("planeFixedCam", 5);
        foreach (var child in loader.planes.Concat(loader.planeFixedCam)) child.transform.parent = gpm.Player.transform;
        gpm.Player.AddComponent<PlaneAudio>();
        gpm.Player.AddComponent<RadarSystem>();

        gpm.mainCam = Make("mainCam");
        gpm.mainCam.AddComponent<AutoCam>().Target = gpm.Player.transform;
        gpm.mainCam.AddComponent<VehicleCameraController>().enabled = false;
        gpm.Arrow = Script<LookAtTargetController>("Arrow").gameObject;
        gpm.Arrow2 = Script<LookAtTargetController>("Arrow2").gameObject;
        gpm.dialog = Make("dialog");
        gpm.dialog.AddComponent<Animation>();

        var thrust = Script<ToggleSpeed>("ThrustSlider");
        thrust.gameObject.AddComponent<Slider>();
        thrust.planeController = plane;
        lm.ThrustSlider = thrust.gameObject;

        // The levels of the mode, hidden until one is started, and their start positions.
        var mode = scene.ToLower();
        var height = scene == "City" || scene == "Sea" || scene == "Crash" ? 100 : 0;
        var levels = Many(mode + "Level", 3);
        var starts = Many(mode + "Start", 3);
        foreach (var level in levels) level.SetActive(false);
        foreach (var start in starts) start.transform.position = new Vector3(0, height, 0);
        // Field names come from the lowered scene name: City fills cityLevels and
        // citystartingPositions.
        typeof(LevelManager).GetField(mode + "Levels").SetValue(lm, levels);
        typeof(LevelManager).GetField(mode + "startingPositions").SetValue(lm, starts);

        // The triggers of the level.
        var count = scene == "City" ? 10 : scene == "Parking" || scene == "Sea" ? 1 : 0;
        // City gets 10 checkpoints, Parking and Sea get one, and Ring and Crash get none;
        // checkpoint i sits at x = 100 × i.
        for (int i = 1; i <= count; i++)
        {
            var checkpoint = Script<OffsetSpinner>("checkpoint" + i);
            checkpoint.gameObject.AddComponent<Renderer>();
            checkpoint.transform.position = new Vector3(100 * i, height, 0);
            checkpoint.gpm = gpm;
            checkpoint.value = 0.5f;
        }
        gpm.ringSource = Make("ringSource").AddComponent<AudioSource>();
        for (int i = 1; scene == "Ring" && i <= 15; i++)
        {
            Script<RingCollector>("ring" + i).ringSource = gpm.ringSource;
        }
    }
}
