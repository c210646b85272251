/*
 * Runs an in-game editor for custom skate parks, and saves up to ten of them in PlayerPrefs under
 * keys that begin with "Park" plus the slot number. Stage 4 is the list of saved parks, where the
 * user can create, edit, delete or play one. Stage 2 is the editor: OnGUI draws the side menus and
 * buttons, and Update pans the camera and picks placed ramps by raycast. A ramp being edited is
 * parented to the camera until it is accepted or deleted. SavePark stores every object tagged
 * "Ramps" as a prefab index, a position and Euler angles, and LoadParkForPlay rebuilds the park
 * from those arrays. Play Map hands work to a fresh copy of this component that survives the scene
 * load, and setting rightplace to false turns off Update and OnGUI on the instance that is no
 * longer in charge.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
[Serializable]
public partial class CreateCostumMapScript : MonoBehaviour {
    public Material MenuSkybox;
    public Texture2D ZoomInTexture;
    public Texture2D ZoomOutTexture;
    public Texture2D RedRingTexture;
    /// <summary>
    /// Light colours, skyboxes and terrains all use the surroundings index (CurrentSur) as their
    /// index.
    /// </summary>
    public Color[] LightColors = new Color[2];
    public Material[] SkyboxMaterials = new Material[2];
    public GameObject[] Terrains = new GameObject[2];
    /// <summary>
    /// Outdoor and indoor park prefabs, both indexed by the park size (CurrentPark); ParkInside
    /// picks which array is used.
    /// </summary>
    public GameObject[] Parks = new GameObject[2];
    public GameObject[] ParksIndoor = new GameObject[2];
    private bool ParkInside;
    public GameObject[] Ramps = new GameObject[2];
    public Material Ramp1Mat;
    public Material Ramp2Mat;
    /// <summary>
    /// Holds pairs of textures, one pair per ramp material choice; ChangeRampMat puts pair i on
    /// Ramp1Mat and Ramp2Mat.
    /// </summary>
    public Texture2D[] RampTextures = new Texture2D[6];
    /// <summary>
    /// The ramp material choice, 0 to 2, saved to the prefs as it is.
    /// </summary>
    private int CurrentRampMat;
    /// <summary>
    /// The surroundings index; SavePark stores it plus one, so that a stored 0 can mean an empty
    /// slot.
    /// </summary>
    private int CurrentSur;
    /// <summary>
    /// The park size index, also stored plus one.
    /// </summary>
    private int CurrentPark;
    /// <summary>
    /// The objects spawned for the current park, terrain and held ramp; the first two are replaced
    /// when a new choice is spawned.
    /// </summary>
    private GameObject InstPark;
    private GameObject InstTerrain;
    /// <summary>
    /// The ramp that is currently held for moving or rotating; while set, it is a child of this
    /// camera transform.
    /// </summary>
    private GameObject InstRamp;
    /// <summary>
    /// The two camera viewpoints, one over the surroundings and one over the park.
    /// </summary>
    public Transform ShowSurroundTrans;
    public Transform ShowParkTrans;
    /// <summary>
    /// The camera pose captured in Start, which is restored whenever the user leaves the custom map
    /// menus.
    /// </summary>
    private Vector3 StartPos;
    private Vector3 StartEul;
    /// <summary>
    /// Tracks which of the two viewpoints CheckIfMovePos last applied, so that a repeated request
    /// does nothing.
    /// </summary>
    private int CamPosition = 0;
    /// <summary>
    /// UI state: 4 is the saved-park list and 2 is the editor; no other value is drawn or handled
    /// here.
    /// </summary>
    private int Stage = 4;
    private int ShownRamp;
    /// <summary>
    /// Set through RampSet; when false, the held ramp cannot be accepted and is destroyed when ramp
    /// editing ends.
    /// </summary>
    private bool AcceptedPlace = true;
    public LayerMask Raycastmask;
    /// <summary>
    /// The number of filled slots found by MapCount, from 0 to 10.
    /// </summary>
    private int SavedCustoms;
    /// <summary>
    /// The slot number used as the save key and shown in the "Saved as park" message.
    /// </summary>
    private int IDPark;
    /// <summary>
    /// The Time.time until which the save message stays on screen.
    /// </summary>
    private float ShowSaved;
    /// <summary>
    /// Set only on the copy made by Play Map, together with LoadForPlay, the slot that copy loads.
    /// </summary>
    public bool SpawnPlayableOnStart;
    public int LoadForPlay;
    /// <summary>
    /// When false, Update and OnGUI return at once; the editor clears it when it hands off to the
    /// play copy, and the play copy clears it in Playable.
    /// </summary>
    private bool rightplace = true;
    /// <summary>
    /// The slot selected in the saved-park list; Edit, Delete and Play all act on it.
    /// </summary>
    private int PickedLoad;
    /// <summary>
    /// Half-widths of the allowed camera pan in x and z, indexed by park size.
    /// </summary>
    public int[] ParkLimitsX = new int[2];
    public int[] ParkLimitsZ = new int[2];
    /// <summary>
    /// A small camera-state flag: 1 after a ramp is picked from a category and 0 after most resets;
    /// when it is 2, the next drag snaps the camera back to the park view.
    /// </summary>
    private int Change;
    private bool TriedToBackOut;
    /// <summary>
    /// True while the user is in ramp select/move mode; clicks in the middle of the screen then
    /// pick placed ramps.
    /// </summary>
    private bool ChangeRamp;
    /// <summary>
    /// The mouse position from the previous drag frame; Vector2.zero means "no drag in progress",
    /// so the next frame only records a position.
    /// </summary>
    private Vector2 LastMousePos;
    private bool ShowYesNoBox;
    private string YesNoSubject = string.Empty;
    /// <summary>
    /// The open side submenu: 0 none, 1 ramp categories, 10 + c the ramps of category c, 4
    /// surroundings, 5 park size, 6 ramp material.
    /// </summary>
    private int NewStage;
    private Vector2 scrollPosition = Vector2.zero;
    /// <summary>
    /// Categories whose RampsInCat prefabs and PicsInCat icons fill the ramp picker.
    /// </summary>
    public RampCats[] RampCategories = new RampCats[7];
    public Texture2D[] Menu1Icons = new Texture2D[6];
    public Texture2D[] RampCatPics = new Texture2D[7];
    public Texture2D[] SurroundingsPics = new Texture2D[2];
    public Texture2D[] ParkSizePics = new Texture2D[2];
    public Texture2D[] RampMaterialPics = new Texture2D[2];
    public Texture2D ButtonFrame;
    public Texture2D ButtonFrame2;
    public Texture2D ButtonFrame3;
    public Texture2D ButtonFrame4;
    public Texture2D SaveIcon;
    public Texture2D ExitIcon;
    public Texture2D BackIcon;
    public Texture2D AcceptIcon;
    public Texture2D RotateIcon;
    public Texture2D DeleteIcon;
    public GameObject StartPosObj;
    /// <summary>
    /// Set when the last ramp click hit an object whose name starts with "StartPos".
    /// </summary>
    private bool MovingStartPos;
    public GUISkin CustomSkin;
    public virtual void Start() {
        StartPos = transform.position;
        StartEul = transform.eulerAngles;
        // MapCount needs the prefs to be read once before the list is drawn, so the count is taken
        // here.
        SavedCustoms = MapCount();
        // The copy made by "Play Map" builds its park once it is in the map.
        if (SpawnPlayableOnStart) {
            StartCoroutine(Playable());
        }
    }

    /// <summary>
    /// Hands off the one-shot build for the play copy. rightplace is cleared first so this copy
    /// never shows the editor UI. After one frame it destroys its own GameObject. The park, terrain
    /// and ramps it instantiated are not parented to it, so they stay in the scene.
    /// </summary>
    public virtual IEnumerator Playable() {
        rightplace = false;
        LoadParkForPlay(LoadForPlay);
        yield return null;
        Destroy(gameObject);
    }

    /// <summary>
    /// Handles keyboard and mouse input for both stages; all buttons are handled in OnGUI.
    /// </summary>
    public virtual void Update() {
        if (!rightplace) {
            return;
        }
        // Escape in the list hands control back to MenuScript in the same way as the Back button,
        // which also restores light colour 0.
        if (Stage == 4 && Input.GetKeyDown(KeyCode.Escape)) {
            transform.position = StartPos;
            transform.eulerAngles = StartEul;
            GetComponent<MenuScript>().enabled = true;
            enabled = false;
            ChangeLightColor(0);
        }
        if (Stage == 2) {
            // In the editor, Escape toggles the exit-confirm dialog, and while that dialog is up
            // no panning or ramp picking happens.
            if (Input.GetKeyDown(KeyCode.Escape)) {
                TriedToBackOut = !TriedToBackOut;
            }
            if (TriedToBackOut) {
                return;
            }
            float moveX = 0;
            float moveZ = 0;
            // A drag pans the camera only while the cursor is between the left menu column and the
            // right toolbar. The left column widens to 0.38 of the screen height when a submenu is
            // open.
            if (Input.GetMouseButton(0)) {
                float leftEdge = Screen.height * .15f;
                if (NewStage > 0) {
                    leftEdge = Screen.height * .38f;
                }
                float rightEdge = Screen.width - Screen.height * .15f;
                if (Input.mousePosition.x > leftEdge && Input.mousePosition.x < rightEdge) {
                    // Input.mousePosition counts y from the bottom, so this band sits near the
                    // bottom centre, where the ramp buttons are drawn. Pressing there resets the
                    // drag origin each frame, so the camera does not move.
                    if (new Rect(Screen.width * .3f, Screen.height * .1f, Screen.width * .4f, Screen.height * .1f).Contains(Input.mousePosition)) {
                        LastMousePos = Vector2.zero;
                    }
                    if (LastMousePos == Vector2.zero) {
                        LastMousePos = Input.mousePosition;
                    }
                    if (Change == 2) {
                        transform.position = ShowParkTrans.position;
                        transform.rotation = ShowParkTrans.rotation;
                    }
                    if (Change > 1) {
                        Change = 0;
                    }
                    // The delta is scaled by 1/10 and negated, so the view moves opposite to the
                    // drag. For example, dragging 50 px to the right gives moveX = -5, and the
                    // camera moves 5 units toward -x.
                    Vector3 delta = Input.mousePosition - (Vector3) LastMousePos;
                    LastMousePos = Input.mousePosition;
                    moveX = delta.x / 10f;
                    moveZ = delta.y / 10f;
                    moveX *= -1;
                    moveZ *= -1;
                } else {
                    LastMousePos = Vector2.zero;
                }
            }
            if (Input.GetMouseButtonUp(0)) {
                LastMousePos = Vector2.zero;
            }
            Vector3 position = transform.position;
            if (moveX != 0) {
                float x = transform.position.x;
                // The step is allowed only while the current x is inside ShowParkTrans.x plus or
                // minus ParkLimitsX[CurrentPark]; the check uses the position before the step, so
                // one step can pass the limit.
                if (moveX > 0 && x < ShowParkTrans.position.x + ParkLimitsX[CurrentPark]) {
                    float newX = transform.position.x + moveX;
                    Vector3 newPosition = transform.position;
                    newPosition.x = newX;
                    transform.position = newPosition;
                }
                if (moveX < 0 && x > ShowParkTrans.position.x - ParkLimitsX[CurrentPark]) {
                    float newX = transform.position.x + moveX;
                    Vector3 newPosition = transform.position;
                    newPosition.x = newX;
                    transform.position = newPosition;
                }
            }
            if (moveZ != 0) {
                float z = transform.position.z;
                // The z range is centred 40 units ahead of the park viewpoint, not on it.
                if (moveZ > 0 && z < ShowParkTrans.position.z + 40 + ParkLimitsZ[CurrentPark]) {
                    float newZ = transform.position.z + moveZ;
                    Vector3 newPosition = transform.position;
                    newPosition.z = newZ;
                    transform.position = newPosition;
                }
                if (moveZ < 0 && z > ShowParkTrans.position.z + 40 - ParkLimitsZ[CurrentPark]) {
                    float newZ = transform.position.z + moveZ;
                    Vector3 newPosition = transform.position;
                    newPosition.z = newZ;
                    transform.position = newPosition;
                }
            }
        }
        // Picks an already placed object when in ramp mode with nothing held. Clicks in the outer
        // 20% on either side are ignored because the menus live there.
        if (ChangeRamp && InstRamp == null && Input.GetMouseButtonDown(0)) {
            if (Input.mousePosition.x < Screen.width * .2f || Input.mousePosition.x > Screen.width * .8f) {
                return;
            }
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit raycastHit;
            if (Physics.Raycast(ray, out raycastHit, 200, Raycastmask)) {
                MovingStartPos = false;
                // Hits on the park or terrain objects are ignored, so only placed objects can be
                // selected.
                if (raycastHit.transform.name.Contains("Park") || raycastHit.transform.name.Contains("Terrain")) {
                    return;
                }
                // The start marker is selected in the same way as a ramp; this branch only records
                // that it was the marker.
                if (raycastHit.transform.name.StartsWith("StartPos")) {
                    MovingStartPos = true;
                    // The root is taken so that a hit on a child collider still selects the whole
                    // placed object.
                    ReselectRamp(raycastHit.transform.root.gameObject);
                }else {
                    ReselectRamp(raycastHit.transform.root.gameObject);
                }
                    
            }
        }
    }

    /// <summary>
    /// Records whether the held ramp's current spot is acceptable, which drives the red ring, the
    /// Accept button and DontEditRamps.
    /// </summary>
    public virtual void RampSet(bool val) {
        AcceptedPlace = val;
    }

    /// <summary>
    /// Writes the current park into slot IDPark. With no "Ramps" objects it returns before writing
    /// anything, so an empty park creates no slot and MapCount does not count it. Each ramp's kind,
    /// position and angles go into three arrays that share one index. Park and surroundings are
    /// stored plus one so that a stored 0 means empty. The spawn pose is read from the object named
    /// "StartPosPfb(Clone)", which must exist at save time.
    /// </summary>
    public virtual void SavePark() {
        string key = "Park" + IDPark;
        GameObject[] gameObjectsWithTag = GameObject.FindGameObjectsWithTag("Ramps");
        if (gameObjectsWithTag.Length == 0) {
            return;
        }
        int[] kinds = new int[gameObjectsWithTag.Length];
        Vector3[] positions = new Vector3[gameObjectsWithTag.Length];
        Vector3[] eulerAnglesList = new Vector3[gameObjectsWithTag.Length];
        for (int i = 0; i < gameObjectsWithTag.Length; i++) {
            kinds[i] = NameToKind(gameObjectsWithTag[i].name);
            Vector3 position = gameObjectsWithTag[i].transform.position;
            positions[i] = position;
            Vector3 eulerAngles = gameObjectsWithTag[i].transform.eulerAngles;
            eulerAnglesList[i] = eulerAngles;
        }
        PlayerPrefs.SetInt(key + "Park", CurrentPark + 1);
        PlayerPrefs.SetInt(key + "Sur", CurrentSur + 1);
        PlayerPrefs.SetInt(key + "RampMat", CurrentRampMat);
        PlayerPrefsX.SetBool(key + "Inside", ParkInside);
        PlayerPrefsX.SetIntArray(key + "Kinds", kinds);
        PlayerPrefsX.SetVector3Array(key + "Positions", positions);
        PlayerPrefsX.SetVector3Array(key + "EulerAngles", eulerAnglesList);
        Transform spawnTransform = GameObject.Find("StartPosPfb(Clone)").transform;
        PlayerPrefsX.SetVector3(key + "SpawnPos", spawnTransform.position);
        PlayerPrefsX.SetVector3(key + "SpawnEul", spawnTransform.eulerAngles);
    }

    /// <summary>
    /// Removes slot val by shifting every later slot down by one. At each i, if slot i + 1 has a
    /// non-zero "Sur" it is copied into slot i; otherwise slot i is cleared and the loop stops.
    /// Example with 3 parks, deleting 1: i = 1 copies 2 into 1, then i = 2 finds slot 3 empty,
    /// clears slot 2 and stops, and the count becomes 2.
    /// </summary>
    public virtual void DeletePark(int val) {
        for (int i = val; i < SavedCustoms; i++) {
            string nextSurKey = "Park" + (i + 1) + "Sur";
            int nextSur = PlayerPrefs.GetInt(nextSurKey);
            if (nextSur != 0) {
                string source = "Park" + (i + 1);
                string sourcePark = source + "Park";
                int park = PlayerPrefs.GetInt(sourcePark);
                string sourceSur = source + "Sur";
                int sur = PlayerPrefs.GetInt(sourceSur);
                string sourceKinds = source + "Kinds";
                int[] kinds = PlayerPrefsX.GetIntArray(sourceKinds);
                string sourcePositions = source + "Positions";
                Vector3[] positions = PlayerPrefsX.GetVector3Array(sourcePositions);
                string sourceEulerAngles = source + "EulerAngles";
                Vector3[] eulerAngles = PlayerPrefsX.GetVector3Array(sourceEulerAngles);
                string target = "Park" + i;
                string targetPark = target + "Park";
                PlayerPrefs.SetInt(targetPark, park);
                string targetSur = target + "Sur";
                PlayerPrefs.SetInt(targetSur, sur);
                string targetKinds = target + "Kinds";
                PlayerPrefsX.SetIntArray(targetKinds, kinds);
                string targetPositions = target + "Positions";
                PlayerPrefsX.SetVector3Array(targetPositions, positions);
                string targetEulerAngles = target + "EulerAngles";
                PlayerPrefsX.SetVector3Array(targetEulerAngles, eulerAngles);
                PlayerPrefs.SetInt(target + "RampMat", PlayerPrefs.GetInt(source + "RampMat"));
                PlayerPrefsX.SetBool(target + "Inside", PlayerPrefsX.GetBool(source + "Inside"));
                PlayerPrefsX.SetVector3(target + "SpawnPos", PlayerPrefsX.GetVector3(source + "SpawnPos"));
                PlayerPrefsX.SetVector3(target + "SpawnEul", PlayerPrefsX.GetVector3(source + "SpawnEul"));
                continue;
            }
            // The clear resets Park and Sur to 0, which is what MapCount checks, and stores
            // one-element placeholder arrays for kinds, positions and angles.
            string cleared = "Park" + i;
            string clearedPark = cleared + "Park";
            PlayerPrefs.SetInt(clearedPark, 0);
            string clearedSur = cleared + "Sur";
            PlayerPrefs.SetInt(clearedSur, 0);
            int[] emptyKinds = new int[1];
            string clearedKinds = cleared + "Kinds";
            PlayerPrefsX.SetIntArray(clearedKinds, emptyKinds);
            Vector3[] emptyVectors = new Vector3[1];
            string clearedPositions = cleared + "Positions";
            PlayerPrefsX.SetVector3Array(clearedPositions, emptyVectors);
            string clearedEulerAngles = cleared + "EulerAngles";
            PlayerPrefsX.SetVector3Array(clearedEulerAngles, emptyVectors);
            break;
        }
        SavedCustoms = MapCount();
        // The selection moves up one entry, but never below 0, so it still points at a slot that
        // exists whenever any remain.
        PickedLoad--;
        if (PickedLoad < 0) {
            PickedLoad = 0;
        }
    }

    /// <summary>
    /// Rebuilds slot val for play. The stored Park and Sur are reduced by one back to array
    /// indices. The park is spawned and moved to layer 13 together with its direct children, then
    /// the terrain, skybox, light and ramp material are applied. The scene object named "SpawnPos"
    /// gets the saved spawn pose. Finally each saved kind is instantiated from Ramps with its saved
    /// position and angles.
    /// </summary>
    public virtual void LoadParkForPlay(int val) {
        IDPark = val;
        string key = "Park" + val;
        string surKey = key + "Sur";
        int sur = PlayerPrefs.GetInt(surKey) - 1;
        string parkKey = key + "Park";
        int park = PlayerPrefs.GetInt(parkKey) - 1;
        string kindsKey = key + "Kinds";
        int[] kinds = PlayerPrefsX.GetIntArray(kindsKey);
        string positionsKey = key + "Positions";
        Vector3[] positions = PlayerPrefsX.GetVector3Array(positionsKey);
        string eulerAnglesKey = key + "EulerAngles";
        Vector3[] eulerAngles = PlayerPrefsX.GetVector3Array(eulerAnglesKey);
        string insideKey = key + "Inside";
        ParkInside = PlayerPrefsX.GetBool(insideKey);
        DeleteAndSpawnPark(park, ParkInside);
        CurrentPark = park;
        InstPark.layer = 13;
        foreach (Transform child in InstPark.transform) {
            child.gameObject.layer = 13;
        }
        DeleteAndSpawnTerrain(sur);
        ChangeSkybox(sur);
        ChangeLightColor(sur);
        CurrentSur = sur;
        string rampMatKey = key + "RampMat";
        CurrentRampMat = PlayerPrefs.GetInt(rampMatKey);
        ChangeRampMat(CurrentRampMat);
        Transform spawnTransform = GameObject.Find("SpawnPos").transform;
        string spawnPosKey = key + "SpawnPos";
        Vector3 spawnPos = PlayerPrefsX.GetVector3(spawnPosKey);
        string spawnEulKey = key + "SpawnEul";
        Vector3 spawnEul = PlayerPrefsX.GetVector3(spawnEulKey);
        // A zero spawn position is treated as unsaved, and the same default pose that SpawnFirst
        // gives the marker is used instead.
        if (spawnPos == Vector3.zero) {
            spawnPos = new Vector3(300, 1, 300);
            spawnEul = new Vector3(0, 180, 0);
        }
        spawnTransform.position = spawnPos;
        spawnTransform.eulerAngles = spawnEul;
        for (int i = 0; i < kinds.Length; i++) {
            GameObject ramp = Instantiate(Ramps[kinds[i]], positions[i], Quaternion.identity);
            ramp.transform.eulerAngles = eulerAngles[i];
        }
    }

    /// <summary>
    /// Counts filled slots from slot 0 upward and stops at the first slot whose "Sur" is 0, with at
    /// most 10 slots; a filled slot after a gap is not counted.
    /// </summary>
    public virtual int MapCount() {
        int result = 0;
        for (int i = 0; i < 10; i++) {
            string str = "Park" + i + "Sur";
            int sur = PlayerPrefs.GetInt(str);
            if (sur != 0) {
                result++;
            } else {
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Maps a spawned object's name back to its prefab index, using Unity's "(Clone)" suffix on
    /// instantiated objects. For example, a clone of Ramps[3] is named Ramps[3].name + "(Clone)"
    /// and gives 3. An unmatched name gives 0.
    /// </summary>
    public virtual int NameToKind(string name) {
        for (int i = 0; i < Ramps.Length; i++) {
            if (name.Equals(Ramps[i].name + "(Clone)")) {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// Moves the camera to the park viewpoint for 0 and to the surroundings viewpoint for any other
    /// value.
    /// </summary>
    public virtual void CheckIfMovePos(int val) {
        if (CamPosition == val) {
            return;
        }
        CamPosition = val;
        if (CamPosition == 0) {
            transform.position = ShowParkTrans.position;
            transform.rotation = ShowParkTrans.rotation;
        } else {
            transform.position = ShowSurroundTrans.position;
            transform.rotation = ShowSurroundTrans.rotation;
        }
    }

    /// <summary>
    /// Sets up a new park with index 0 for the skybox, terrain, park and ramp material, keeps the
    /// current ParkInside, and places a start marker at (300, 1, 300) facing yaw 180. The light
    /// colour is not changed here.
    /// </summary>
    public virtual void SpawnFirst() {
        ChangeSkybox(0);
        DeleteAndSpawnTerrain(0);
        DeleteAndSpawnPark(0, ParkInside);
        ChangeRampMat(0);
        Vector3 position = new Vector3(300, 1, 300);
        Vector3 eulerAngle = new Vector3(0, 180, 0);
        GameObject marker = Instantiate(StartPosObj, position, Quaternion.identity);
        marker.transform.eulerAngles = eulerAngle;
    }

    /// <summary>
    /// Clears the scene built by the editor and resets the indices to 0; the start marker is not
    /// tagged "Ramps" here, so the Exit path destroys it separately.
    /// </summary>
    public virtual void DestroyAll() {
        if (InstTerrain) {
            Destroy(InstTerrain);
        }
        if (InstPark) {
            Destroy(InstPark);
        }
        GameObject[] gameObjectsWithTag = GameObject.FindGameObjectsWithTag("Ramps");
        for (int i = 0; i < gameObjectsWithTag.Length; i++) {
            Destroy(gameObjectsWithTag[i]);
        }
        InstTerrain = null;
        InstPark = null;
        InstRamp = null;
        CurrentPark = 0;
        CurrentSur = 0;
        CurrentRampMat = 0;
        RenderSettings.skybox = null;
        SavedCustoms = MapCount();
    }

    /// <summary>
    /// Replaces the park with the given size from the outdoor or indoor array. It is placed at y
    /// 0.05, just above the terrain at y -0.01, and turned -90° about x in the same way as the
    /// terrain. Only the root object is set to layer 14.
    /// </summary>
    public virtual void DeleteAndSpawnPark(int val, bool inside) {
        if (InstPark != null) {
            Destroy(InstPark);
        }
        Vector3 position = new Vector3(300, 0.05f, 300);
        Vector3 eulerAngle = new Vector3(270, 0, 0);
        if (!inside) {
            InstPark = Instantiate(Parks[val], position, Quaternion.identity);
        } else {
            InstPark = Instantiate(ParksIndoor[val], position, Quaternion.identity);
        }
        InstPark.transform.eulerAngles = eulerAngle;
        InstPark.layer = 14;
    }

    public virtual void DeleteAndSpawnTerrain(int val) {
        if (InstTerrain != null) {
            Destroy(InstTerrain);
        }
        Vector3 position = new Vector3(300, -0.01f, 300);
        InstTerrain = Instantiate(Terrains[val], position, Quaternion.identity);
        InstTerrain.transform.eulerAngles = new Vector3(270, 0, 0);
    }

    /// <summary>
    /// Both of these use the surroundings index directly, so it must be inside the SkyboxMaterials
    /// and LightColors arrays.
    /// </summary>
    public virtual void ChangeSkybox(int val) {
        RenderSettings.skybox = SkyboxMaterials[val];
    }

    public virtual void ChangeLightColor(int val) {
        // Looks up the light by its scene name every call, so a light named exactly "Directional
        // light" must exist.
        GameObject.Find("Directional light").GetComponent<Light>().color = LightColors[val];
    }

    public virtual void DeleteRamp() {
        if (InstRamp != null) {
            Destroy(InstRamp);
            InstRamp = null;
        }
    }

    /// <summary>
    /// Makes the given object the held ramp: it gets a TriggerColRamp component and is parented to
    /// the camera, so panning carries it along with the view.
    /// </summary>
    public virtual void ReselectRamp(GameObject ramp) {
        InstRamp = ramp;
        InstRamp.AddComponent<TriggerColRamp>();
        InstRamp.transform.parent = transform;
    }

    /// <summary>
    /// Turns the held ramp 45° about y; eight presses make a full turn.
    /// </summary>
    public virtual void RotRamp() {
        if (InstRamp == null) {
            return;
        }
        Vector3 vector = InstRamp.transform.eulerAngles;
        Vector3 eulerAngles = new Vector3(vector.x, vector.y + 45, vector.z);
        InstRamp.transform.eulerAngles = eulerAngles;
    }

    /// <summary>
    /// Drops the held ramp at its current world position and removes the TriggerColRamp added by
    /// ReselectRamp. InstRamp must be set; both callers check this first. It also leaves
    /// ramp-select mode.
    /// </summary>
    public virtual void AcceptRampSpot() {
        InstRamp.transform.parent = null;
        Destroy(InstRamp.GetComponent<TriggerColRamp>());
        InstRamp = null;
        ShownRamp = 0;
        Change = 0;
        ChangeRamp = false;
    }

    /// <summary>
    /// Puts texture pair 2i and 2i + 1 on the two shared ramp materials, so every ramp that uses
    /// them changes at once. Values outside 0 to 2 change nothing.
    /// </summary>
    public virtual void ChangeRampMat(int i) {
        int num = i;
        if (num == 0) {
            Ramp1Mat.SetTexture("_MainTex", RampTextures[0]);
            Ramp2Mat.SetTexture("_MainTex", RampTextures[1]);
        } else if (num == 1) {
            Ramp1Mat.SetTexture("_MainTex", RampTextures[2]);
            Ramp2Mat.SetTexture("_MainTex", RampTextures[3]);
        } else if (num == 2) {
            Ramp1Mat.SetTexture("_MainTex", RampTextures[4]);
            Ramp2Mat.SetTexture("_MainTex", RampTextures[5]);
        }
    }

    /// <summary>
    /// Finds a prefab's index in Ramps by reference and returns 0 when it is not there.
    /// </summary>
    public virtual int GetRampID(GameObject ramp) {
        for (int i = 0; i < Ramps.Length; i++) {
            if (Ramps[i] == ramp) {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// Ends ramp editing: a held ramp is placed if its spot was accepted and destroyed if not.
    /// </summary>
    public virtual void DontEditRamps() {
        if (InstRamp) {
            if (AcceptedPlace) {
                AcceptRampSpot();
            } else {
                DeleteRamp();
            }
        }
        ChangeRamp = false;
    }

    /// <summary>
    /// Draws the whole UI each GUI pass. Control flow and the order of the checks decide which
    /// parts are interactive.
    /// </summary>
    public virtual void OnGUI() {
        if (!rightplace) {
            return;
        }
        GUI.skin = CustomSkin;
        // The exit-confirm dialog replaces the rest of the UI and returns early, so no other
        // buttons can be pressed while it is shown.
        if (TriedToBackOut) {
            GUI.Box(new Rect(Screen.width * .3f, Screen.height * .3f, Screen.width * .4f, Screen.height * .4f), "");
            GUI.Label(new Rect(Screen.width * .31f, Screen.height * .32f, Screen.width * .38f, Screen.height * .2f), "Are you sure you want to exit? Changes will not be saved");
            if (GUI.Button(new Rect(Screen.width * .31f, Screen.height * .56f, Screen.width * .18f, Screen.height * .1f), "Exit")) {
                GetComponent<MenuScript>().Commercial.gameObject.SendMessage("UnHideBanner");
                DeleteRamp();
                TriedToBackOut = false;
                // Exit undoes the editor: it restores the camera, removes the marker and all
                // spawned parts, puts back the menu skybox and returns to the list.
                transform.position = StartPos;
                transform.eulerAngles = StartEul;
                GameObject marker = GameObject.Find("StartPosPfb(Clone)");
                Destroy(marker);
                DestroyAll();
                RenderSettings.skybox = MenuSkybox;
                Stage = 4;
                NewStage = 0;
                Change = 0;
            }
            if (GUI.Button(new Rect(Screen.width * .51f, Screen.height * .56f, Screen.width * .18f, Screen.height * .1f), "Cancel")) {
                TriedToBackOut = false;
            }
            return;
        }
        if (Stage == 4) {
            // While the yes/no box is open, GUI.enabled stays false for the list, because every
            // later re-enable below is guarded by !ShowYesNoBox.
            if (ShowYesNoBox) {
                GUI.enabled = false;
            }
            float x = Screen.width * .4f;
            float y = Screen.height * .2f;
            for (int i = 0; i < SavedCustoms; i++) {
                if (i >= 10) {
                    break;
                }
                // The selected slot's button is drawn disabled to mark it as chosen.
                if (i == PickedLoad) {
                    GUI.enabled = false;
                }
                if (GUI.Button(new Rect(x, y, Screen.width * .2f, Screen.height * .1f), "Park " + i)) {
                    PickedLoad = i;
                }
                if (!ShowYesNoBox) {
                    GUI.enabled = true;
                }
                // The list is laid out as columns of five buttons. Entries 0 to 4 sit at y 0.2 to
                // 0.8 of the height; entry 5 starts a new column 0.3 of the width to the right.
                if (i == 4 || i == 9) {
                    x += Screen.width * .3f;
                    y = Screen.height * .2f;
                } else {
                    y += Screen.height * .15f;
                }
            }
            if (SavedCustoms == 0) {
                GUI.enabled = false;
            }
            // Play Map makes a new GameObject with a copy of this component and copies over only
            // the asset references needed to rebuild a park. DontDestroyOnLoad keeps that copy
            // alive through MenuScript.LoadMap(10). This instance stops drawing because rightplace
            // is cleared.
            if (GUI.Button(new Rect(Screen.width * .1f, Screen.height * .2f, Screen.width * .2f, Screen.height * .1f), "Play Map")) {
                rightplace = false;
                GameObject customMap = new GameObject();
                customMap.name = "CustomMap";
                CreateCostumMapScript playCopy = customMap.AddComponent<CreateCostumMapScript>();
                playCopy.SpawnPlayableOnStart = true;
                playCopy.LoadForPlay = PickedLoad;
                playCopy.LightColors = LightColors;
                playCopy.SkyboxMaterials = SkyboxMaterials;
                playCopy.Terrains = Terrains;
                playCopy.Parks = Parks;
                playCopy.ParksIndoor = ParksIndoor;
                playCopy.Ramps = Ramps;
                playCopy.Ramp1Mat = Ramp1Mat;
                playCopy.Ramp2Mat = Ramp2Mat;
                playCopy.RampTextures = RampTextures;
                DontDestroyOnLoad(customMap);
                GetComponent<MenuScript>().enabled = true;
                GetComponent<MenuScript>().LoadMap(10);
            }
            if (!ShowYesNoBox) {
                GUI.enabled = true;
            }
            // Create is disabled once all ten slots are used.
            if (SavedCustoms >= 10) {
                GUI.enabled = false;
            }
            if (GUI.Button(new Rect(Screen.width * .1f, Screen.height * .35f, Screen.width * .2f, Screen.height * .1f), "Create New")) {
                YesNoSubject = "Are you sure you want to create a new map?";
                ShowYesNoBox = true;
            }
            if (!ShowYesNoBox) {
                GUI.enabled = true;
            }
            // Edit and Delete are both disabled when nothing is saved, since GUI.enabled is not
            // reset between these two buttons.
            if (SavedCustoms == 0) {
                GUI.enabled = false;
            }
            if (GUI.Button(new Rect(Screen.width * .1f, Screen.height * .5f, Screen.width * .2f, Screen.height * .1f), "Edit Map")) {
                GetComponent<MenuScript>().Commercial.gameObject.SendMessage("HideBanner");
                transform.position = ShowParkTrans.position;
                transform.rotation = ShowParkTrans.rotation;
                // Edit switches to the editor with ramp-select mode off after the selected slot
                // has been loaded.
                LoadParkForEdit(PickedLoad);
                Stage = 2;
                ChangeRamp = false;
            }
            if (GUI.Button(new Rect(Screen.width * .1f, Screen.height * .65f, Screen.width * .2f, Screen.height * .1f), "Delete Map")) {
                YesNoSubject = "Are you sure you want to delete Park " + PickedLoad + "?";
                ShowYesNoBox = true;
            }
            if (!ShowYesNoBox) {
                GUI.enabled = true;
            }
            if (GUI.Button(new Rect(Screen.width * .1f, Screen.height * .8f, Screen.width * .2f, Screen.height * .1f), "Back")) {
                transform.position = StartPos;
                transform.eulerAngles = StartEul;
                GetComponent<MenuScript>().enabled = true;
                enabled = false;
                ChangeLightColor(0);
            }
        }
        // Reset here so that disabled states from the list never spill over into the editor.
        GUI.enabled = true;
        if (Stage == 2) {
            // The left column is a stack of six icon buttons, each 0.15 of the screen height; most
            // of them open a submenu through NewStage and end ramp editing first.
            GUI.Box(new Rect(0, Screen.height * .09f, Screen.height * .15f, Screen.height * .9f), "");
            if (GUI.Button(new Rect(0, Screen.height * .09f, Screen.height * .15f, Screen.height * .15f), Menu1Icons[0])) {
                NewStage = 1;
                DontEditRamps();
            }
            if (GUI.Button(new Rect(0, Screen.height * .24f, Screen.height * .15f, Screen.height * .15f), Menu1Icons[1])) {
                // Ramp mode brings the camera back from the surroundings view, since ramps are
                // only picked over the park.
                if (transform.position == ShowSurroundTrans.position) {
                    transform.position = ShowParkTrans.position;
                    transform.rotation = ShowParkTrans.rotation;
                }
                ChangeRamp = true;
                Change = 0;
                NewStage = 0;
            }
            if (GUI.Button(new Rect(0, Screen.height * .39f, Screen.height * .15f, Screen.height * .15f), Menu1Icons[2])) {
                // Toggling indoor/outdoor respawns the park, settles any held ramp, closes the
                // submenus and returns the camera to the park view.
                ParkInside = !ParkInside;
                DeleteAndSpawnPark(CurrentPark, ParkInside);
                if (InstRamp) {
                    if (AcceptedPlace) {
                        AcceptRampSpot();
                    } else {
                        DeleteRamp();
                    }
                }
                ShownRamp = 0;
                Change = 0;
                NewStage = 0;
                transform.position = ShowParkTrans.position;
                transform.rotation = ShowParkTrans.rotation;
                DontEditRamps();
            }
            if (GUI.Button(new Rect(0, Screen.height * .54f, Screen.height * .15f, Screen.height * .15f), Menu1Icons[3])) {
                NewStage = 4;
                DontEditRamps();
            }
            if (GUI.Button(new Rect(0, Screen.height * .69f, Screen.height * .15f, Screen.height * .15f), Menu1Icons[4])) {
                NewStage = 5;
                DontEditRamps();
            }
            if (GUI.Button(new Rect(0, Screen.height * .84f, Screen.height * .15f, Screen.height * .15f), Menu1Icons[5])) {
                NewStage = 6;
                DontEditRamps();
            }
            if (NewStage > 0) {
                GUI.Box(new Rect(Screen.height * .15f, Screen.height * .09f, Screen.height * .15f, Screen.height * .9f), "");
                // Back closes a top-level submenu, or goes up from a category's ramps to the
                // category list.
                if (GUI.Button(new Rect(Screen.height * .15f, Screen.height * .09f, Screen.height * .15f, Screen.height * .15f), BackIcon)) {
                    if (NewStage == 1 || NewStage == 4 || NewStage == 5 || NewStage == 6) {
                        NewStage = 0;
                    }
                    if (NewStage >= 10 && NewStage <= 20) {
                        NewStage = 1;
                    }
                }
                // offset is measured in fractions of the screen height, and each entry adds 0.15,
                // the height of one button.
                float offset = 0;
                float buttonSize = Screen.height * .15f;
                if (NewStage == 1) {
                    GUI.skin.verticalScrollbar.fixedWidth = Screen.height * .06f;
                    GUI.skin.verticalScrollbarThumb.fixedWidth = Screen.height * .06f;
                    // The scroll content is one button height per category, so the view only
                    // scrolls when there are more categories than fit in 0.75 of the height.
                    scrollPosition = GUI.BeginScrollView(new Rect(Screen.height * .15f, Screen.height * .24f, Screen.height * .22f, Screen.height * .75f), scrollPosition, new Rect(0, 0, Screen.height * .15f, Screen.height * .15f * RampCategories.Length));
                    for (int i = 0; i < RampCategories.Length; i++) {
                        if (GUI.Button(new Rect(0, Screen.height * offset, buttonSize, buttonSize), RampCatPics[i])) {
                            NewStage = i + 10;
                        }
                        offset += .15f;
                    }
                    GUI.EndScrollView();
                }
                if (NewStage >= 10 && NewStage <= 20) {
                    // The category's ramps are listed in the same way as the categories.
                    int category = NewStage - 10;
                    scrollPosition = GUI.BeginScrollView(new Rect(Screen.height * .15f, Screen.height * .24f, Screen.height * .22f, Screen.height * .75f), scrollPosition, new Rect(0, 0, Screen.height * .15f, Screen.height * .15f * RampCategories[category].RampsInCat.Length));
                    int i = 0;
                    for (; i < RampCategories[category].RampsInCat.Length; i++) {
                        if (GUI.Button(new Rect(0, Screen.height * offset, buttonSize, buttonSize), RampCategories[category].PicsInCat[i])) {
                            // Picking a ramp returns the camera to the park view, sets Change to
                            // 1, and hands the prefab's index in Ramps to DeleteAndSpawnRamp.
                            if (transform.position == ShowSurroundTrans.position) {
                                transform.position = ShowParkTrans.position;
                                transform.rotation = ShowParkTrans.rotation;
                            }
                            Change = 1;
                            ShownRamp = GetRampID(RampCategories[category].RampsInCat[i]);
                            DeleteAndSpawnRamp(ShownRamp);
                        }
                        offset += .15f;
                    }
                    // A category with fewer than five ramps gets a blank box that fills the
                    // column; for example, 3 ramps leave 2 empty slots.
                    if (i < 5) {
                        int emptySlots = 5 - i;
                        GUI.Box(new Rect(0, Screen.height * offset, buttonSize, buttonSize * emptySlots), "");
                    }
                    GUI.EndScrollView();
                }
                if (NewStage == 4) {
                    scrollPosition = GUI.BeginScrollView(new Rect(Screen.height * .15f, Screen.height * .24f, Screen.height * .22f, Screen.height * .75f), scrollPosition, new Rect(0, 0, Screen.height * .15f, Screen.height * .15f * SurroundingsPics.Length));
                    for (int i = 0; i < SurroundingsPics.Length; i++) {
                        // Choosing surroundings changes skybox, terrain and light together, all
                        // with the same index.
                        if (GUI.Button(new Rect(0, Screen.height * offset, buttonSize, buttonSize), SurroundingsPics[i])) {
                            CurrentSur = i;
                            ChangeSkybox(CurrentSur);
                            DeleteAndSpawnTerrain(CurrentSur);
                            ChangeLightColor(CurrentSur);
                        }
                        offset += .15f;
                    }
                    GUI.EndScrollView();
                }
                if (NewStage == 5) {
                    offset = .24f;
                    if (GUI.Button(new Rect(Screen.height * .15f, Screen.height * offset, buttonSize, buttonSize), ParkSizePics[0])) {
                        CurrentPark = 0;
                        DeleteAndSpawnPark(CurrentPark, ParkInside);
                    }
                    offset += .15f;
                    if (GUI.Button(new Rect(Screen.height * .15f, Screen.height * offset, buttonSize, buttonSize), ParkSizePics[1])) {
                        CurrentPark = 1;
                        DeleteAndSpawnPark(CurrentPark, ParkInside);
                    }
                    offset += .15f;
                    if (GUI.Button(new Rect(Screen.height * .15f, Screen.height * offset, buttonSize, buttonSize), ParkSizePics[2])) {
                        CurrentPark = 2;
                        DeleteAndSpawnPark(CurrentPark, ParkInside);
                    }
                    offset += .15f;
                    GUI.Box(new Rect(Screen.height * .15f, Screen.height * offset, buttonSize, buttonSize * 2), "");
                }
                if (NewStage == 6) {
                    offset = .24f;
                    if (GUI.Button(new Rect(Screen.height * .15f, Screen.height * offset, buttonSize, buttonSize), RampMaterialPics[0])) {
                        CurrentRampMat = 0;
                        ChangeRampMat(CurrentRampMat);
                    }
                    offset += .15f;
                    if (GUI.Button(new Rect(Screen.height * .15f, Screen.height * offset, buttonSize, buttonSize), RampMaterialPics[1])) {
                        CurrentRampMat = 1;
                        ChangeRampMat(CurrentRampMat);
                    }
                    offset += .15f;
                    if (GUI.Button(new Rect(Screen.height * .15f, Screen.height * offset, buttonSize, buttonSize), RampMaterialPics[2])) {
                        CurrentRampMat = 2;
                        ChangeRampMat(CurrentRampMat);
                    }
                    offset += .15f;
                    GUI.Box(new Rect(Screen.height * .15f, Screen.height * offset, buttonSize, buttonSize * 2), "");
                }
            }
            // The right toolbar holds zoom in, zoom out, save and exit.
            GUI.Box(new Rect(Screen.width - Screen.height * .15f, Screen.height * .24f, Screen.height * .15f, Screen.height * .6f), "");
            // RepeatButton fires on every GUI pass while it is held. The camera moves 30 units per
            // second along its forward axis, and zoom in stops once height reaches 6 while zoom
            // out stops at 70.
            if (GUI.RepeatButton(new Rect(Screen.width - Screen.height * .15f, Screen.height * .24f, Screen.height * .15f, Screen.height * .15f), ZoomInTexture)) {
                if (transform.position.y > 6) {
                    transform.position = transform.position + transform.forward * 30f * Time.deltaTime;
                    if (InstRamp) {
                        // The held ramp is a child of the camera, so it gets the opposite offset;
                        // this keeps its world position fixed while zooming.
                        InstRamp.transform.position = InstRamp.transform.position + transform.forward * -30f * Time.deltaTime;
                    }
                }
            }
            if (GUI.RepeatButton(new Rect(Screen.width - Screen.height * .15f, Screen.height * .39f, Screen.height * .15f, Screen.height * .15f), ZoomOutTexture)) {
                if (transform.position.y < 70) {
                    transform.position = transform.position + transform.forward * -30f * Time.deltaTime;
                    if (InstRamp) {
                        InstRamp.transform.position = InstRamp.transform.position + transform.forward * 30f * Time.deltaTime;
                    }
                }
            }
            // After saving, the count is taken again so that a new slot appears in the list, and
            // the "Saved as park" message is shown for two seconds.
            if (GUI.Button(new Rect(Screen.width - Screen.height * .15f, Screen.height * .54f, Screen.height * .15f, Screen.height * .15f), SaveIcon)) {
                SavePark();
                SavedCustoms = MapCount();
                ShowSaved = Time.time + 2;
            }
            if (GUI.Button(new Rect(Screen.width - Screen.height * .15f, Screen.height * .69f, Screen.height * .15f, Screen.height * .15f), ExitIcon)) {
                TriedToBackOut = true;
            }
            if (InstRamp) {
                // When the spot is not accepted, a red ring is drawn and the Accept button is
                // disabled; Rotate is still allowed.
                if (!AcceptedPlace) {
                    GUI.DrawTexture(new Rect(Screen.width * .4f, Screen.height * .3f, Screen.width * .2f, Screen.width * .2f), RedRingTexture);
                    GUI.enabled = false;
                }
                GUI.Box(new Rect(Screen.width * .5f - Screen.height * .15f, Screen.height * .84f, Screen.height * .15f, Screen.height * .15f), "");
                if (GUI.Button(new Rect(Screen.width * .5f - Screen.height * .15f, Screen.height * .84f, Screen.height * .15f, Screen.height * .15f), AcceptIcon)) {
                    AcceptRampSpot();
                }
                GUI.enabled = true;
                GUI.Box(new Rect(Screen.width * .5f, Screen.height * .84f, Screen.height * .15f, Screen.height * .15f), "");
                if (GUI.Button(new Rect(Screen.width * .5f, Screen.height * .84f, Screen.height * .15f, Screen.height * .15f), RotateIcon)) {
                    RotRamp();
                }
            }
            if (ChangeRamp) {
                if (InstRamp) {
                    GUI.Box(new Rect(Screen.width * .5f - Screen.height * .3f, Screen.height * .84f, Screen.height * .15f, Screen.height * .15f), "");
                    // An object tagged "Respawn" cannot be deleted.
                    if (InstRamp.tag.Equals("Respawn")) {
                        GUI.enabled = false;
                    }
                    if (GUI.Button(new Rect(Screen.width * .5f - Screen.height * .3f, Screen.height * .84f, Screen.height * .15f, Screen.height * .15f), DeleteIcon)) {
                        DeleteRamp();
                    }
                    GUI.enabled = true;
                } else {
                    GUI.Label(new Rect(Screen.width * .4f, Screen.height * .75f, Screen.width * .2f, Screen.height * .1f), "Select Ramp");
                }
                GUI.Box(new Rect(Screen.width * .5f + Screen.height * .15f, Screen.height * .84f, Screen.height * .15f, Screen.height * .15f), "");
                if (GUI.Button(new Rect(Screen.width * .5f + Screen.height * .15f, Screen.height * .84f, Screen.height * .15f, Screen.height * .15f), BackIcon)) {
                    DontEditRamps();
                }
            }
        }
        // The yes/no box serves both the create and the delete prompt, and its action is chosen by
        // the words in YesNoSubject.
        if (ShowYesNoBox) {
            GUI.Box(new Rect(Screen.width * .3f, Screen.height * .3f, Screen.width * .4f, Screen.height * .33f), "");
            GUI.Box(new Rect(Screen.width * .3f, Screen.height * .3f, Screen.width * .4f, Screen.height * .33f), "");
            GUI.Label(new Rect(Screen.width * .31f, Screen.height * .33f, Screen.width * .38f, Screen.height * .2f), YesNoSubject);
            if (GUI.Button(new Rect(Screen.width * .31f, Screen.height * .5f, Screen.width * .18f, Screen.height * .1f), "Yes")) {
                ShowYesNoBox = false;
                if (YesNoSubject.Contains("delete")) {
                    // Delete acts on the selected slot; DeletePark then moves the selection up
                    // one.
                    DeletePark(PickedLoad);
                }
                if (YesNoSubject.Contains("create")) {
                    GetComponent<MenuScript>().Commercial.gameObject.SendMessage("HideBanner");
                    SpawnFirst();
                    // A new park saves into the first slot after the existing ones; for example,
                    // with 3 saved parks (slots 0 to 2) it becomes Park 3.
                    IDPark = SavedCustoms;
                    Stage = 2;
                    transform.position = ShowParkTrans.position;
                    transform.rotation = ShowParkTrans.rotation;
                    ChangeRamp = false;
                }
            }
            if (GUI.Button(new Rect(Screen.width * .51f, Screen.height * .5f, Screen.width * .18f, Screen.height * .1f), "No")) {
                ShowYesNoBox = false;
            }
        }
        if (Time.time < ShowSaved) {
            GUI.Box(new Rect(Screen.width * .3f, Screen.height * .9f, Screen.width * .4f, Screen.height * .2f), "Saved as park " + IDPark);
        }
    }
}
