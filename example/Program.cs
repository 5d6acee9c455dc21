// The start: plays the engine's part for the game's scripts. It starts at the Title scene and reads
// a player's commands from standard input, one a line (see the README).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// One frame is a sixtieth of a second, and every command that advances time steps the engine
    /// in frames of this length, so "wait 0.5" runs 30 frames.
    /// </summary>
    public const float FrameTime = 1f / 60f;
    static readonly int MotionAmount = Shader.PropertyToID("_MotionAmount");

    /// <summary>
    /// Runs before Main's body, so the handler is in place before Main loads Title. Each scene load
    /// is then printed and filled with objects by Scenes.Build.
    /// </summary>
    static Program()
    {
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            Console.WriteLine($"scene: {scene.name}");
            Scenes.Build(scene.name);
        };
    }

    public static void Main()
    {
        Run("scene Title");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // A failing line is printed with its message and the loop carries on. Press calls
            // script methods by reflection, which wraps their exceptions in
            // TargetInvocationException, so the inner message is shown when there is one.
            try { Run(line); }
            catch (Exception e) { Console.WriteLine($"{line}: {(e as TargetInvocationException)?.InnerException?.Message ?? e.Message}"); }
        }
        // End of input stands for the player quitting.
        Engine.Broadcast("OnApplicationQuit");
    }

    public static void Run(string line)
    {
        // Repeated spaces count as one and a blank line does nothing. A command missing a word
        // throws IndexOutOfRangeException, which Main prints.
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        switch (w[0])
        {
            case "wait": Frames(Number(w[1])); break;
            case "tap":
                // The position is in screen pixels. The button is down for exactly one frame, then
                // released.
                Engine.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0);
                Engine.mouseDown = true;
                Engine.Frame(FrameTime);
                Engine.mouseDown = false;
                break;
            case "key":
                // The name must match a KeyCode member, case included. The key is held for the
                // given seconds, or for one frame when none is given, so "key Escape 0.5" holds it
                // for 30 frames.
                var key = Enum.Parse<KeyCode>(w[1]);
                Engine.keys.Add(key);
                Frames(w.Length > 2 ? Number(w[2]) : FrameTime);
                Engine.keys.Remove(key);
                break;
            case "press": Press(Find(w[1]), w[2], w.Length > 3 ? w[3] : null); break;
            case "set":
                var target = Find(w[1]);
                // The rest of the line is joined again, so a text value may hold spaces, though
                // runs of spaces come back as one.
                var value = string.Join(' ', w.Skip(2));
                // A slider takes the value as a number. Any other object must carry an InputField,
                // or the null from GetComponent throws.
                if (target.GetComponent<Slider>() is Slider slider) slider.value = Number(value);
                else target.GetComponent<InputField>().text = value;
                break;
            case "scene": SceneManager.LoadScene(w[1]); break;
            case "background":
                Engine.Broadcast("OnApplicationFocus", false);
                Engine.Broadcast("OnApplicationPause", true);
                break;
            case "focus":
                Engine.Broadcast("OnApplicationPause", false);
                Engine.Broadcast("OnApplicationFocus", true);
                break;
            case "show": Show(); break;
            case "prefs":
                foreach (var p in PlayerPrefs.All.OrderBy(p => p.Key)) Console.WriteLine($"{p.Key} = {p.Value}");
                break;
            default: Console.WriteLine($"unknown command: {w[0]}"); break;
        }
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void Frames(float seconds)
    {
        // Rounds to whole frames, with at least one: 0.1 s gives 6 frames, and 0.01 s rounds to 0
        // but still runs 1.
        for (int i = Math.Max(1, (int)MathF.Round(seconds / FrameTime)); i > 0; i--) Engine.Frame(FrameTime);
    }

    /// <summary>
    /// Matches the name exactly; where names repeat, the first in Engine.Objects order wins.
    /// </summary>
    public static GameObject Find(string name) =>
        Engine.Objects().FirstOrDefault(g => g.name == name) ?? throw new ArgumentException($"no object {name} in the scene");

    /// <summary>What a UI button does: calls a public method of a script on the object, or SetActive.</summary>
    static void Press(GameObject target, string method, string arg)
    {
        // SetActive belongs to the GameObject, not to a script, so it is handled here; bool.Parse
        // needs "true" or "false".
        if (method == "SetActive")
        {
            target.SetActive(bool.Parse(arg));
            return;
        }
        foreach (var script in target.GetComponents<MonoBehaviour>())
        {
            // The first script with a public instance method of that name gets the call. If the
            // method takes a parameter, the argument string is converted to the first parameter's
            // type.
            var m = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
            if (m == null) continue;
            var p = m.GetParameters();
            m.Invoke(script, p.Length == 0 ? null : new[] { Convert.ChangeType(arg, p[0].ParameterType, CultureInfo.InvariantCulture) });
            return;
        }
        throw new ArgumentException($"{target.name} has no {method}");
    }

    /// <summary>The active scene, the time scale and each active object as a player sees it.</summary>
    static void Show()
    {
        Console.WriteLine($"scene {SceneManager.GetActiveScene().name}, timeScale {Time.timeScale}");
        var cam = Camera.main;
        foreach (var go in Engine.Objects().Where(g => g.activeInHierarchy))
        {
            var p = go.transform.position;
            // With a main camera, positions are shown as rounded screen pixels, the same ones tap
            // takes; without one, as world positions.
            var screen = cam != null ? cam.WorldToScreenPoint(p) : p;
            var at = cam != null ? $"screen ({screen.x:0}, {screen.y:0})" : $"at {p}";
            var up = go.transform.up;
            // The up vector is listed only when it differs from world up by more than 0.001. The
            // first matching case wins, so SpriteRenderer must stay above Renderer, from which it
            // derives.
            var parts = new[] { $"{go.name} {at}", (up - Vector3.up).magnitude > 1e-3f ? $"up {up}" : null }
                .Concat(go.GetComponents<Component>().Select(c => c switch
                {
                    SpriteRenderer r => $"sprite {r.sprite?.name} alpha {r.color.a:0.00}",
                    Image i => $"image {i.sprite?.name} alpha {i.color.a:0.00}",
                    Text t => $"text \"{t.text}\" alpha {t.color.a:0.00}",
                    RawImage r => $"texture {r.texture?.name}",
                    InputField f => $"field \"{f.text}\"",
                    Slider s => $"value {s.value}",
                    Animator a => $"animator {a}{(a.enabled ? "" : " (stopped)")}",
                    AudioSource s => $"audio {s.clip?.name}".TrimEnd() + $"{(s.isPlaying ? " playing" : "")}{(s.mute ? " muted" : "")}",
                    Renderer r => $"material {r.material?.name} _MotionAmount {r.material?.GetFloat(MotionAmount):0.000}",
                    Rigidbody b => $"angular velocity {b.angularVelocity}",
                    FadeImage f => $"fade {f.current_state}",
                    _ => null,
                }));
            // Components that match no case give null and are dropped here.
            Console.WriteLine(string.Join(", ", parts.Where(s => s != null)));
        }
    }
}
