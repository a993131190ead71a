// A plain stand-in for the Unity engine, which is not on these machines: only the members that
// src/ calls, plus the little that the start (example/) needs to create objects, build a scene,
// press a button and let time pass. Android is a device that is not here: its bridge only writes
// each call to standard output.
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
        public static void Destroy(Object obj)
        {
            var o = (GameObject)obj;
            o.transform.SetParent(null, false);
            SceneManager.roots.Remove(o);
            o.MarkDestroyed();
        }

        public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)");
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var component = (Component)c.MemberwiseClone();
                component.gameObject = copy;
                copy.components.Add(component);
            }
            foreach (var child in original.transform.children)
            {
                var childCopy = Instantiate(child.gameObject, position, rotation);
                childCopy.name = child.gameObject.name;
                childCopy.transform.SetParent(copy.transform, false);
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag;
        public bool activeSelf = true;
        public bool kept;
        public bool destroyed;
        public readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        /// <summary>A new object is a root of the loaded scene.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.roots.Add(this);
        }

        public void SetActive(bool value) { activeSelf = value; }

        /// <summary>Adds a component; a script's Awake runs at once and its Start after the scene is built.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour script)
            {
                script.Call("Awake");
                MonoBehaviour.unstarted.Add(script);
            }
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>()
        {
            return components.OfType<T>()
                .Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        /// <summary>The loaded scene's objects, parents before children; with shownOnly, only those that are active with all their parents.</summary>
        public static IEnumerable<GameObject> Scene(bool shownOnly = false)
        {
            return SceneManager.roots.ToList().SelectMany(o => o.Tree(shownOnly));
        }

        IEnumerable<GameObject> Tree(bool shownOnly)
        {
            if (shownOnly && !activeSelf) return Enumerable.Empty<GameObject>();
            return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree(shownOnly)));
        }

        public static GameObject Find(string name) { return Scene().FirstOrDefault(o => o.name == name); }

        public static GameObject FindGameObjectWithTag(string tag) { return Scene().FirstOrDefault(o => o.tag == tag); }

        internal void MarkDestroyed()
        {
            foreach (var o in Tree(false)) o.destroyed = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
    }

    public class Transform : Component
    {
        public Transform parent;
        public readonly List<Transform> children = new List<Transform>();

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (parent == null) SceneManager.roots.Remove(gameObject);
            else parent.children.Remove(this);
            parent = newParent;
            if (parent == null) SceneManager.roots.Add(gameObject);
            else parent.children.Add(this);
        }
    }

    public class MonoBehaviour : Component
    {
        internal static readonly List<MonoBehaviour> unstarted = new List<MonoBehaviour>();

        /// <summary>Runs the routine up to its first yield; Time.Pass resumes it when its wait is over.</summary>
        public void StartCoroutine(IEnumerator routine) { Time.Resume(this, routine); }

        /// <summary>Calls one of the script's own messages (Awake, Start, OnLevelWasLoaded), if it has it.</summary>
        internal void Call(string message)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>The stand-in's clock: it moves only when the start lets time pass.</summary>
    public static class Time
    {
        static float time;
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float due)> waiting = new List<(MonoBehaviour, IEnumerator, float)>();

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.destroyed && routine.MoveNext())
                waiting.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        /// <summary>Moves the clock on, resuming each routine that falls due meanwhile, in the order of their times.</summary>
        public static void Pass(float seconds)
        {
            float end = time + seconds;
            while (waiting.Any(w => w.due <= end))
            {
                var next = waiting.Where(w => w.due <= end).OrderBy(w => w.due).First();
                waiting.Remove(next);
                time = next.due;
                Resume(next.owner, next.routine);
            }
            time = end;
        }
    }

    public struct Vector3
    {
        public Vector3(float x, float y, float z) { }
    }

    public struct Quaternion
    {
        public static readonly Quaternion identity = new Quaternion();
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static string GetString(string key) { return values.TryGetValue(key, out var value) ? value : ""; }

        public static void SetString(string key, string value) { values[key] = value; }
    }

    public static class Application
    {
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

        public static void Quit() { Environment.Exit(0); }

        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }

    public class Animator : Component
    {
        /// <summary>The state last played, for the screen.</summary>
        public string state;

        public void Play(string stateName) { state = stateName; }

        public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
    }

    public class AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }

        public override string ToString() { return className; }

        public void Call(string methodName, params object[] args) { Write(methodName, args); }

        public T Call<T>(string methodName, params object[] args) { return Write<T>(methodName, args); }

        public T CallStatic<T>(string methodName, params object[] args) { return Write<T>(methodName, args); }

        /// <summary>A string field gives its own name; any other, a stand-in object named after it.</summary>
        public T GetStatic<T>(string fieldName) { return Write<T>(fieldName, null); }

        T Write<T>(string member, object[] args)
        {
            Write(member, args);
            return (T)(typeof(T) == typeof(string) ? member : (object)new AndroidJavaObject(member));
        }

        void Write(string member, object[] args)
        {
            Console.WriteLine(className + "." + member + (args == null ? "" : "(" + string.Join(", ", args) + ")"));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
        public bool interactable = true;
        /// <summary>What the scene wires to the button; the start calls it on a press.</summary>
        public Action onClick;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();
        public GameObject currentSelectedGameObject;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The loaded scene's top objects, in scene order.</summary>
        public static readonly List<GameObject> roots = new List<GameObject>();
        /// <summary>Set by the start: builds the named scene's objects, as the editor's scene would.</summary>
        public static Action<string> builder;

        public static void LoadScene(string sceneName)
        {
            foreach (var o in roots.Where(o => !o.kept).ToList()) Object.Destroy(o);
            var kept = roots.ToList();
            builder(sceneName);
            foreach (var script in MonoBehaviour.unstarted.ToList())
                if (!script.gameObject.destroyed) script.Call("Start");
            MonoBehaviour.unstarted.Clear();
            foreach (var script in kept.SelectMany(o => o.GetComponentsInChildren<MonoBehaviour>())) script.Call("OnLevelWasLoaded");
        }
    }
}
