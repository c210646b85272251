// Stand-in for the Unity engine, the host that runs the game's scripts; Unity is not rebuilt here.
// A plain engine with no renderer: it keeps the scene's objects and, through Engine.Frame, calls
// the scripts frame by frame as Unity does. Only the members that the game, its start and its
// tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
    public class Object {
        string objectName;
        internal bool destroyed;
        public virtual string name { get => objectName; set => objectName = value; }
        // As in Unity, a destroyed object compares equal to null and is false in a condition.
        static bool Gone(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : !Gone(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Gone(o);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Only a GameObject can be copied here: any other original, such as a component, fails the
        /// cast, while Unity clones a component together with its GameObject.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
            GameObject copy = Engine.Copy((GameObject) (Object) original, null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return (T) (Object) copy;
        }
        public static void Destroy(Object obj) => Engine.toDestroy.Add(obj);
        /// <summary>
        /// A component passed here fails the cast, while Unity keeps the component's GameObject;
        /// Unity also keeps only root objects, which this stub does not check.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject) target).kept = true;
    }

    public sealed class GameObject : Object {
        public string tag = "Untagged";
        public int layer;
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public GameObject() : this("New Game Object") { }
        public GameObject(string name) {
            this.name = name;
            transform = new Transform { go = this };
            components.Add(transform);
            Engine.Objects.Add(this);
        }
        public GameObject gameObject => this;
        /// <summary>
        /// No Awake or OnEnable is called here, unlike Unity, which runs Awake as the component is
        /// added; Start waits for the next Engine.Frame.
        /// </summary>
        public Component AddComponent(Type type) {
            Component c = (Component) Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T) AddComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() where T : Component => (T) GetComponent(typeof(T));
        public Component[] GetComponents(Type type) => components.Where(type.IsInstanceOfType).ToArray();
        public void SendMessage(string methodName) => Engine.Send(this, methodName, new object[0], true);
        public void SendMessage(string methodName, object value) => Engine.Send(this, methodName, new[] { value }, true);
        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.name == name);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Objects.Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object {
        internal GameObject go;
        internal bool started;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T GetComponent<T>() where T : Component => go.GetComponent<T>();
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        public static void print(object message) => Debug.Log(message);
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }

    public sealed class Transform : Component, IEnumerable {
        internal Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 position {
            get => parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }
        public Quaternion rotation {
            get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        // Setting the parent keeps the world pose; from then on the child moves with its parent.
        public Transform parent {
            get => parentTransform;
            set {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }
        public Transform root => parentTransform is null ? this : parentTransform.root;
        public void LookAt(Vector3 worldPosition, Vector3 worldUp) => rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class Camera : Behaviour {
        public float fieldOfView = 60;
        public static Camera main => Engine.Objects.Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
        public Ray ScreenPointToRay(Vector3 pos) {
            float t = MathF.Tan(fieldOfView * MathF.PI / 360);
            Vector3 dir = new Vector3((2 * pos.x / Screen.width - 1) * t * Screen.width / Screen.height, (2 * pos.y / Screen.height - 1) * t, 1);
            return new Ray(transform.position, transform.rotation * dir);
        }
    }

    public class Light : Behaviour {
        public Color color = Color.white;
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }

    public class Material : Object {
        public Color color = Color.white;
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public void SetTexture(string name, Texture value) => textures[name] = value;
        public Texture mainTexture => textures.GetValueOrDefault("_MainTex");
    }

    public static class RenderSettings {
        public static Material skybox;
    }

    public enum TextAnchor { UpperLeft, UpperCenter }

    public class GUIText : Behaviour {
        public string text = "";
        public TextAnchor anchor;
        public int fontSize;
        Material own;
        public Material material => own ??= new Material();
    }

    public enum KeyCode { None, Escape }

    public static class Input {
        public static Vector3 mousePosition;
        internal static bool held, wasHeld;
        internal static KeyCode key;
        /// <summary>
        /// Only button 0 is modelled; every other button reads false here, unlike Unity.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && held && !wasHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && !held && wasHeld;
        public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && key == Input.key;
    }

    public static class Screen {
        /// <summary>
        /// Fixed size, unlike Unity, where the screen size follows the window.
        /// </summary>
        public static int width => 1000;
        public static int height => 600;
    }

    public static class Time {
        public static int frameCount;
        /// <summary>
        /// deltaTime is fixed and ignores timeScale, unlike Unity, where it is the measured frame
        /// time scaled by timeScale; time here is frames times 0.02.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float timeScale = 1;
        public static float time => frameCount * deltaTime;
    }

    public static class Debug {
        public static void Log(object message) {
            Engine.Logged.Add(message.ToString());
            Console.WriteLine(message);
        }
    }

    // In memory, with Save to the file that the start names and a load from it.
    public static class PlayerPrefs {
        static readonly Dictionary<string, string> prefs = new Dictionary<string, string>();
        static string file;
        public static void Open(string path) {
            file = path;
            prefs.Clear();
            if (File.Exists(path)) {
                foreach (string line in File.ReadAllLines(path)) {
                    int tab = line.IndexOf('\t');
                    prefs[line.Substring(0, tab)] = line.Substring(tab + 1);
                }
            }
        }
        public static int GetInt(string key) => int.TryParse(GetString(key), out int value) ? value : 0;
        public static void SetInt(string key, int value) => prefs[key] = value.ToString();
        public static string GetString(string key) => prefs.GetValueOrDefault(key, "");
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void Save() => File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + p.Value));
    }

    // The frame loop that Unity runs, for the start and the tests; not part of Unity's API.
    public static class Engine {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static readonly List<string> Logged = new List<string>();
        public static readonly List<GuiItem> Drawn = new List<GuiItem>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame)> waiting = new List<(MonoBehaviour, IEnumerator, int)>();
        static readonly object NoReceiver = new object();

        public static void Reset() {
            Objects.Clear();
            Logged.Clear();
            toDestroy.Clear();
            waiting.Clear();
            Physics.touching.Clear();
            Time.frameCount = 0;
            Input.held = Input.wasHeld = false;
            SceneManager.Reset();
        }

        // Takes an object and its children out of the scene, as a prefab or other asset.
        public static void Asset(GameObject go) {
            Objects.Remove(go);
            foreach (Transform child in go.transform) {
                Asset(child.gameObject);
            }
        }

        // The pointer in GUI pixels (top-left origin) and the left button's state for the next frame.
        public static void Mouse(Vector2 point, bool held) {
            Input.mousePosition = new Vector3(point.x, Screen.height - point.y, 0);
            Input.held = held;
        }

        public static void Key(KeyCode key) => Input.key = key;

        public static void Frame() {
            Time.frameCount++;
            SceneManager.LoadPending();
            foreach (MonoBehaviour b in Scripts().Where(b => !b.started && b.enabled)) {
                b.started = true;
                if (Call(b, "Start", new object[0]) is IEnumerator routine) {
                    b.StartCoroutine(routine);
                }
            }
            Physics.Step();
            foreach (MonoBehaviour b in Scripts()) {
                if (b.started && b.enabled) {
                    Call(b, "Update", new object[0]);
                }
            }
            foreach (var co in waiting.Where(co => co.frame < Time.frameCount).ToList()) {
                waiting.Remove(co);
                if (co.owner) {
                    Resume(co.owner, co.routine);
                }
            }
            GUI.Begin();
            foreach (MonoBehaviour b in Scripts()) {
                if (b.started && b.enabled) {
                    GUI.enabled = true;
                    GUI.skin = null;
                    // OnGUI runs once a frame here, while Unity calls it for each GUI event,
                    // layout and repaint included.
                    Call(b, "OnGUI", new object[0]);
                }
            }
            foreach (Object obj in toDestroy.ToList()) {
                if (obj is GameObject g) {
                    Remove(g);
                } else if (obj is Component c) {
                    c.go.components.Remove(c);
                    c.destroyed = true;
                }
            }
            toDestroy.Clear();
            Input.wasHeld = Input.held;
            Input.key = KeyCode.None;
        }

        static List<MonoBehaviour> Scripts() => Objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        internal static void Remove(GameObject g) {
            foreach (Transform child in g.transform) {
                Remove(child.gameObject);
            }
            g.transform.parent = null;
            Objects.Remove(g);
            g.destroyed = true;
            g.components.ForEach(c => c.destroyed = true);
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
            try {
                if (routine.MoveNext()) {
                    // Whatever the routine yields, it resumes next frame here, unlike Unity, where
                    // a WaitForSeconds or nested coroutine sets the wait.
                    waiting.Add((owner, routine, Time.frameCount));
                }
            } catch (Exception e) {
                Debug.Log(e.GetType().Name + ": " + e.Message);
            }
        }

        // Calls a script's method by name, as Unity sends its messages; an exception is logged.
        static object Call(Component c, string method, object[] args) {
            MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            if (m == null) {
                return NoReceiver;
            }
            try {
                return m.Invoke(c, args);
            } catch (TargetInvocationException e) {
                Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
                return null;
            }
        }

        internal static void Send(GameObject go, string method, object[] args, bool requireReceiver) {
            bool received = false;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) {
                received |= Call(b, method, args) != NoReceiver;
            }
            if (requireReceiver && !received) {
                Debug.Log("SendMessage " + method + " has no receiver!");
            }
        }

        internal static GameObject Copy(GameObject original, Transform parent) {
            GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (Component c in original.components.Where(c => !(c is Transform))) {
                Component made = copy.AddComponent(c.GetType());
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
                    // Only public instance fields are copied, and shallowly: a field that points
                    // at the original or one of its children still points there in the copy, while
                    // Unity's Instantiate copies serialized private fields too and remaps
                    // references into the clone's hierarchy.
                    f.SetValue(made, f.GetValue(c));
                }
            }
            foreach (Transform child in original.transform) {
                Copy(child.gameObject, copy.transform);
            }
            return copy;
        }
    }
}

namespace UnityEngine.SceneManagement {
    public struct Scene {
        public int buildIndex;
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager {
        static int active = -1, pending = -1;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => new Scene { buildIndex = active };
        // The load happens at the start of the next frame.
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
        internal static void LoadPending() {
            if (pending < 0) {
                return;
            }
            foreach (GameObject g in Engine.Objects.Where(g => g.transform.parent is null && !g.kept).ToList()) {
                Engine.Remove(g);
            }
            active = pending;
            pending = -1;
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        }
        internal static void Reset() {
            active = pending = -1;
            sceneLoaded = null;
        }
    }
}
