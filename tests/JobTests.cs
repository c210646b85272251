/*
 * Plays the game through Game.Run scripts of clicks, drags, waits, holds, keys, moves and sent
 * messages, then checks scene objects, the GUI items in Engine.Drawn, the log and saved
 * PlayerPrefs keys. xUnit makes a new instance per test, so each test hands Game.Start a fresh
 * empty temp file. Each Run carries on from the state the last one left. Parallel runs are off
 * because the engine keeps its objects, input, time and prefs in static members.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of shared/JOBS.md, played from the menu through the example's scenes and the
// stand-in engine's frames, as a player plays it.
public class JobTests {
    /// <summary>
    /// Create answers Yes to the prompt after Create New; Job03 shows that No builds nothing.
    /// </summary>
    const string Open = "click Custom Parks\n";
    const string Create = Open + "click Create New\nclick Yes\n";
    // Pans clear of the spawn marker, then places a Bank ramp in the middle of the view.
    const string PlaceBank = "drag 500 300 300 300\nclick RampsIcon\nclick QuartersPic\nclick BankPic\nwait 1\nclick AcceptIcon\n";
    /// <summary>
    /// Job15 finds the custom map gone one frame after Play Map, so three waits leave the park
    /// built.
    /// </summary>
    const string Play = Open + "click Play Map\nwait 3\n";

    public JobTests() => Game.Start(Path.GetTempFileName());

    /// <summary>
    /// Game.Run must return an empty string; any other text fails the test and shows in its
    /// message.
    /// </summary>
    static void Run(string script) => Assert.Equal("", Game.Run(script));
    static GameObject Find(string name) => GameObject.Find(name);
    static Transform Camera => Find("Main Camera").transform;
    static CreateCostumMapScript Editor => Find("Main Camera").GetComponent<CreateCostumMapScript>();
    /// <summary>
    /// First item drawn with exactly this label, or null when none is; tests read Greyed and Rect
    /// from it.
    /// </summary>
    static GuiItem Drawn(string label) => Engine.Drawn.FirstOrDefault(d => d.Label == label);
    static Color Light => Find("Directional light").GetComponent<Light>().color;
    static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < .01f, expected + " != " + actual);

    // A saved park: medium, indoor, desert, metal, one ramp of the given kind, spawn at (290, 1, 290).
    static void Slot(int i, int kind = 1, bool spawn = true) {
        string key = "Park" + i;
        PlayerPrefs.SetInt(key + "Park", 2);
        PlayerPrefs.SetInt(key + "Sur", 2);
        PlayerPrefs.SetInt(key + "RampMat", 2);
        PlayerPrefsX.SetBool(key + "Inside", true);
        // Kinds, Positions and EulerAngles run in parallel, one entry per ramp; Job14 passes
        // different kinds to tell slots apart.
        PlayerPrefsX.SetIntArray(key + "Kinds", new[] { kind });
        PlayerPrefsX.SetVector3Array(key + "Positions", new[] { new Vector3(310, 0, 310) });
        PlayerPrefsX.SetVector3Array(key + "EulerAngles", new[] { new Vector3(0, 90, 0) });
        // Unwritten spawn keys are the case SavedSlotRules plays, where the park starts at the
        // default spawn.
        if (spawn) {
            PlayerPrefsX.SetVector3(key + "SpawnPos", new Vector3(290, 1, 290));
            PlayerPrefsX.SetVector3(key + "SpawnEul", new Vector3(0, 90, 0));
        }
    }

    [Fact]
    public void Job01_OpenAndLeave() {
        Run(Open);
        Assert.All(new[] { "Play Map", "Edit Map", "Delete Map" }, b => Assert.True(Drawn(b).Greyed));
        Assert.True(Editor.enabled);
        Assert.False(Find("Main Camera").GetComponent<MenuScript>().enabled);
        Run("click Back");
        Assert.True(Find("Main Camera").GetComponent<MenuScript>().enabled);
        Assert.False(Editor.enabled);
        Assert.Equal(Editor.LightColors[0], Light);
        // Escape in the editor raises the exit prompt, Exit returns to the park list, and Escape
        // there leaves as Back does, so the desert light and the camera move are undone.
        Run(Open + "click Create New\nclick Yes\nclick SurroundingsIcon\nclick DesertPic\nkey Escape\nclick Exit\nkey Escape");
        Assert.False(Editor.enabled);
        Assert.Equal(Editor.LightColors[0], Light);
        Near(new Vector3(0, 5, -10), Camera.position);
    }

    [Fact]
    public void Job02_SavedParkList() {
        for (int i = 0; i < 10; i++) {
            Slot(i);
        }
        Run(Open + "click Park 7");
        // Ten parks lay out in two columns of five, x 400 for parks 0 to 4 and 700 for 5 to 9,
        // park 5 on park 0's row; the clicked park is greyed, as is Create New, while Play Map is
        // enabled.
        Assert.Equal(10, Engine.Drawn.Count(d => d.Label.StartsWith("Park ")));
        Assert.Equal(new[] { 400f, 400, 400, 400, 400, 700, 700, 700, 700, 700 }, Enumerable.Range(0, 10).Select(i => Drawn("Park " + i).Rect.x));
        Assert.Equal(Drawn("Park 0").Rect.y, Drawn("Park 5").Rect.y);
        Assert.True(Drawn("Park 7").Greyed);
        Assert.False(Drawn("Park 0").Greyed);
        Assert.True(Drawn("Create New").Greyed);
        Assert.False(Drawn("Play Map").Greyed);
    }

    [Fact]
    public void Job03_CreatePark() {
        Run(Open + "click Create New\nclick No");
        Assert.Null(Find("StartPosPfb(Clone)"));
        Assert.NotNull(Drawn("Create New"));
        Run("click Create New\nclick Yes");
        Assert.False(Find("AdBanner").GetComponent<AdBanner>().Shown);
        Assert.NotNull(Find("ParkSmall(Clone)"));
        Assert.NotNull(Find("TerrainGrass(Clone)"));
        Assert.Equal("GrassSky", RenderSettings.skybox.name);
        Assert.Equal("Wood1", Editor.Ramp1Mat.mainTexture.name);
        Transform marker = Find("StartPosPfb(Clone)").transform;
        // A new park's marker starts at (300, 1, 300) with yaw 180, the default that a saved park
        // without spawn keys also plays from.
        Near(new Vector3(300, 1, 300), marker.position);
        Assert.Equal(180, marker.eulerAngles.y, 3);
        Assert.NotNull(Drawn("RampsIcon"));
    }

    [Fact]
    public void Job04_PanWithinLimitsAndZoomBetweenHeights() {
        // 500 300 is the centre of the stub's 1000 by 600 screen; this drag of 50 pixels left and
        // down leaves the camera at (305, 40, 265).
        Run(Create + "drag 500 300 450 350");
        Near(new Vector3(305, 40, 265), Camera.position);
        // Overshooting drags test the pan limits: x stops at 320, z within 320 to 326, and back
        // the other way z stops between 274 and 280.
        Run("drag 500 300 0 300\ndrag 500 0 500 600\ndrag 500 0 500 600");
        Assert.Equal(320, Camera.position.x, 3);
        Assert.InRange(Camera.position.z, 320, 326);
        Run("drag 500 600 500 0\ndrag 500 600 500 0");
        Assert.InRange(Camera.position.z, 274, 280);
        Run("click RampsIcon\nclick QuartersPic\nclick QuarterPic");
        Vector3 ramp = Find("Quarter(Clone)").transform.position;
        Run("hold ZoomIn 150");
        Assert.InRange(Camera.position.y, 5.5f, 6);
        Run("hold ZoomOut 200");
        Assert.InRange(Camera.position.y, 70, 70.5f);
        // The Quarter still hangs on the camera, as Job05 shows a fresh ramp does, so zooming must
        // leave its world position unchanged.
        Near(ramp, Find("Quarter(Clone)").transform.position);
    }

    [Fact]
    public void Job05_PlaceRotateAcceptRamp() {
        Run(Create + "click RampsIcon\nclick QuartersPic\nclick BankPic");
        Transform ramp = Find("Bank(Clone)").transform;
        Assert.Equal(Camera, ramp.parent);
        Near(new Vector3(300, 0, 300), ramp.position);
        // In rotate mode a 200-pixel drag left turns the ramp to yaw 45; Accept then detaches it.
        Run("click RotateIcon\ndrag 500 300 300 300\nclick AcceptIcon");
        Assert.Equal(45, ramp.eulerAngles.y, 3);
        Assert.Null(ramp.parent);
        Near(new Vector3(320, 0, 300), ramp.position);
        Run("click BackIcon");
        Assert.NotNull(Drawn("QuartersPic"));
        Run("click BackIcon");
        Assert.Null(Drawn("QuartersPic"));
        Assert.Null(Drawn("BackIcon"));
    }

    [Fact]
    public void Job06_InvalidSpot() {
        // PlaceBank leaves a Bank at the view centre, so a second Bank there overlaps it, shows
        // the red ring and greys Accept alone.
        Run(Create + PlaceBank + "click BankPic\nwait 1");
        Assert.NotNull(Drawn("RedRing"));
        Assert.True(Drawn("AcceptIcon").Greyed);
        Assert.False(Drawn("RotateIcon").Greyed);
        // A 100-pixel drag moves the view, and the held Bank with it, clear of the first.
        Run("drag 500 300 500 400");
        Assert.Null(Drawn("RedRing"));
        Assert.False(Drawn("AcceptIcon").Greyed);
        // Leaving with the valid held Bank keeps it, two Ramps in all; a third Bank at the same
        // centre overlaps the second, and after leaving the count is still two with none on the
        // camera.
        Run("click SurroundingsIcon");
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Ramps").Length);
        Run("click RampsIcon\nclick QuartersPic\nclick BankPic\nclick SurroundingsIcon");
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Ramps").Length);
        Assert.All(GameObject.FindGameObjectsWithTag("Ramps"), r => Assert.Null(r.transform.parent));
    }

    [Fact]
    public void Job07_EditPlacedRampsButNeverDeleteTheMarker() {
        // A click at 500 100 hits no ramp and just brings up Select Ramp; the centre click then
        // picks the Bank up.
        Run(Create + PlaceBank + "click EditRampsIcon\nclick 500 100");
        Assert.NotNull(Drawn("Select Ramp"));
        Run("click 500 300");
        Assert.Equal(Camera, Find("Bank(Clone)").transform.parent);
        Run("click DeleteIcon");
        Assert.Null(Find("Bank(Clone)"));
        // After panning, a centre click picks the spawn marker, which greys DeleteIcon; a
        // 100-pixel drag then moves it 10 along z.
        Run("drag 700 300 900 300\nclick 500 300");
        Assert.True(Drawn("DeleteIcon").Greyed);
        Run("drag 500 300 500 400\nclick AcceptIcon");
        Near(new Vector3(300, 1, 310), Find("StartPosPfb(Clone)").transform.position);
    }

    [Fact]
    public void Job08_Surroundings() {
        Run(Create + "click SurroundingsIcon\nclick DesertPic");
        // Each surroundings choice swaps skybox, terrain prefab and light, the desert using
        // LightColors[1].
        Assert.Equal("DesertSky", RenderSettings.skybox.name);
        Assert.NotNull(Find("TerrainDesert(Clone)"));
        Assert.Null(Find("TerrainGrass(Clone)"));
        Assert.Equal(Editor.LightColors[1], Light);
    }

    [Fact]
    public void Job09_ParkSizeAndIndoor() {
        Run(Create + "click ParkSizeIcon\nclick LargePic");
        Assert.NotNull(Find("ParkLarge(Clone)"));
        Assert.Null(Find("ParkSmall(Clone)"));
        Run("click InsideIcon");
        Assert.NotNull(Find("ParkLargeIndoor(Clone)"));
        Assert.Null(Find("ParkLarge(Clone)"));
    }

    [Fact]
    public void Job10_RampMaterial() {
        Run(Create + "click RampMaterialIcon\nclick MetalPic");
        Assert.Equal("Metal1", Editor.Ramp1Mat.mainTexture.name);
        Assert.Equal("Metal2", Editor.Ramp2Mat.mainTexture.name);
    }

    [Fact]
    public void Job11_SaveWritesTheNextSlot() {
        Slot(0);
        Run(Create + "click SaveIcon");
        // Slot 0 is taken, so this park saves to slot 1; a save with only the marker placed leaves
        // Park1Sur at 0, what an unwritten key reads.
        Assert.Equal(0, PlayerPrefs.GetInt("Park1Sur"));
        Run(PlaceBank + "click RampsIcon\nclick BoxesPic\nclick BoxPic\ndrag 500 300 500 400\nclick AcceptIcon");
        Find("Box(Clone)").name = "Mystery";
        Run("click SaveIcon");
        Assert.NotNull(Drawn("Saved as park 1"));
        // The renamed box still saves as kind 0, after the Bank's 1.
        Assert.Equal(new[] { 1, 0 }, PlayerPrefsX.GetIntArray("Park1Kinds"));
        Near(new Vector3(320, 0, 300), PlayerPrefsX.GetVector3Array("Park1Positions")[0]);
        Near(new Vector3(300, 1, 300), PlayerPrefsX.GetVector3("Park1SpawnPos"));
        Assert.Equal(1, PlayerPrefs.GetInt("Park1Sur"));
        Run("wait 101");
        Assert.Null(Drawn("Saved as park 1"));
        Run("click ExitIcon\nclick Exit");
        Assert.NotNull(Drawn("Park 1"));
    }

    [Fact]
    public void Job12_ExitAsksThenDiscards() {
        Run(Create + PlaceBank + "click ExitIcon");
        Assert.Equal(new[] { "", "Are you sure you want to exit? Changes will not be saved", "Exit", "Cancel" }, Engine.Drawn.Select(d => d.Label));
        Run("click Cancel");
        Assert.NotNull(Drawn("RampsIcon"));
        Run("key Escape\nclick Exit");
        Assert.All(new[] { "Bank(Clone)", "StartPosPfb(Clone)", "ParkSmall(Clone)", "TerrainGrass(Clone)" }, n => Assert.Null(Find(n)));
        Assert.Equal("MenuSky", RenderSettings.skybox.name);
        Assert.True(Find("AdBanner").GetComponent<AdBanner>().Shown);
        Assert.NotNull(Drawn("Create New"));
    }

    [Fact]
    public void Job13_EditSavedPark() {
        Slot(0);
        Run(Open + "click Edit Map");
        // The park sits on layer 14 in the editor, while Job15 finds 13 in play.
        Assert.Equal(14, Find("ParkMediumIndoor(Clone)").layer);
        Assert.NotNull(Find("TerrainDesert(Clone)"));
        Assert.Equal("DesertSky", RenderSettings.skybox.name);
        Assert.Equal(Editor.LightColors[1], Light);
        Assert.Equal("Metal1", Editor.Ramp1Mat.mainTexture.name);
        Near(new Vector3(310, 0, 310), Find("Bank(Clone)").transform.position);
        Near(new Vector3(290, 1, 290), Find("StartPosPfb(Clone)").transform.position);
        // The editor builds no transition pieces, unlike play in Job16, and logs nothing.
        Run("wait 3");
        Assert.Null(Find("TrannyPfb(Clone)"));
        Assert.Empty(Engine.Logged);
        // With Park0Sur changed behind the editor, saving an edited park writes slot 0 back to 2
        // and leaves slot 1 empty.
        PlayerPrefs.SetInt("Park0Sur", 1);
        Run("click SaveIcon");
        Assert.Equal(2, PlayerPrefs.GetInt("Park0Sur"));
        Assert.Equal(2, PlayerPrefs.GetInt("Park0Park"));
        Assert.Equal(2, PlayerPrefs.GetInt("Park0RampMat"));
        Assert.True(PlayerPrefsX.GetBool("Park0Inside"));
        Assert.Equal(0, PlayerPrefs.GetInt("Park1Sur"));
    }

    [Fact]
    public void Job14_DeleteMovesLaterParksDown() {
        Slot(0, 0);
        Slot(1, 1);
        Slot(2, 2);
        // Deleting park 1 moves slot 2's data down into slot 1, clears slot 2 and selects park 0.
        Run(Open + "click Park 1\nclick Delete Map\nclick Yes");
        Assert.Equal(new[] { 2 }, PlayerPrefsX.GetIntArray("Park1Kinds"));
        Assert.Equal(0, PlayerPrefs.GetInt("Park2Sur"));
        Assert.Null(Drawn("Park 2"));
        Assert.True(Drawn("Park 0").Greyed);
    }

    [Fact]
    public void Job15_PlaySavedPark() {
        Slot(0);
        Run(Open + "click Play Map");
        // Play Map loads build index 10, where CustomMap lasts a single frame.
        Assert.Equal(10, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(Find("CustomMap"));
        Run("wait 1");
        Assert.Null(Find("CustomMap"));
        GameObject park = Find("ParkMediumIndoor(Clone)");
        Assert.Equal(13, park.layer);
        Assert.Equal(13, Find("ParkMediumIndoorEdge").layer);
        Assert.NotNull(Find("TerrainDesert(Clone)"));
        Assert.Equal("DesertSky", RenderSettings.skybox.name);
        Assert.Equal(new Color(1, .8f, .6f), Light);
        Near(new Vector3(310, 0, 310), Find("Bank(Clone)").transform.position);
        Near(new Vector3(290, 1, 290), Find("SpawnPos").transform.position);
        Assert.Equal(90, Find("SpawnPos").transform.eulerAngles.y, 3);
    }

    [Fact]
    public void SavedSlotRules_ListStopsAtAGapAndNoSpawnPlaysAtTheDefault() {
        // Slot 1 stays empty, so the list stops after park 0 and slot 2 never shows.
        Slot(0, 1, false);
        Slot(2);
        Run(Open);
        Assert.NotNull(Drawn("Park 0"));
        Assert.Null(Drawn("Park 1"));
        Run("click Play Map\nwait 1");
        Near(new Vector3(300, 1, 300), Find("SpawnPos").transform.position);
        Assert.Equal(180, Find("SpawnPos").transform.eulerAngles.y, 3);
    }

    [Fact]
    public void Job16_CopingsSpawnTransitionPieces() {
        Slot(0);
        Run(Play);
        Transform ramp = Find("Bank(Clone)").transform, tranny = Find("TrannyPfb(Clone)").transform;
        Transform coping = ramp.Cast<Transform>().First(t => t.name == "Coping");
        Assert.Equal(ramp, tranny.parent);
        // The transition piece sits one unit back along the coping's forward and 3 up: a coping at
        // (310, 2, 310) facing +x would put it at (309, 5, 310).
        Near(coping.position - coping.forward + new Vector3(0, 3, 0), tranny.position);
        Near(coping.eulerAngles, tranny.eulerAngles);
        Assert.Equal(4, tranny.GetComponent<BoxCollider>().size.x);
    }

    [Fact]
    public void Job17_RiderAirsFromBelowAndSlidesFromAbove() {
        Slot(0);
        Run(Play + "wait 60");
        PlayerScript rider = Find("Rider").GetComponent<PlayerScript>();
        // The same point 313, 2.9, 310 gives VertAir on the first approach, which follows a visit
        // at 1.5 height, and VertSlide on the Coping after 50 frames away; moving off returns the
        // rider to Riding.
        Run("move Rider 313 1.5 310\nmove Rider 0 1 0\nmove Rider 313 2.9 310");
        Assert.Equal("VertAir", rider.State);
        Run("move Rider 0 1 0\nwait 50\nmove Rider 313 2.9 310");
        Assert.Equal("VertSlide", rider.State);
        Assert.Equal("Coping", rider.Edge.name);
        Run("move Rider 0 1 0");
        Assert.Equal("Riding", rider.State);
    }

    [Fact]
    public void Job18_DropInTurnsTheRiderDown() {
        Slot(0);
        Run(Play + "move Rider 20 1 20");
        // Moving to 20, 1, 20 logs Collided and pitches the rider 90 degrees about x.
        Assert.Contains("Collided", Engine.Logged);
        Near(new Vector3(90, 0, 0), Find("Rider").transform.eulerAngles);
    }

    [Fact]
    public void Job19_FpsCounter() {
        Slot(0);
        Run(Play + "wait 30");
        // The stub's deltaTime is fixed at 0.02, so the counter reads 1 / 0.02 = 50, with two
        // decimals.
        Assert.Equal("50.00", Find("FPS").GetComponent<GUIText>().text);
        FPSScript bare = new GameObject("Bare").AddComponent<FPSScript>();
        Run("wait 1");
        // Without a GUIText the counter logs a complaint and switches itself off on its first
        // frame.
        Assert.Contains("FramesPerSecond needs a GUIText component!", Engine.Logged);
        Assert.False(bare.enabled);
    }

    [Fact]
    public void Job20_FloatingText() {
        Slot(0);
        Run(Play);
        GameObject grow = Find("FloatingText"), drift = Object.Instantiate(grow, Vector3.zero, Quaternion.identity);
        Run("send FloatingText SizeUp\nsend FloatingText(Clone) StartMoving");
        Assert.Equal(TextAnchor.UpperCenter, grow.GetComponent<GUIText>().anchor);
        int largest = 0;
        // The loop stops once the growing text destroys itself; its largest font size must reach
        // 49 or 50.
        for (int i = 0; i < 60 && grow; i++) {
            largest = System.Math.Max(largest, grow.GetComponent<GUIText>().fontSize);
            Run("wait 1");
        }
        Assert.InRange(largest, 49, 50);
        Assert.Null(Find("FloatingText"));
        Assert.True(drift.transform.position.y > 0);
        // The drifting copy has risen and faded to an alpha of 0.2 to 0.6; 40 more frames remove
        // it.
        Assert.InRange(drift.GetComponent<GuiTextScript>().alpha, .2f, .6f);
        Run("wait 40");
        Assert.Null(Find("FloatingText(Clone)"));
    }
}
