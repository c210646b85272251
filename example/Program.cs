// Plays Unity's part for the game: builds the scenes that the scripts expect (0, the menu; 10, the
// map that plays a custom park) with blank placeholder art, runs the stand-in engine's frames, and
// takes the player's mouse and keys as typed commands, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Game keeps the prefabs and materials in static fields, so every scene load can hand the same
/// objects to the scripts.
/// </summary>
public static class Game {
    /// <summary>
    /// These arrays are filled once in Start, before the first scene loads, and BuildMenu passes
    /// them to the editor each time scene 0 is built.
    /// </summary>
    static GameObject[] Parks, ParksIndoor, Terrains, Ramps;
    static GameObject StartPosPfb, MenuToMapPfb;
    static Material Ramp1Mat, Ramp2Mat, MenuSkybox;

    public static void Main(string[] args) {
        // The preferences file is the first argument if one is given, otherwise .skatepark-prefs
        // in the user's home folder, and Start has to run before any command.
        Start(args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".skatepark-prefs"));
        // Each console line goes to Run, and its output is written before the next line is read;
        // the preferences are saved only once input ends.
        for (string line; (line = Console.ReadLine()) != null;) {
            Console.Write(Run(line));
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// These are blank assets that carry only a name; Show prints that name and Press finds a
    /// texture button by it.
    /// </summary>
    static Texture2D Tex(string name) => new Texture2D { name = name };
    static Texture2D[] Texs(params string[] names) => names.Select(Tex).ToArray();
    static Material Mat(string name) => new Material { name = name };

    /// <summary>
    /// Every placeholder object gets one box collider, and the trigger flag decides whether
    /// Physics.Step can send trigger messages for it.
    /// </summary>
    static GameObject Thing(string name, Vector3 size, Vector3 center, bool trigger = false) {
        GameObject go = new GameObject(name);
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.center = center;
        box.isTrigger = trigger;
        return go;
    }

    static GameObject Prefab(GameObject go) {
        Engine.Asset(go);
        return go;
    }

    // A ramp tagged "Ramps" with a coping edge along its top back side.
    static GameObject Ramp(string name) {
        // The box is 4 by 2 by 6 and centred 1 above the pivot, so it spans y 0 to 2 and z -3 to
        // 3.
        GameObject ramp = Thing(name, new Vector3(4, 2, 6), new Vector3(0, 1, 0));
        ramp.tag = "Ramps";
        // The coping must be a trigger and must stay a child of the ramp: Physics.Step pairs it
        // with the rider because it is a trigger, the rider carries a Rigidbody and the two have
        // different roots.
        GameObject coping = Thing("Coping", new Vector3(4, .2f, .2f), Vector3.zero, true);
        coping.AddComponent<CopingScript>();
        // With the ramp at the origin, (0, 2, 3) is the top of the box at its back face, z = 3.
        coping.transform.position = new Vector3(0, 2, 3);
        coping.transform.parent = ramp.transform;
        return Prefab(ramp);
    }

    // Parks and terrains lie flat once turned 270 on X, so their floor is thin along Z; each has a
    // child part.
    static GameObject Floor(string name, float half) {
        // Half is half the edge, so ParkSmall's floor is 50 by 50 and 0.1 thick before the 270
        // degree turn.
        GameObject floor = Thing(name, new Vector3(half * 2, half * 2, .1f), Vector3.zero);
        new GameObject(name + "Edge").transform.parent = floor.transform;
        return Prefab(floor);
    }

    public static void Start(string prefsFile) {
        // Invariant culture makes float.Parse read "1.5" and output print a point, whatever the
        // machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
        PlayerPrefs.Open(prefsFile);
        // The order small, medium, large matters, because ParksIndoor, ParkLimitsX and ParkLimitsZ
        // are given in the same order.
        Parks = new[] { Floor("ParkSmall", 25), Floor("ParkMedium", 45), Floor("ParkLarge", 65) };
        ParksIndoor = new[] { Floor("ParkSmallIndoor", 25), Floor("ParkMediumIndoor", 45), Floor("ParkLargeIndoor", 65) };
        Terrains = new[] { Floor("TerrainGrass", 500), Floor("TerrainDesert", 500) };
        // The order matters, because RampCategories and DeleteAndSpawnRamp pick these by index:
        // Ramps[id] for the editor, and 0 and 1 for the first category.
        Ramps = new[] { Ramp("Quarter"), Ramp("Bank"), Ramp("Box") };
        StartPosPfb = Prefab(Thing("StartPosPfb", new Vector3(1, 2, 1), Vector3.zero));
        StartPosPfb.tag = "Respawn";
        MenuToMapPfb = Prefab(new GameObject("MenuToMapPfb"));
        // The tranny prefab rides on the MenuToMap prefab, and MenuScript.LoadMap copies that
        // prefab with DontDestroyOnLoad so it is still there in the map.
        MenuToMapPfb.AddComponent<MenuToMap>().TrannyPfb = Prefab(Thing("TrannyPfb", new Vector3(1, 1, 1), Vector3.zero));
        Ramp1Mat = Mat("Ramp1Mat");
        Ramp2Mat = Mat("Ramp2Mat");
        MenuSkybox = Mat("MenuSky");
        // The handler is added before LoadScene(0) so that the first load builds the menu. Every
        // index other than 0 builds the map, not only 10.
        SceneManager.sceneLoaded += (scene, mode) => {
            if (scene.buildIndex == 0) {
                BuildMenu();
            } else {
                BuildMap();
            }
        };
        SceneManager.LoadScene(0);
        // One frame runs here so that Engine.Drawn already holds the menu's buttons when the first
        // click arrives.
        Engine.Frame();
    }

    // Scene 0: the camera with the menu and the park editor, given what the Inspector would give.
    static void BuildMenu() {
        RenderSettings.skybox = MenuSkybox;
        new GameObject("Directional light").AddComponent<Light>();
        GameObject banner = new GameObject("AdBanner");
        banner.AddComponent<AdBanner>();
        GameObject parkView = new GameObject("ShowParkView");
        parkView.transform.position = new Vector3(300, 40, 260);
        parkView.transform.eulerAngles = new Vector3(45, 0, 0);
        GameObject surroundView = new GameObject("ShowSurroundView");
        surroundView.transform.position = new Vector3(300, 20, 150);
        surroundView.transform.eulerAngles = new Vector3(10, 0, 0);
        // MainCamera is the tag Unity's Camera.main looks for, and DeleteAndSpawnRamp aims through
        // Camera.main.
        GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.transform.position = new Vector3(0, 5, -10);
        cam.AddComponent<Camera>();
        MenuScript menu = cam.AddComponent<MenuScript>();
        menu.Commercial = banner;
        menu.MenuToMapPfb = MenuToMapPfb;
        CreateCostumMapScript editor = cam.AddComponent<CreateCostumMapScript>();
        // The editor starts disabled; MenuScript's "Custom Parks" button enables it and disables
        // the menu.
        editor.enabled = false;
        editor.MenuSkybox = MenuSkybox;
        editor.ZoomInTexture = Tex("ZoomIn");
        editor.ZoomOutTexture = Tex("ZoomOut");
        editor.RedRingTexture = Tex("RedRing");
        editor.LightColors = new[] { new Color(1, 1, .9f), new Color(1, .8f, .6f) };
        editor.SkyboxMaterials = new[] { Mat("GrassSky"), Mat("DesertSky") };
        editor.Terrains = Terrains;
        editor.Parks = Parks;
        editor.ParksIndoor = ParksIndoor;
        editor.Ramps = Ramps;
        editor.Ramp1Mat = Ramp1Mat;
        editor.Ramp2Mat = Ramp2Mat;
        editor.RampTextures = Texs("Wood1", "Wood2", "Concrete1", "Concrete2", "Metal1", "Metal2");
        editor.ShowSurroundTrans = surroundView.transform;
        editor.ShowParkTrans = parkView.transform;
        // With -1 every bit is set, so Physics.Raycast's test mask & (1 << layer) passes for any
        // layer.
        editor.Raycastmask = -1;
        editor.ParkLimitsX = new[] { 20, 40, 60 };
        editor.ParkLimitsZ = new[] { 20, 40, 60 };
        // Within a category, PicsInCat[i] is the picture of RampsInCat[i].
        editor.RampCategories = new[] {
            new RampCats { RampsInCat = new[] { Ramps[0], Ramps[1] }, PicsInCat = Texs("QuarterPic", "BankPic") },
            new RampCats { RampsInCat = new[] { Ramps[2] }, PicsInCat = Texs("BoxPic") } };
        // These names are also the labels that "click" takes, because a texture button's label is
        // its texture's name.
        editor.Menu1Icons = Texs("RampsIcon", "EditRampsIcon", "InsideIcon", "SurroundingsIcon", "ParkSizeIcon", "RampMaterialIcon");
        editor.RampCatPics = Texs("QuartersPic", "BoxesPic");
        editor.SurroundingsPics = Texs("GrassPic", "DesertPic");
        editor.ParkSizePics = Texs("SmallPic", "MediumPic", "LargePic");
        editor.RampMaterialPics = Texs("WoodPic", "ConcretePic", "MetalPic");
        editor.SaveIcon = Tex("SaveIcon");
        editor.ExitIcon = Tex("ExitIcon");
        editor.BackIcon = Tex("BackIcon");
        editor.AcceptIcon = Tex("AcceptIcon");
        editor.RotateIcon = Tex("RotateIcon");
        editor.DeleteIcon = Tex("DeleteIcon");
        editor.StartPosObj = StartPosPfb;
        editor.CustomSkin = new GUISkin { name = "CustomSkin" };
    }

    // Scene 10: the map that plays a custom park.
    static void BuildMap() {
        // The empty SpawnPos is the marker that LoadParkForPlay moves.
        new GameObject("SpawnPos");
        new GameObject("Directional light").AddComponent<Light>();
        // The rider's box and Rigidbody let Physics.Step pair it with the coping triggers and the
        // DropIn trigger.
        GameObject rider = Thing("Rider", new Vector3(1, 2, 1), Vector3.zero);
        rider.transform.position = new Vector3(0, 1, 0);
        rider.AddComponent<Rigidbody>();
        rider.AddComponent<PlayerScript>();
        GameObject fps = new GameObject("FPS");
        fps.AddComponent<GUIText>();
        fps.AddComponent<FPSScript>();
        GameObject dropIn = Thing("DropIn", new Vector3(2, 2, 2), Vector3.zero, true);
        dropIn.transform.position = new Vector3(20, 1, 20);
        dropIn.AddComponent<DropInScript>();
        GameObject text = new GameObject("FloatingText");
        text.AddComponent<GUIText>().text = "Nice!";
        text.AddComponent<GuiTextScript>();
    }

    // Runs one command a line and returns what it prints.
    public static string Run(string script) {
        StringBuilder output = new StringBuilder();
        foreach (string line in script.Split('\n')) {
            // Repeated spaces give no empty words. A blank line gives no words at all, so
            // FirstOrDefault returns null and the line is skipped.
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try {
                switch (w.FirstOrDefault()) {
                    case null: break;
                    case "click": Press(w[1..], 1); break;
                    // The last word is the frame count: "hold RotateIcon 5" presses the RotateIcon
                    // button for 5 frames.
                    case "hold": Press(w[1..^1], int.Parse(w[^1])); break;
                    case "drag":
                        Vector2 from = new Vector2(float.Parse(w[1]), float.Parse(w[2])), to = new Vector2(float.Parse(w[3]), float.Parse(w[4]));
                        // The drag takes 11 pressed frames at from + (to - from) * i / 10, then a
                        // release at to. From (0,0) to (100,50), frame i = 3 is at (30,15).
                        for (int i = 0; i <= 10; i++) {
                            Engine.Mouse(new Vector2(from.x + (to.x - from.x) * i / 10, from.y + (to.y - from.y) * i / 10), true);
                            Engine.Frame();
                        }
                        Engine.Mouse(to, false);
                        Engine.Frame();
                        break;
                    // Enum.Parse is case-sensitive here, so the name must match a KeyCode exactly,
                    // as in "key Escape".
                    case "key": Engine.Key(Enum.Parse<KeyCode>(w[1])); Engine.Frame(); break;
                    // A count of zero or less runs no frame.
                    case "wait": for (int i = int.Parse(w[1]); i > 0; i--) Engine.Frame(); break;
                    case "move":
                        // The last three words are the position and the rest is the name, so "move
                        // Main Camera 0 5 -10" moves "Main Camera".
                        Find(w[1..^3]).transform.position = new Vector3(float.Parse(w[^3]), float.Parse(w[^2]), float.Parse(w[^1]));
                        Engine.Frame();
                        break;
                    case "send": Find(w[1..^1]).SendMessage(w[^1]); Engine.Frame(); break;
                    case "show": output.Append(Show()); break;
                    default: output.AppendLine("unknown command: " + line); break;
                }
            } catch (Exception e) {
                output.AppendLine("cannot do \"" + line.Trim() + "\": " + e.Message);
            }
        }
        return output.ToString();
    }

    /// <summary>
    /// The words are joined back with single spaces, so a name can be matched only in that form.
    /// </summary>
    static GameObject Find(string[] name) => GameObject.Find(string.Join(" ", name)) ?? throw new ArgumentException("no object named " + string.Join(" ", name));

    // Holds the mouse on a button (by its text or texture name) or a point for some frames, then lets go.
    static void Press(string[] target, int frames) {
        string label = string.Join(" ", target);
        // Exactly two numbers are taken as a point, never as a label. Otherwise the first enabled
        // Button or RepeatButton from the last frame whose label matches exactly is pressed at its
        // centre.
        Vector2 point = target.Length == 2 && float.TryParse(target[0], out float x) && float.TryParse(target[1], out float y) ? new Vector2(x, y)
            : (Engine.Drawn.FirstOrDefault(d => d.Kind.EndsWith("Button") && !d.Greyed && d.Label == label) ?? throw new ArgumentException("no enabled button " + label)).Rect.center;
        // The release comes one frame after the last pressed frame.
        for (int i = 0; i < frames; i++) {
            Engine.Mouse(point, true);
            Engine.Frame();
        }
        Engine.Mouse(point, false);
        Engine.Frame();
    }

    /// <summary>
    /// The order of cases matters. A live Material prints its texture too, while a destroyed one
    /// fails the "when m" test and prints "none" through the Object case. Floats keep at most three
    /// decimals, so 1.23456 prints "1.235" and 2 prints "2".
    /// </summary>
    static string Value(object v) => v switch {
        Material m when m => m.name + "[" + Value(m.mainTexture) + "]",
        UnityEngine.Object o => o ? o.name : "none",
        float f => f.ToString("0.###"),
        null => "none",
        _ => v.ToString(),
    };

    // The last frame as a player would see it, and each object with its scripts' plain public fields.
    static string Show() {
        StringBuilder s = new StringBuilder();
        // Drawn holds only the items recorded in the most recent frame.
        Engine.Drawn.ForEach(d => s.AppendLine(d.ToString()));
        s.AppendLine("skybox " + Value(RenderSettings.skybox) + ", ramp materials " + Value(Ramp1Mat) + " " + Value(Ramp2Mat));
        foreach (GameObject go in Engine.Objects) {
            Transform t = go.transform;
            s.AppendLine(go.name + " at " + t.position + " rotation " + t.eulerAngles + " layer " + go.layer + " tag " + go.tag + (t.parent ? " child of " + t.parent.name : ""));
            // Transforms are left out here because the object's line above already gives their
            // position, rotation and parent.
            foreach (Component c in go.GetComponents(typeof(Component)).Where(c => !(c is Transform))) {
                // Only fields of primitive, enum, string, Color or Unity Object types are listed,
                // so arrays, Vector3 fields and RampCats are not shown.
                var fields = c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
                    .Where(f => f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string) || f.FieldType == typeof(Color) || typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType));
                s.AppendLine("  " + c.GetType().Name + string.Concat(fields.Select(f => " " + f.Name + "=" + Value(f.GetValue(c)))));
            }
        }
        return s.ToString();
    }
}
