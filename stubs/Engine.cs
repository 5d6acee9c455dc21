// Stand-in for the Unity engine's player loop and scene management, not the engine itself. The
// host (example/, the tests) drives it: Frame(dt) runs one frame, SceneManager.sceneLoaded lets it
// lay a scene out, and keys, mouseDown and mousePosition hold the input of the coming frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Where prefs, dataPath and persistentDataPath live; never the source tree.</summary>
        public static string dataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin");
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static bool mouseDown;
        public static Vector3 mousePosition;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<(MonoBehaviour behaviour, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static bool live;
        internal static string sceneName = "";
        static List<(MonoBehaviour behaviour, IEnumerator routine)> nextFrame = new List<(MonoBehaviour, IEnumerator)>(), endOfFrame = new List<(MonoBehaviour, IEnumerator)>();
        static readonly List<(Object obj, float time)> doomed = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string loading;
        static bool inFrame;
        static float fixedTime;
        const float FixedStep = 0.02f;

        /// <summary>Takes a prefab out of the scene: it is only copied, never run.</summary>
        public static GameObject Prefab(GameObject go)
        {
            roots.Remove(go);
            return go;
        }

        /// <summary>Every object of the loaded scene, active or not, parents before children.</summary>
        public static List<GameObject> Objects() => roots.ToList().SelectMany(r => Walk(r.transform)).ToList();

        internal static IEnumerable<GameObject> Walk(Transform t) =>
            new[] { t.gameObject }.Concat(t.children.ToList().SelectMany(Walk));

        /// <summary>The components of type T on the scene's active objects.</summary>
        internal static IEnumerable<T> Active<T>() => Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>());

        static List<MonoBehaviour> Behaviours() => Active<MonoBehaviour>().Where(b => b.enabled).ToList();

        /// <summary>Sends a message, such as OnApplicationFocus, to every active script.</summary>
        public static void Broadcast(string message, params object[] args)
        {
            foreach (var b in Behaviours()) Send(b, message, args);
        }

        public static void Frame(float dt)
        {
            inFrame = live = true;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            var scripts = Behaviours();
            // Awake is never sent by this stub, and OnEnable reaches a script only at the start of
            // the next Frame. Unity calls both as soon as the script is created or its object is
            // activated.
            foreach (var b in scripts) Enable(b);
            foreach (var b in scripts.Where(b => !b.started && b.isActiveAndEnabled))
            {
                b.started = true;
                Send(b, "Start");
            }

            var frameTime = Time.deltaTime;
            // Fixed steps are not capped per frame here, unlike Unity, whose Time.maximumDeltaTime
            // limits them, so a single 1 s frame runs about 50 FixedUpdate steps of 0.02 s.
            for (fixedTime += frameTime; fixedTime >= FixedStep; fixedTime -= FixedStep)
            {
                Time.deltaTime = FixedStep;
                foreach (var b in Behaviours().Where(b => b.started)) Send(b, "FixedUpdate");
                foreach (var body in Active<Rigidbody>()) body.Step(FixedStep);
            }
            Time.deltaTime = frameTime;

            foreach (var b in Behaviours().Where(b => b.started)) Send(b, "Update");

            var waiting = nextFrame;
            nextFrame = new List<(MonoBehaviour, IEnumerator)>();
            foreach (var (b, routine) in waiting) Resume(b, routine);
            foreach (var call in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(call);
                if (!call.behaviour.destroyed) Send(call.behaviour, call.method);
            }

            waiting = endOfFrame;
            endOfFrame = new List<(MonoBehaviour, IEnumerator)>();
            foreach (var (b, routine) in waiting) Resume(b, routine);

            foreach (var d in doomed.Where(d => d.time <= Time.time).ToList())
            {
                doomed.Remove(d);
                Kill(d.obj, true);
            }
            inFrame = false;
            if (loading != null) Load(loading);
        }

        internal static void Enable(MonoBehaviour b)
        {
            if (!b.isActiveAndEnabled) b.enableSent = false;
            else if (!b.enableSent)
            {
                b.enableSent = true;
                Send(b, "OnEnable");
            }
        }

        /// <summary>Calls a script's method by name, private ones too; an exception is logged, as the engine does.</summary>
        static void Send(MonoBehaviour b, string name, params object[] args)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        }

        internal static void Resume(MonoBehaviour b, IEnumerator routine)
        {
            // A routine is dropped only once its script is destroyed. Unity also stops it when the
            // game object is deactivated.
            if (b.destroyed || !routine.MoveNext()) return;
            (routine.Current is WaitForEndOfFrame ? endOfFrame : nextFrame).Add((b, routine));
        }

        internal static void Destroy(Object obj, float t) => doomed.Add((obj, Time.time + t));

        static void Kill(Object obj, bool detach)
        {
            if (obj == null || obj.destroyed) return;
            obj.destroyed = true;
            if (obj is Component c && !(c is Transform)) c.gameObject.components.Remove(c);
            if (!(obj is GameObject g)) return;
            foreach (var component in g.components) component.destroyed = true;
            foreach (var child in g.transform.children) Kill(child.gameObject, false);
            if (!detach) return;
            if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
            else roots.Remove(g);
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            if (!original.activeSelf) copy.SetActive(false);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var k = c.Copy();
                k.gameObject = copy;
                copy.components.Add(k);
            }
            foreach (var child in original.transform.children) Clone(child.gameObject, copy.transform);
            copy.transform.SetParent(parent, false);
            return copy;
        }

        /// <summary>During a frame the load waits for the frame's end; outside one it is done at once.</summary>
        internal static void RequestLoad(string name)
        {
            loading = name;
            if (!inFrame) Load(name);
        }

        static void Load(string name)
        {
            foreach (var g in roots.ToList()) Kill(g, false);
            roots.Clear();
            invokes.Clear();
            nextFrame.Clear();
            endOfFrame.Clear();
            live = false;
            loading = null;
            sceneName = name;
            SceneManager.Loaded(name);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Raised once the old scene is gone; the host lays the new one out.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Engine.sceneName };
        internal static void Loaded(string name) => sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single);
    }
}
