// Stand-in for the Unity engine, not the engine itself: its components (camera, colliders,
// rigidbody, renderers, animator, audio), assets (sprites, textures, materials, shaders), the
// screen, the application's folders and PlayerPrefs. Nothing is drawn or heard: art and sound are
// named placeholders, and the screen holds blank pixels.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace UnityEngine
{
    public enum TextureFormat { ARGB32, RGB24, RGBA32 }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain) => Resize(width, height, format, mipChain);

        public bool Resize(int width, int height, TextureFormat format, bool hasMipMap)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
            return true;
        }

        /// <summary>Rows run bottom to top, as in the engine.</summary>
        public void SetPixels(Color[] colors)
        {
            if (colors.Length != pixels.Length) throw new ArgumentException("SetPixels: the array must hold width * height colors");
            colors.CopyTo(pixels, 0);
        }

        public Color[] GetPixels() => (Color[])pixels.Clone();

        /// <summary>There is no graphics card to upload the pixels to.</summary>
        public void Apply() { }

        /// <summary>The screen holds blank (black) pixels: nothing renders here.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < source.height && destY + y < height; y++)
                for (int x = 0; x < source.width && destX + x < width; x++)
                    pixels[(destY + y) * width + destX + x] = Color.black;
        }

        public byte[] EncodeToPNG()
        {
            using var image = new Image<Rgba32>(width, height);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    var c = pixels[y * width + x];
                    image[x, height - 1 - y] = new Rgba32(c.r, c.g, c.b, c.a);
                }
            using var png = new MemoryStream();
            image.SaveAsPng(png);
            return png.ToArray();
        }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> loaded = new Dictionary<string, Shader>();
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        /// <summary>The host loads a shader by making it; Find then knows it by name.</summary>
        public Shader(string name)
        {
            this.name = name;
            loaded[name] = this;
        }

        public static Shader Find(string name) => loaded.TryGetValue(name, out var s) ? s : null;

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out var id)) ids[name] = id = ids.Count + 1;
            return id;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();

        public Material(Shader shader) => name = shader.name;

        public void SetFloat(int nameID, float value) => floats[nameID] = value;
        public float GetFloat(int nameID) => floats.TryGetValue(nameID, out var v) ? v : 0f;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>Orthographic only: orthographicSize is half the view's height in world units.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main =>
            Engine.Objects().Where(g => g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        float halfWidth => orthographicSize * Screen.width / Screen.height;

        public Ray ScreenPointToRay(Vector3 pos)
        {
            var r = transform.rotation;
            var origin = transform.position
                + r * Vector3.right * ((pos.x / Screen.width * 2f - 1f) * halfWidth)
                + r * Vector3.up * ((pos.y / Screen.height * 2f - 1f) * orthographicSize);
            return new Ray(origin, r * Vector3.forward);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var d = position - transform.position;
            var r = transform.rotation;
            return new Vector3(
                (Vector3.Dot(d, r * Vector3.right) / halfWidth + 1f) / 2f * Screen.width,
                (Vector3.Dot(d, r * Vector3.up) / orthographicSize + 1f) / 2f * Screen.height,
                Vector3.Dot(d, r * Vector3.forward));
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    /// <summary>An axis-aligned box about the object's position; the object's rotation is not applied.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Hit(Ray ray, out float distance)
        {
            // The box is centred on the object's position with no center offset and no transform
            // scale, whereas Unity's BoxCollider applies both.
            var c = transform.position;
            // near starts at 0, so a ray that begins inside a box hits it at distance 0; Unity's
            // raycasts miss colliders they start inside.
            float near = 0f, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i] - c[i], d = ray.direction[i], h = size[i] / 2f;
                if (MathF.Abs(d) < 1e-9f)
                {
                    if (MathF.Abs(o) > h) far = -1f;
                    continue;
                }
                float t1 = (-h - o) / d, t2 = (h - o) / d;
                near = MathF.Max(near, MathF.Min(t1, t2));
                far = MathF.Min(far, MathF.Max(t1, t2));
            }
            distance = near;
            return near <= far;
        }
    }

    public static class Physics
    {
        /// <summary>The nearest enabled box collider of an active object along the ray.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            foreach (var box in Engine.Active<BoxCollider>())
                if (box.enabled && box.Hit(ray, out var d) && d < hitInfo.distance)
                    hitInfo = new RaycastHit { collider = box, distance = d };
            return hitInfo.collider != null;
        }
    }

    public class Rigidbody : Component
    {
        public float maxAngularVelocity = 7f;
        public Vector3 angularVelocity;
        Vector3 torque;

        /// <summary>Acceleration in the body's own axes, applied at the next physics step.</summary>
        public void AddRelativeTorque(Vector3 torque, ForceMode mode) => this.torque = this.torque + torque;

        internal void Step(float dt)
        {
            // The ForceMode is ignored, and neither inertia nor angular drag enters, so spin only
            // grows until maxAngularVelocity. Unity divides torque by inertia for ForceMode.Force
            // and damps spin by angularDrag, 0.05 by default.
            var w = angularVelocity + transform.rotation * torque * dt;
            torque = Vector3.zero;
            angularVelocity = w.magnitude > maxAngularVelocity ? w.normalized * maxAngularVelocity : w;
            var speed = angularVelocity.magnitude;
            if (speed > 0f) transform.rotation = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
        }
    }

    /// <summary>No animation runs: the state is the one last played, beside the parameters set.</summary>
    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        string state = "";

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public void Play(string stateName) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);

        internal override Component Copy()
        {
            var c = (Animator)base.Copy();
            c.bools = new Dictionary<string, bool>(bools);
            return c;
        }

        public override string ToString() => string.Join(" ", new[] { state }.Concat(bools.Where(b => b.Value).Select(b => b.Key)));
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) => this.state = state;
        public bool IsName(string name) => state == name;
    }

    /// <summary>Nothing is heard: it keeps the clip and whether it plays, is paused or is muted.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool isPlaying { get; private set; }
        bool paused;

        public void Play() { isPlaying = true; paused = false; }
        public void Pause() { paused = isPlaying; isPlaying = false; }
        public void UnPause() { isPlaying |= paused; paused = false; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 720 by 1280, whereas Unity reports the real window or display size.
        /// </summary>
        public static int width => 720;
        public static int height => 1280;
    }

    public static class Application
    {
        public static bool isEditor => false;
        public static string identifier => "com.standin.game";

        /// <summary>The game's data folder, with Resources/ in it as in an engine project.</summary>
        public static string dataPath
        {
            get
            {
                Directory.CreateDirectory(Path.Combine(Engine.dataFolder, "Data", "Resources"));
                return Path.Combine(Engine.dataFolder, "Data");
            }
        }

        public static string persistentDataPath => Directory.CreateDirectory(Path.Combine(Engine.dataFolder, "persistent")).FullName;
    }

    /// <summary>Kept in a file under the data folder, so values survive a restart.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;
        static string file => Path.Combine(Engine.dataFolder, "prefs.txt");

        /// <summary>Every key and value, for the host to list.</summary>
        public static Dictionary<string, object> All
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, object>();
                if (File.Exists(file))
                    foreach (var p in File.ReadAllLines(file).Select(l => l.Split('\t', 3)))
                        prefs[p[0]] = p[1] == "i" ? int.Parse(p[2]) : (object)p[2];
                return prefs;
            }
        }

        public static bool HasKey(string key) => All.ContainsKey(key);
        public static int GetInt(string key) => All.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static string GetString(string key) => All.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        public static void DeleteAll()
        {
            All.Clear();
            Save();
        }

        static void Set(string key, object value)
        {
            All[key] = value;
            Save();
        }

        static void Save()
        {
            Directory.CreateDirectory(Engine.dataFolder);
            File.WriteAllLines(file, All.Select(p => $"{p.Key}\t{(p.Value is int ? "i" : "s")}\t{p.Value}"));
        }
    }
}
