// A plain stand-in for the Unity engine, which is not rebuilt here: no rendering, physics or sound.
// It holds one scene's objects and runs their scripts' messages frame by frame, as the engine does,
// with only the members that the game's scripts use, and the few that the host program needs to
// load a scene, run frames, press a key and send the application's messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public class Object
    {
        /// <summary>The components (or objects) of that type on active objects, in an array of that type.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            Object[] found = Application.objects.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.Prepend<Object>(go)).Where(type.IsInstanceOfType).ToArray();
            Array result = Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return (Object[])result;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform FindChild(string name)
        {
            return children.Find(child => child.gameObject.name == name);
        }
    }

    public class GameObject : Object
    {
        public string name;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Application.objects.Add(this);
        }

        public bool active { get { return activeSelf; } }

        internal bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActiveRecursively(bool state)
        {
            SetActiveSelf(state);
            Application.Refresh(this);
        }

        void SetActiveSelf(bool state)
        {
            activeSelf = state;
            foreach (Transform child in transform.children)
                child.gameObject.SetActiveSelf(state);
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Application.Refresh(this);
            return component;
        }

        /// <summary>Calls the method of that name, private ones too, on each script of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
                script.Message(methodName, value);
        }
    }

    public class MonoBehaviour : Component
    {
        internal const BindingFlags AnyMethod = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal bool awoken, enabledInScene, started;

        internal void Message(string methodName, object value = null)
        {
            MethodInfo method = GetType().GetMethod(methodName, AnyMethod);
            if (method != null)
                method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
        }

        /// <summary>Calls the method after that many seconds of scaled time.</summary>
        public void Invoke(string methodName, float time)
        {
            Application.waiting.Add(new Application.Waiting { owner = this, time = time, invoke = methodName });
        }

        public void StartCoroutine(string methodName)
        {
            Application.Resume(this, (IEnumerator)GetType().GetMethod(methodName, AnyMethod).Invoke(this, null));
        }
    }

    public class AudioSource : Component
    {
        public bool mute;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class Input
    {
        internal static string pressed;

        public static bool GetKeyDown(string name)
        {
            return name == pressed;
        }

        public static bool GetKey(string name)
        {
            return name == pressed;
        }

        /// <summary>The host's part: the key is down during the next frame only.</summary>
        public static void Press(string name)
        {
            pressed = name;
        }
    }

    /// <summary>Kept in one plain file in the working directory between starts, a line a key.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static readonly Dictionary<string, string> prefs = File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1])
            : new Dictionary<string, string>();

        public static string GetString(string key)
        {
            return prefs.TryGetValue(key, out string value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value ?? "";
        }

        public static int GetInt(string key)
        {
            return int.TryParse(GetString(key), out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void DeleteAll()
        {
            prefs.Clear();
        }

        public static void Save()
        {
            File.WriteAllText(FileName, Text());
        }

        internal static string Text()
        {
            return string.Concat(prefs.Select(pair => pair.Key + "=" + pair.Value + "\n"));
        }
    }

    public static class Application
    {
        const float FrameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Waiting> waiting = new List<Waiting>();
        static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
        static string levelToLoad;
        static bool loading;

        /// <summary>An Invoke or a coroutine waiting for its time.</summary>
        internal class Waiting
        {
            public MonoBehaviour owner;
            public float time;
            public string invoke;
            public IEnumerator routine;
        }

        /// <summary>Set by Quit; the host then sends OnApplicationQuit and ends.</summary>
        public static bool isQuitting { get; private set; }

        /// <summary>The scene goes, with its Invokes and coroutines, at the end of the frame.</summary>
        public static void LoadLevel(string name)
        {
            levelToLoad = name;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }

        public static void Quit()
        {
            isQuitting = true;
        }

        /// <summary>The host's part: the code that builds the scene of that name.</summary>
        public static void RegisterLevel(string name, Action build)
        {
            levels[name] = build;
        }

        /// <summary>The host's part: frames for that many seconds.</summary>
        public static void Run(float seconds)
        {
            for (int frame = (int)Math.Round(seconds / FrameTime); frame > 0; frame--)
                Step();
        }

        /// <summary>The host's part: one frame, after a load that the host asked for between frames.</summary>
        public static void Step()
        {
            LoadPendingLevel();
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.realtimeSinceStartup += FrameTime;
            StartScripts();
            foreach (MonoBehaviour script in Scripts())
                if (script.enabledInScene && script.started)
                    script.Message("Update");
            foreach (Waiting entry in waiting.ToArray())
                if ((entry.time -= Time.deltaTime) <= 0 && waiting.Remove(entry))
                {
                    if (entry.routine == null)
                        entry.owner.Message(entry.invoke);
                    else
                        Resume(entry.owner, entry.routine);
                }
            Input.pressed = null;
            LoadPendingLevel();
        }

        /// <summary>The host's part: OnApplicationPause or OnApplicationQuit to every script.</summary>
        public static void SendToAll(string methodName, object value = null)
        {
            foreach (GameObject go in objects.ToArray())
                go.SendMessage(methodName, value);
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                waiting.Add(new Waiting { owner = owner, routine = routine, time = (routine.Current as WaitForSeconds)?.seconds ?? 0 });
        }

        /// <summary>Awake and OnEnable for the scripts that became active, OnDisable for the others.</summary>
        internal static void Refresh(GameObject go)
        {
            if (loading)
                return;
            foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToArray())
            {
                bool enabled = go.activeInHierarchy;
                if (enabled && !script.enabledInScene)
                {
                    script.enabledInScene = true;
                    if (!script.awoken)
                    {
                        script.awoken = true;
                        script.Message("Awake");
                    }
                    script.Message("OnEnable");
                }
                else if (!enabled && script.enabledInScene)
                {
                    script.enabledInScene = false;
                    waiting.RemoveAll(entry => entry.owner == script && entry.routine != null);
                    script.Message("OnDisable");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                Refresh(child.gameObject);
        }

        static MonoBehaviour[] Scripts()
        {
            return objects.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
        }

        /// <summary>Start, once, for each enabled script before its first Update.</summary>
        static void StartScripts()
        {
            foreach (MonoBehaviour script in Scripts())
                if (script.enabledInScene && !script.started)
                {
                    script.started = true;
                    script.Message("Start");
                }
        }

        /// <summary>The scene is built anew, then its scripts are woken and started.</summary>
        static void LoadPendingLevel()
        {
            if (levelToLoad == null)
                return;
            Action build = levels[levelToLoad];
            levelToLoad = null;
            objects.Clear();
            waiting.Clear();
            loading = true;
            build();
            loading = false;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null)
                    Refresh(go);
            StartScripts();
        }
    }
}
