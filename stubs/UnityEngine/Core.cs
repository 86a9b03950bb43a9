// Stands in for Unity's engine: time, input, 2D physics queries, animator, canvas and rendering
// components, player prefs, application and attributes, as src/ calls them. Not Unity's code; no
// physics simulation, rendering or animation state machine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Frame times, set by the frame loop.</summary>
    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    /// <summary>The keys that src/ reads.</summary>
    public enum KeyCode
    {
        W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow, Space, Escape, Return, LeftShift
    }

    /// <summary>Input as the host holds it: keys, buttons by name and axes.</summary>
    public static class Input
    {
        /// <summary>Held keys and buttons, with the frame in which each went down.</summary>
        private static readonly Dictionary<string, int> _held = new Dictionary<string, int>();
        private static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();

        public static bool anyKey => _held.Count > 0;

        public static bool GetKey(KeyCode key) => GetKey(key.ToString());
        /// <summary>By key name, such as "joystick button 0".</summary>
        public static bool GetKey(string name) => _held.ContainsKey(name);
        public static bool GetKeyDown(KeyCode key) => _held.TryGetValue(key.ToString(), out var frame) && frame == Time.frameCount;
        public static float GetAxis(string axisName) => _axes.GetValueOrDefault(axisName);

        /// <summary>Host control: the key goes down for the next frame and stays held.</summary>
        public static void Press(KeyCode key) => Press(key.ToString());
        /// <summary>Host control: the button (such as "joystick button 0") goes down for the next frame.</summary>
        public static void Press(string buttonName) => _held.TryAdd(buttonName, Time.frameCount + 1);
        public static void Release(KeyCode key) => Release(key.ToString());
        public static void Release(string buttonName) => _held.Remove(buttonName);
        /// <summary>Host control: holds an axis at a value from -1 to 1.</summary>
        public static void SetAxis(string axisName, float value) => _axes[axisName] = value;

        internal static void Clear()
        {
            _held.Clear();
            _axes.Clear();
        }
    }

    /// <summary>A set of layers as bits.</summary>
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    /// <summary>2D physics queries; nothing is simulated.</summary>
    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        /// <summary>The colliders of active objects on a layer in the mask whose box meets the circle.</summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
            Engine._objects.Where(game_object => game_object.activeSelf && (layerMask & (1 << game_object.layer)) != 0)
                .SelectMany(game_object => game_object._components.OfType<Collider2D>())
                .Where(collider =>
                {
                    var dx = Math.Max(Math.Abs(point.x - collider.transform.position.x) - collider.size.x / 2, 0);
                    var dy = Math.Max(Math.Abs(point.y - collider.transform.position.y) - collider.size.y / 2, 0);
                    return dx * dx + dy * dy <= radius * radius;
                })
                .ToArray();
    }

    /// <summary>A body whose velocity is kept as set; forces act over one fixed step.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;

        public void AddForce(Vector2 force) => velocity += force / mass * Time.fixedDeltaTime;
    }

    /// <summary>A box collider, centred on its transform.</summary>
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
    }

    /// <summary>What a collision message carries.</summary>
    public class Collision2D
    {
        public Collision2D(GameObject other) => gameObject = other;

        public GameObject gameObject { get; }
    }

    /// <summary>Animator parameters, kept and readable; the current state is the one the host sets.</summary>
    public class Animator : Component
    {
        private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
        private AnimatorStateInfo _state = new AnimatorStateInfo("", 0);

        public void SetBool(string name, bool value) => _bools[name] = value;
        /// <summary>A trigger reads as a bool that is set.</summary>
        public bool GetBool(string name) => _bools.GetValueOrDefault(name);
        public void SetFloat(string name, float value) => _floats[name] = value;
        public float GetFloat(string name) => _floats.GetValueOrDefault(name);
        public void SetTrigger(string name) => _bools[name] = true;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => _state;

        /// <summary>Host control: the state the animator is in, and how long it lasts.</summary>
        public void SetState(string name, float length) => _state = new AnimatorStateInfo(name, length);
    }

    /// <summary>The animator's current state.</summary>
    public readonly struct AnimatorStateInfo
    {
        private readonly string _name;

        public AnimatorStateInfo(string name, float length)
        {
            _name = name;
            this.length = length;
        }

        public float length { get; }

        public bool IsName(string name) => name == _name;
    }

    public class Canvas : Component
    {
        public int sortingOrder;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool interactable = true;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public int sortingOrder;
    }

    public class Sprite : Object
    {
    }

    /// <summary>A coroutine waits this much scaled time.</summary>
    public sealed class WaitForSeconds
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds) => _seconds = seconds;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Float preferences, kept in a small file in the working directory.</summary>
    public static class PlayerPrefs
    {
        private const string _FILE = "playerprefs.txt";

        public static float GetFloat(string key, float defaultValue) => Read().GetValueOrDefault(key, defaultValue);

        public static void SetFloat(string key, float value)
        {
            var values = Read();
            values[key] = value;
            File.WriteAllLines(_FILE, values.Select(pair => pair.Key + "=" + pair.Value.ToString(CultureInfo.InvariantCulture)));
        }

        private static Dictionary<string, float> Read() => !File.Exists(_FILE) ? new Dictionary<string, float>()
            : File.ReadAllLines(_FILE).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => float.Parse(pair[1], CultureInfo.InvariantCulture));
    }

    public static class Application
    {
        /// <summary>Set by Quit: the host stops.</summary>
        public static bool quitRequested { get; internal set; }

        public static void Quit() => quitRequested = true;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SpaceAttribute : Attribute
    {
    }
}
