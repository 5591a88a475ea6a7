// Stand-in for the Unity engine (UnityEngine): not Unity, only the types and members that the game's
// scripts, the host and the tests call, over a scene of GameObjects, and the player loop (Engine)
// that the host runs frame by frame. Nothing is drawn; time is 0.1 s a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o)
        {
            return o != null && !o.destroyed;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject;
            // Only the name (with "(Clone)" added), the tag, the position and the rotation are
            // copied. The copy is active and has no other components, unlike Unity, which clones
            // every component and child and keeps the original's active state.
            GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy as T;
        }

        public static void Destroy(Object o)
        {
            // Here only GameObjects are destroyed, and at once; Unity also destroys components and
            // waits until the end of the frame.
            if (o is GameObject g)
            {
                g.destroyed = true;
                Engine.scene.Remove(g);
            }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// This only sets the flag; unlike Unity, it calls no OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unlike Unity, adding a behaviour calls no Awake here; Engine.Load calls Awake once
            // for the objects a scene builds.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name)
        {
            return Engine.Active().FirstOrDefault(g => g.name == name);
        }

        public static GameObject FindWithTag(string tag)
        {
            // A tag that no object has gives null here; Unity throws if the tag is not defined.
            return Engine.Active().FirstOrDefault(g => g.tag == tag);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindWithTag(tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Time.now + time));
        }

        /// <summary>Runs the routine up to its first yield now, then one step a frame.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Engine.coroutines.Add((this, routine));
            }
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static readonly Quaternion identity = new Quaternion { w = 1 };
    }

    public class Time
    {
        internal static double now;
        public static float time { get { return (float)now; } }
        public static float timeScale = 1;
    }

    public static class Mathf
    {
        public static int FloorToInt(float f)
        {
            return (int)Math.Floor(f);
        }

        public static float Clamp01(float value)
        {
            return Math.Clamp(value, 0f, 1f);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            // Unlike Unity, a message that was logged in the frame before is not printed again.
            Engine.Log("" + message);
        }
    }

    /// <summary>Keeps ints in PlayerPrefs.txt in the working directory, so that progress outlives a run.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Only ints are kept, and every SetInt or DeleteAll rewrites the file at once, unlike
        /// Unity, which also keeps floats and strings and writes them on Save or on quit.
        /// </summary>
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values
        {
            get
            {
                return values ??= File.Exists(file)
                    ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                    : new Dictionary<string, int>();
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        static void Save()
        {
            File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return key == Engine.keyDown;
        }
    }

    public static class Application
    {
        /// <summary>Set by Quit; the host stops after the frame.</summary>
        public static bool quitRequested;

        public static void Quit()
        {
            Console.WriteLine("quit");
            quitRequested = true;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("open " + url);
        }
    }

    public class AudioSource : Behaviour
    {
        public void Play()
        {
            if (!AudioListener.pause)
            {
                Console.WriteLine("play " + gameObject.name);
            }
        }
    }

    public class AudioClip : Object { }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class Sprite : Object { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class AsyncOperation
    {
        public bool isDone;
        public float progress;
        internal int sceneIndex;
    }

    /// <summary>
    /// The player loop, kept plain: a scene load destroys the old objects, builds the new scene,
    /// then calls Awake on every behaviour and Start on the active ones. A frame runs Start where due,
    /// the host's input, Update, due Invokes, one step of each coroutine started before the frame and LateUpdate, then time
    /// advances by 0.1 s times Time.timeScale and scene loads asked for during the frame happen.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        internal static KeyCode keyDown;
        internal static bool inFrame;
        internal static int? sceneToLoad;
        static HashSet<string> logged = new HashSet<string>(), loggedLastFrame = new HashSet<string>();

        /// <summary>The objects of the scene that are active and not destroyed.</summary>
        public static List<GameObject> Active()
        {
            return scene.Where(g => g.activeInHierarchy).ToList();
        }

        public static void PressKey(KeyCode key)
        {
            keyDown = key;
        }

        public static void Frame(Action input = null)
        {
            inFrame = true;
            var routines = coroutines.ToList();
            StartDue();
            input?.Invoke();
            foreach (MonoBehaviour b in Behaviours())
            {
                if (Live(b)) Call(b, "Update");
            }
            foreach (var i in invokes.ToList())
            {
                if (i.due <= Time.now + 1e-4 && Live(i.target) && invokes.Remove(i)) Call(i.target, i.method);
            }
            foreach (var c in routines)
            {
                if (Live(c.owner) && !c.routine.MoveNext()) coroutines.Remove(c);
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                if (Live(b)) Call(b, "LateUpdate");
            }
            Time.now += 0.1 * Time.timeScale;
            keyDown = KeyCode.None;
            (loggedLastFrame, logged) = (logged, loggedLastFrame);
            logged.Clear();
            inFrame = false;

            foreach (AsyncOperation op in loading.ToList())
            {
                if (op.progress < 0.9f)
                {
                    op.progress = Math.Min(0.9f, op.progress + 0.1f);
                    continue;
                }
                loading.Remove(op);
                op.isDone = true;
                sceneToLoad = op.sceneIndex;
            }
            if (sceneToLoad is int index)
            {
                sceneToLoad = null;
                SceneManager.Load(index);
            }
        }

        internal static void Load(Action build)
        {
            foreach (GameObject g in scene) g.destroyed = true;
            scene.Clear();
            invokes.Clear();
            coroutines.Clear();
            loading.Clear();
            build();
            // Unity calls Awake only on active objects; here every behaviour of the new scene gets
            // it, inactive ones too.
            foreach (MonoBehaviour b in scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
            {
                Call(b, "Awake");
            }
            StartDue();
        }

        /// <summary>Prints a message unless it was logged in the frame before, as a console collapses repeats.</summary>
        internal static void Log(string message)
        {
            if (!loggedLastFrame.Contains(message)) Console.WriteLine(message);
            logged.Add(message);
        }

        static void StartDue()
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.started && Live(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool Live(MonoBehaviour b)
        {
            return b.enabled && b.gameObject.activeInHierarchy;
        }

        /// <summary>Calls a method by name, private ones too, as Unity's messages and Invoke do.</summary>
        static void Call(MonoBehaviour b, string method)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
