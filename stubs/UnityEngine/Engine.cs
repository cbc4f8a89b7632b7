// Stand-in for the Unity engine's player, written from the game's calls so that its scripts run
// without Unity: the build settings, the scene loads and the frame loop that the console host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using DG.Tweening;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public long frame;
            public double time;
        }

        static readonly Dictionary<string, (int index, Action build)> scenes = new Dictionary<string, (int, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroying = new List<GameObject>();
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();
        internal static Scene scene;
        static string loading;
        static Action pointer;
        static bool building;
        static long frame;
        static double time;

        /// <summary>The objects of the current scene, and those kept through loads, in the order they were created.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;
        /// <summary>Set once Application.Quit was called.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Adds a scene to the build settings; build creates its objects.</summary>
        public static void AddScene(string name, int buildIndex, Action build) => scenes[name] = (buildIndex, build);

        /// <summary>Empties the engine and loads the scene of that build index.</summary>
        public static void Start(int buildIndex)
        {
            foreach (GameObject go in objects)
                Remove(go);
            objects.Clear();
            destroying.Clear();
            routines.Clear();
            Tweener.all.Clear();
            Advertisement.loaded.Clear();
            keys.Clear();
            nextKeys.Clear();
            loading = null;
            frame = 0;
            time = 0;
            Time.timeScale = 1;
            QuitRequested = false;
            foreach (var s in scenes)
                if (s.Value.index == buildIndex)
                    Load(s.Key);
        }

        /// <summary>The key reads as pressed down during the next frame.</summary>
        public static void Press(KeyCode key) => nextKeys.Add(key);

        /// <summary>What the pointer does runs during the next frame, after Start and before Update, where Unity's EventSystem hands it out.</summary>
        public static void Point(Action deliver) => pointer = deliver;

        public static void Frame(float dt)
        {
            frame++;
            time += dt * Time.timeScale;
            (keys, nextKeys) = (nextKeys, keys);
            for (int i = 0; i < objects.Count; i++)
                foreach (MonoBehaviour b in Behaviours(objects[i]))
                    if (!b.started)
                    {
                        if (!b.awoken)
                            Awake(b);
                        b.started = true;
                        if (Call(b, "Start") is IEnumerator start)
                            b.StartCoroutine(start);
                    }
            Action deliver = pointer;
            pointer = null;
            deliver?.Invoke();
            int count = objects.Count;
            for (int i = 0; i < count; i++)
                foreach (MonoBehaviour b in Behaviours(objects[i]))
                    if (b.started)
                        Call(b, "Update");
            foreach (Routine r in routines.ToArray())
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
                    routines.Remove(r);
                else if (frame >= r.frame && time + 1e-6 >= r.time && !Advance(r))
                    routines.Remove(r);
            Tweener.Step(dt);
            foreach (GameObject go in destroying)
            {
                go.transform.parent = null;
                Remove(go);
            }
            destroying.Clear();
            if (loading != null)
            {
                foreach (GameObject go in objects)
                    if (go.transform.parent is null && !go.kept)
                        Remove(go);
                objects.RemoveAll(g => g.destroyed);
                string name = loading;
                loading = null;
                Load(name);
            }
            objects.RemoveAll(g => g.destroyed);
            keys.Clear();
        }

        internal static void Request(string name)
        {
            if (name != null && scenes.ContainsKey(name))
                loading = name;
            else
                Debug.Log("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
        }

        static void Load(string name)
        {
            scene = new Scene(name, scenes[name].index);
            building = true;
            try { scenes[name].build(); }
            finally { building = false; }
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent is null)
                    Wake(go);
        }

        /// <summary>Awake, once, on the components of an object that is active in the hierarchy, and on its children.</summary>
        internal static void Wake(GameObject go)
        {
            if (building || !go.activeInHierarchy)
                return;
            foreach (MonoBehaviour b in Behaviours(go))
                if (!b.awoken)
                    Awake(b);
            foreach (Transform child in go.transform.children.ToArray())
                Wake(child.gameObject);
        }

        static void Awake(MonoBehaviour b)
        {
            b.awoken = true;
            Call(b, "Awake");
        }

        static IEnumerable<MonoBehaviour> Behaviours(GameObject go)
        {
            if (!go.activeInHierarchy || go.destroyed)
                yield break;
            for (int i = 0; i < go.components.Count; i++)
                if (go.components[i] is MonoBehaviour b)
                    yield return b;
        }

        static void Remove(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
                c.destroyed = true;
            foreach (Transform child in go.transform.children)
                Remove(child.gameObject);
        }

        internal static GameObject Clone(GameObject original)
        {
            GameObject go = new GameObject(original.name);
            go.components.Clear();
            foreach (Component c in original.components)
                go.components.Add(c.Copy(go));
            go.transform = (Transform)go.components[0];
            go.SetActive(original.activeSelf);
            foreach (Transform child in original.transform.children)
                Clone(child.gameObject).transform.parent = go.transform;
            return go;
        }

        /// <summary>Lifecycle methods are found by name, public or not; an exception is printed and the frame goes on, as in Unity.</summary>
        static object Call(MonoBehaviour b, string name)
        {
            (Type, string) key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo m))
                methods[key] = m = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try { return m?.Invoke(b, null); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            return null;
        }

        static void Report(Exception e) => Debug.Log(e.GetType().Name + ": " + e.Message);

        internal static void Run(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            if (Advance(r))
                routines.Add(r);
        }

        /// <summary>Runs the coroutine to its next yield: null waits a frame, WaitForSeconds that much scaled time.</summary>
        static bool Advance(Routine r)
        {
            try
            {
                if (!r.body.MoveNext())
                    return false;
            }
            catch (Exception e)
            {
                Report(e);
                return false;
            }
            r.frame = frame + 1;
            r.time = r.body.Current is WaitForSeconds w ? time + w.seconds : 0;
            return true;
        }
    }
}
