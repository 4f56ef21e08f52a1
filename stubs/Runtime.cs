// Stand-in for the engine's runtime (UnityEngine): time, input, screen, level loading, resources,
// saved preferences, and Engine, the player loop that the start drives frame by frame. Written from
// the scripts' calls; only the members they use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Scaled by timeScale: both stand still while it is 0.</summary>
        public static float time, deltaTime, timeScale = 1;
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public enum KeyCode { Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended }

    /// <summary>A finger on the screen; position counts from the bottom left.</summary>
    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        /// <summary>The phone's tilt, as the start last set it.</summary>
        public static Vector3 acceleration;
        /// <summary>The key pressed and let go in this frame, by name, such as "escape".</summary>
        public static string key;
        /// <summary>The fingers held down and where they are; the start sets them.</summary>
        public static readonly Dictionary<int, Vector2> fingers = new Dictionary<int, Vector2>();
        public static Touch[] touches = new Touch[0];
        public static int touchCount { get { return touches.Length; } }

        public static bool GetKeyDown(string name) { return name == key; }
        public static bool GetKeyDown(KeyCode code) { return GetKeyDown(code.ToString().ToLowerInvariant()); }
        public static bool GetKeyUp(KeyCode code) { return GetKeyDown(code); }

        /// <summary>
        /// A new finger begins, a held one has moved or stays, a lifted one ends for one frame.
        /// </summary>
        internal static void NextFrame()
        {
            var now = new List<Touch>();
            foreach (var finger in fingers)
            {
                int i = Array.FindIndex(touches, t => t.fingerId == finger.Key && t.phase != TouchPhase.Ended);
                TouchPhase phase = i < 0 ? TouchPhase.Began : touches[i].position.x == finger.Value.x && touches[i].position.y == finger.Value.y ? TouchPhase.Stationary : TouchPhase.Moved;
                now.Add(new Touch { fingerId = finger.Key, position = finger.Value, phase = phase });
            }
            foreach (Touch t in touches)
                if (t.phase != TouchPhase.Ended && !fingers.ContainsKey(t.fingerId))
                    now.Add(new Touch { fingerId = t.fingerId, position = t.position, phase = TouchPhase.Ended });
            touches = now.ToArray();
        }
    }

    public static class Application
    {
        public static int loadedLevel;
        public static string loadedLevelName;
        /// <summary>Set by Quit: the start stops.</summary>
        public static bool quit;

        /// <summary>The level is loaded at the end of the frame.</summary>
        public static void LoadLevel(int index) { Engine.pending = index; }
        public static void LoadLevel(string name) { LoadLevel(Array.IndexOf(Engine.levels, name)); }
        public static void OpenURL(string url) { Engine.log.WriteLine("url " + url); }
        public static void Quit() { Engine.log.WriteLine("quit"); quit = true; }
    }

    /// <summary>
    /// Reads Resources/ beside the program: a picture (.png) loads as a Texture2D, a sound (.wav)
    /// as an AudioClip, each named as asked; anything else is null.
    /// </summary>
    public static class Resources
    {
        public static Object Load(string name)
        {
            string path = Path.Combine(AppContext.BaseDirectory, "Resources", name);
            if (File.Exists(path + ".png"))
                return new Texture2D { name = name };
            if (File.Exists(path + ".wav"))
                return new AudioClip { name = name };
            return null;
        }

        public static T Load<T>(string name) where T : Object { return Load(name) as T; }
    }

    /// <summary>Kept in a file, one "key=value" a line, so values outlast a run as on the phone.</summary>
    public static class PlayerPrefs
    {
        /// <summary>The file: the PLAYERPREFS environment variable, else PlayerPrefs.txt here.</summary>
        public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";
        static Dictionary<string, int> values;
        static string loadedPath;

        public static Dictionary<string, int> All()
        {
            if (loadedPath != path)
            {
                values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
                loadedPath = path;
            }
            return values;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return All().TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            int old;
            if (All().TryGetValue(key, out old) && old == value)
                return;
            values[key] = value;
            File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    /// <summary>
    /// Not an engine API: the stand-in's player loop. It keeps the loaded scene's objects, and each
    /// frame starts new behaviours, then calls Update, LateUpdate and OnGUI on the enabled behaviours
    /// of active objects, by name as the engine does, and loads a level asked for during the frame.
    /// </summary>
    public static class Engine
    {
        public const int FramesPerSecond = 50;
        /// <summary>The scene names by build index.</summary>
        public static string[] levels = new string[0];
        /// <summary>Builds the named scene's objects; the start sets it.</summary>
        public static Action<string> build;
        /// <summary>Where scene loads, URLs, quitting, ads and sounds are told.</summary>
        public static TextWriter log = Console.Out;
        public static readonly List<GameObject> roots = new List<GameObject>();
        internal static int pending = -1;
        static double clock;
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>A new run: time, input, screen and loop as when the program starts.</summary>
        public static void Reset()
        {
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            clock = 0;
            Input.fingers.Clear();
            Input.touches = new Touch[0];
            Input.key = null;
            Input.acceleration = Vector3.zero;
            Application.quit = false;
            pending = -1;
            GUI.drawn.Clear();
        }

        public static void Load(int index)
        {
            roots.Clear();
            Application.loadedLevel = index;
            Application.loadedLevelName = levels[index];
            log.WriteLine("scene " + levels[index]);
            build(levels[index]);
        }

        /// <summary>The active objects of the scene, parents before children.</summary>
        public static List<GameObject> Active()
        {
            var list = new List<GameObject>();
            foreach (GameObject root in roots.ToArray())
                AddActive(root, list);
            return list;
        }

        static void AddActive(GameObject o, List<GameObject> list)
        {
            if (!o.activeSelf)
                return;
            list.Add(o);
            foreach (Transform child in o.transform.children)
                AddActive(child.gameObject, list);
        }

        public static void Frame()
        {
            Time.deltaTime = (float)(1.0 / FramesPerSecond * Time.timeScale);
            clock += Time.deltaTime;
            Time.time = (float)clock;
            Input.NextFrame();
            foreach (MonoBehaviour b in Behaviours())
                if (b.enabled && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            // The behaviours after Start has run; one that is switched off later in the frame is
            // skipped when its turn comes. A tap gets its own OnGUI pass before the one that draws,
            // so the drawing shows its effect.
            List<MonoBehaviour> behaviours = Behaviours();
            foreach (string method in GUI.click == null ? new[] { "Update", "LateUpdate", "OnGUI" } : new[] { "Update", "LateUpdate", "OnGUI", "OnGUI" })
            {
                if (method == "OnGUI")
                    GUI.BeginFrame();
                foreach (MonoBehaviour b in behaviours)
                    if (b.enabled && b.gameObject.activeSelf && b.started)
                        Call(b, method);
                if (method == "OnGUI")
                    GUI.click = null;
            }
            Input.key = null;
            if (pending >= 0)
            {
                int level = pending;
                pending = -1;
                Load(level);
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return Active().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        /// <summary>Each side's OnCollisionEnter hears of the other.</summary>
        public static void Collide(GameObject a, GameObject b)
        {
            foreach (var pair in new[] { new[] { a, b }, new[] { b, a } })
                foreach (MonoBehaviour s in pair[0].GetComponentsInChildren<MonoBehaviour>())
                    Call(s, "OnCollisionEnter", new Collision { transform = pair[1].transform, contacts = new[] { new ContactPoint { otherCollider = pair[1].GetComponent<Collider>() } } });
        }

        /// <summary>
        /// Calls the named method, private ones too, if the behaviour has it; an error in a script
        /// is printed and the frame goes on, as in the engine.
        /// </summary>
        internal static void Call(MonoBehaviour b, string name, params object[] args)
        {
            string key = b.GetType().FullName + "." + name;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
                methods[key] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null);
            try
            {
                if (m != null)
                    m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }
}
