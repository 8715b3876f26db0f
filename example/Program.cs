/*
 * Reads commands from standard input, one line at a time, until input ends or the game asks to
 * quit, and runs each one through Do. In each line the first word picks the command and the rest
 * is its argument. A command may ask SceneManager for a scene. After every command, and after each
 * frame that Frames runs, Load builds that scene's objects in code and runs its first frame.
 * Objects are found by name in Engine.objects, which LoadScene empties, so only the current
 * scene's objects can be named. Any exception, from a command or from a game script, is printed as
 * an error line and reading goes on.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the host's part: builds the scenes' objects in code with their Inspector fields, runs
/// frames of 1/60 s on the engine stand-in, and hands on a player's commands, one a line.
/// </summary>
public static class Program
{
    /// <summary>
    /// Show prints these keys' saved ints, and an unset key prints as 0; GameOver is printed apart
    /// because it is a string.
    /// </summary>
    static readonly string[] savedKeys = { "TotalEarning", "Vehicle", "Vehicle1", "Vehicle2", "Vehicle3", "Vehicle4", "quality", "settingpannel", "Controls", "Level", "Earning", "Time" };
    /// <summary>
    /// Name of the last scene that Load built; only Load sets it, and the tests read it to see
    /// where play went.
    /// </summary>
    public static string scene;

    public static void Main()
    {
        string line;
        while (!Application.quitAsked && (line = Console.ReadLine()) != null)
        {
            Do(line);
        }
        if (Application.quitAsked)
        {
            Console.WriteLine("the game asked to quit");
        }
    }

    public static void Do(string line)
    {
        // Only the first word is split off, so "scene Bus Selection" gives the command "scene" and
        // the name "Bus Selection" with its space kept.
        string[] words = line.Trim().Split(' ', 2);
        // A command with no argument gets an empty name, which int.Parse rejects with an error
        // line.
        string name = words.Length > 1 ? words[1] : "";
        try
        {
            switch (words[0])
            {
                case "scene": SceneManager.LoadScene(name); break;
                case "click": Click(name.Split(' ')); break;
                case "frames": Frames(int.Parse(name)); break;
                // The key stays held only until the end of the next frame that Frames runs, which
                // resets it to None; a name not in KeyCode ends as an error line.
                case "key": Input.held = Enum.Parse<KeyCode>(name); break;
                case "cash": PlayerPrefs.SetInt("TotalEarning", int.Parse(name)); break;
                case "level":
                    // The number is saved before Level1 is built, so it is already in PlayerPrefs
                    // when the level's behaviours first run in Load; every level number uses the
                    // same Level1 scene.
                    PlayerPrefs.SetInt("Level", int.Parse(name));
                    SceneManager.LoadScene("Level1");
                    break;
                // Puts the selected vehicle 2 units above the named object, e.g. at (0, 2, 0)
                // above Endpositionparent at the origin; no frame runs until a frames command.
                case "drive": Vehicle().transform.position = Named(name).transform.position + Vector3.up * 2; break;
                // Contacts reach the vehicle's behaviours as messages that carry the named
                // object's Collider, which is null for an object built without one.
                case "enter": Vehicle().SendMessage("OnTriggerEnter", Named(name).GetComponent<Collider>()); break;
                case "exit": Vehicle().SendMessage("OnTriggerExit", Named(name).GetComponent<Collider>()); break;
                case "hit": Vehicle().SendMessage("OnCollisionEnter", new Collision(Named(name).GetComponent<Collider>())); break;
                case "show": Show(); break;
                default: throw new ArgumentException("unknown command: " + line);
            }
            // Any command, above all a click, may have asked for a scene, so that scene is built
            // before the next command looks up objects.
            Load();
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + e.Message);
        }
    }

    // Any object of the scene by name, active or not.
    public static GameObject Named(string name)
    {
        // With duplicate names, the object built first wins.
        return Engine.objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object named " + name);
    }

    static GameObject Vehicle()
    {
        // Only Level1 builds a Game Manager, so in other scenes drive, enter, exit and hit end as
        // error lines.
        return Named("Game Manager").GetComponent<hudcamera>().selectedvehicle;
    }

    // As a Button's OnClick: the public method of a behaviour in the scene, with an int where it
    // takes one.
    static void Click(string[] words)
    {
        // GetComponent gives only the first behaviour of each object, and DeclaredOnly skips
        // inherited methods such as StartCoroutine; the first object, in build order, whose
        // behaviour declares the method is called.
        foreach (MonoBehaviour behaviour in Engine.objects.Select(o => o.GetComponent<MonoBehaviour>()).Where(b => b != null))
        {
            MethodInfo m = behaviour.GetType().GetMethod(words[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
            if (m != null)
            {
                // The second word is parsed only for a method that takes a parameter, so such a
                // method needs a form like "click Name 2", and without the number it fails as an
                // error.
                m.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new object[] { int.Parse(words[1]) }, null);
                return;
            }
        }
        throw new ArgumentException("no button calls " + words[0]);
    }

    static void Frames(int count)
    {
        // Each frame is 1/60 s before Time.timeScale is applied; frames stop early once the game
        // asks to quit.
        for (int i = 0; i < count && !Application.quitAsked; i++)
        {
            Engine.Frame(1f / 60);
            Input.held = KeyCode.None;
            // A scene asked for during a frame is built here at once, so the next frame runs in
            // it.
            Load();
        }
    }

    // Builds the scene that the code asked for and runs its first frame.
    static void Load()
    {
        // This is a loop because the first frame of a new scene may ask for yet another scene.
        while (SceneManager.asked != null && !Application.quitAsked)
        {
            scene = SceneManager.asked;
            // The request is cleared before building, so a request made during the scene's first
            // frame is seen by the next pass.
            SceneManager.asked = null;
            Console.WriteLine("scene " + scene + " loaded");
            // A scene with no builder here, such as Level Selection or Game Over, is announced and
            // left empty, but it still gets its frame.
            if (scene == "Main Menu")
            {
                MainMenu();
            }
            else if (scene == "Bus Selection")
            {
                BusSelection();
            }
            else if (scene == "Level1")
            {
                Level1();
            }
            // This frame runs Awake, Start and the first Update of the new behaviours, and steps
            // their due coroutines.
            Engine.Frame(1f / 60);
        }
    }

    static void Show()
    {
        Console.WriteLine("scene: " + scene);
        // Active means live, so an object whose own flag is set but whose parent is hidden is left
        // out.
        Console.WriteLine("active: " + string.Join(", ", Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.name)));
        foreach (Text t in Engine.objects.Select(o => o.GetComponent<Text>()).Where(t => t != null))
        {
            Console.WriteLine(t.gameObject.name + ":" + t.text);
        }
        Console.WriteLine(string.Join(" ", savedKeys.Select(k => k + "=" + PlayerPrefs.GetInt(k))) + " GameOver=" + PlayerPrefs.GetString("GameOver"));
        Console.WriteLine("timeScale=" + Time.timeScale + " quality=" + QualitySettings.GetQualityLevel());
    }

    static GameObject New(string name, bool active = true, GameObject parent = null)
    {
        GameObject o = new GameObject(name);
        // A child keeps its own flag but is live only while every parent is active too.
        o.SetActive(active);
        if (parent != null)
        {
            o.transform.parent = parent.transform;
        }
        return o;
    }

    static GameObject At(string name, float x, float z, bool active = true)
    {
        GameObject o = New(name, active);
        o.transform.position = new Vector3(x, 0, z);
        return o;
    }

    static GameObject Box(string name, string tag, float x, float z)
    {
        GameObject o = At(name, x, z);
        o.tag = tag;
        // The box is 4 by 1 by 8 and centred on (x, 0, z), so it spans x − 2 to x + 2 and z − 4 to
        // z + 4; e.g. Obstacle at x = 10 covers x 8 to 12.
        o.AddComponent<Collider>().size = new Vector3(4, 1, 8);
        return o;
    }

    static void MainMenu()
    {
        qualitysetting settings = New("Settings").AddComponent<qualitysetting>();
        // The markers start hidden under the hidden panel, so they are live only once both are
        // shown.
        settings.settingpannel = New("settingpannel", false);
        settings.lowimage = New("lowimage", false, settings.settingpannel);
        settings.mediumimage = New("mediumimage", false, settings.settingpannel);
        settings.highimage = New("highimage", false, settings.settingpannel);
    }

    static void BusSelection()
    {
        // Camera.main finds this camera only through the MainCamera tag.
        GameObject camera = At("Main Camera", 0, -15);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        CarChange garage = camera.AddComponent<CarChange>();
        garage.vehicleList = new GameObject[4];
        garage.Car_Specs = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            // Vehicles stand 20 apart on x, at 0, 20, 40 and 60, and only Bus1 and Specs1 start
            // active.
            garage.vehicleList[i] = At("Bus" + (i + 1), i * 20, 0, i == 0);
            garage.Car_Specs[i] = New("Specs" + (i + 1), i == 0).transform;
        }
        garage.Vehicle2Price = 1000;
        garage.Vehicle3Price = 2000;
        garage.Vehicle4Price = 3000;
        garage.cameraOffset = new Vector3(0, 3, 0);
        garage.leftButton = New("leftButton");
        garage.rightButton = New("rightButton");
        garage.buyBtn = New("buyBtn");
        garage.buyBtn.AddComponent<Image>();
        garage.lockedImage = New("lockedImage", false);
        garage.unlockDialog = New("unlockDialog", false);
        garage.insuficientCash = New("insuficientCash", false);
        garage.lockeddialouge = New("lockeddialouge", false);
        garage.loading = New("loading", false);
        garage.settingpannel = New("settingpannel", false);
        garage.lowimage = New("lowimage", false, garage.settingpannel);
        garage.mediumimage = New("mediumimage", false, garage.settingpannel);
        garage.highimage = New("highimage", false, garage.settingpannel);
        garage.totalEarningTxt = New("totalEarningTxt").AddComponent<Text>();
    }

    static void Level1()
    {
        hudcamera hud = New("Game Manager").AddComponent<hudcamera>();
        hud.car = new GameObject[4];
        // All four buses stand at the origin with only Bus1 active; each carries a raycaster whose
        // hidden progress image has a fill child starting at 0.
        for (int i = 0; i < 4; i++)
        {
            hud.car[i] = New("Bus" + (i + 1), i == 0);
            RayCastScript ray = hud.car[i].AddComponent<RayCastScript>();
            ray.dropdoneImage = New("dropdoneImage" + (i + 1), false);
            New("fill" + (i + 1), true, ray.dropdoneImage).AddComponent<Image>().fillAmount = 0;
            hud.car[i].AddComponent<jumpingslowmotion>();
        }
        hud.selectedvehicle = hud.car[0];
        // The 20 levels of setLevelValues, each with its patch, start and parking place.
        hud.patches = new GameObject[20];
        hud.carposition = new Transform[20];
        hud.endpositions = new Transform[20];
        for (int i = 0; i < 20; i++)
        {
            // Level n uses index n − 1, at x = 100 (n − 1): its patch at z = 30, its start at z =
            // 0 and its parking place at z = 60; e.g. CarPosition2 is at (100, 0, 0).
            hud.patches[i] = At("Patch" + (i + 1), i * 100, 30, false);
            hud.carposition[i] = At("CarPosition" + (i + 1), i * 100, 0, false).transform;
            hud.endpositions[i] = At("EndPosition" + (i + 1), i * 100, 60, false).transform;
        }
        hud.endpositionparent = Box("Endpositionparent", "Endposition", 0, 0);
        // Jump at x 0 and Obstacle at x 10 share z = 30, so their 4-wide boxes do not overlap.
        Box("Jump", "jump", 0, 30);
        Box("Obstacle", "hardle", 10, 30);
        hud.buttons = New("buttons");
        hud.steeringbtn = New("steeringbtn");
        hud.pausebutton = New("pausebutton");
        hud.pauseDialouge = New("pauseDialouge", false);
        hud.Loading = New("Loading", false);
        hud.timeText = New("timeText").AddComponent<Text>();
    }
}
