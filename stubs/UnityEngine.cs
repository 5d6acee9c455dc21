// Stand-in for the Unity engine, not the engine itself: its object model (objects, game objects,
// components, transforms), maths types, time, input and random numbers, as far as the scripts,
// the example and the tests use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags] public enum HideFlags { None = 0, DontSave = 52 }
    public enum KeyCode { Escape, UpArrow, DownArrow }
    public enum ForceMode { Acceleration }

    public class Object
    {
        public string name;
        public HideFlags hideFlags;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        /// <summary>Takes effect at the end of the frame in which the delay (scaled time) has passed.</summary>
        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);

        /// <summary>A copy of the game object, its components' field values and its children, under parent.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            // Only a GameObject can be copied: passing a component fails this cast. Unity instead
            // clones the component's whole game object and returns the matching component.
            var copy = Engine.Clone((GameObject)(Object)original, parent);
            copy.name += "(Clone)";
            return (T)(Object)copy;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = Instantiate(original, (Transform)null) as GameObject;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return (T)(Object)copy;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;

        /// <summary>A new object is a root of the loaded scene.</summary>
        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.roots.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Once the scene runs, scripts that become active get OnEnable at once.</summary>
        public void SetActive(bool value)
        {
            // Deactivating only clears enableSent so OnEnable can come again. OnDisable is never
            // sent, unlike Unity.
            activeSelf = value;
            if (Engine.live)
                foreach (var g in Engine.Walk(transform))
                    foreach (var b in g.GetComponents<MonoBehaviour>())
                        Engine.Enable(b);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // The new component gets no Awake or OnEnable here until the next Frame, whereas Unity
            // calls them inside AddComponent.
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public sealed class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 up => rotation * Vector3.up;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>Turns by angle degrees about axis in local space.</summary>
        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            var world = position;
            if (parent != null) parent.children.Remove(this); else Engine.roots.Remove(gameObject);
            parent = newParent;
            if (parent != null) parent.children.Add(this); else Engine.roots.Add(gameObject);
            // Only the world position is kept. Unlike Unity, the local rotation stays as it was,
            // so the world rotation changes with the new parent's.
            if (worldPositionStays) position = world;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started, enableSent;

        internal override Component Copy()
        {
            var c = (MonoBehaviour)base.Copy();
            c.started = c.enableSent = false;
            return c;
        }

        /// <summary>Calls the method by name once time seconds (scaled) have passed.</summary>
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        /// <summary>Runs to the first yield at once; the engine resumes it later.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(this, routine);
            return new Coroutine();
        }
    }

    public sealed class Coroutine { }
    public sealed class WaitForEndOfFrame { }

    public static class Time
    {
        /// <summary>Scaled seconds of this frame; during FixedUpdate, the fixed step.</summary>
        public static float deltaTime;
        public static float time;
        public static float timeScale = 1f;
        public static int frameCount;
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
        /// <summary>
        /// This is true in every frame while the host leaves mouseDown set, unlike Unity, where it
        /// is true only in the frame the button goes down.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.mouseDown;
        public static Vector3 mousePosition => Engine.mousePosition;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);

        /// <summary>From min up to, not including, max.</summary>
        public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;

        /// <summary>From min to max, both included.</summary>
        public static float Range(float min, float max) => min + (max - min) * (random.Next(0x1000001) / (float)0x1000000);
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180f, Rad2Deg = 180f / MathF.PI;
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public float this[int i] => i == 0 ? x : i == 1 ? y : z;
        public float magnitude => MathF.Sqrt(Dot(this, this));
        public Vector3 normalized => magnitude > 1e-5f ? this * (1f / magnitude) : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0f, 1f);

        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            var n = axis.normalized;
            float half = angle * Mathf.Deg2Rad / 2, s = MathF.Sin(half);
            return new Quaternion(n.x * s, n.y * s, n.z * s, MathF.Cos(half));
        }

        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            var t = Cross(u, v) * 2f;
            return v + t * q.w + Cross(u, t);
        }

        static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white => new Color(1, 1, 1);
        public static Color black => new Color(0, 0, 0);
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }
}
