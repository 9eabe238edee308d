// A plain stand-in for the Unity engine: time, input, camera, animation, sound, preferences and the
// editor's attributes. It draws nothing and plays no sound.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode
    {
        Space, E, F, R, S, T, W, Escape, LeftShift, LeftControl
    }

    public static class Input
    {
        internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>();
        internal static HashSet<int> clicked = new HashSet<int>(), clicks = new HashSet<int>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition => Engine.MousePosition;

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKey(KeyCode key) => down.Contains(key) || held.Contains(key);
        public static bool GetMouseButtonDown(int button) => clicks.Contains(button);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;

        internal static void NextFrame()
        {
            down.UnionWith(pressed);
            clicks.UnionWith(clicked);
            pressed.Clear();
            clicked.Clear();
        }

        internal static void EndFrame()
        {
            down.Clear();
            clicks.Clear();
        }

        internal static void Clear()
        {
            EndFrame();
            pressed.Clear();
            clicked.Clear();
            held.Clear();
            axes.Clear();
        }
    }

    public enum CursorLockMode
    {
        None, Locked
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float h = MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            Vector3 local = new Vector3((pos.x / Screen.width * 2 - 1) * h * Screen.width / Screen.height, (pos.y / Screen.height * 2 - 1) * h, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> values = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => values[name] = value;
        public bool GetBool(string name) => values.TryGetValue(name, out bool v) && v;
        public void SetTrigger(string name) => values[name] = true;
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public bool Play() => isPlaying = true;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();

        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) ? (float)v : defaultValue;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static string GetString(string key) => values.TryGetValue(key, out object v) ? (string)v : "";
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();

        internal static void ClearQuitting() => quitting = null;
    }

    public static class Random
    {
        internal static System.Random random = new System.Random(1);

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);

        public static Vector2 insideUnitCircle
        {
            get
            {
                double a = random.NextDouble() * 2 * Math.PI, r = Math.Sqrt(random.NextDouble());
                return new Vector2((float)(r * Math.Cos(a)), (float)(r * Math.Sin(a)));
            }
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class HideInInspector : Attribute
    {
    }
}
