// Stand-in for the Unity engine (Unity 4 API): its values, services and the components that the scripts use.
// Missing art is a blank placeholder: an AudioClip or an animation clip is only a name, and a clip lasts one
// second. Sound and links are printed, not played or opened.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// Vector2, Vector4 and Bounds carry no fields here, unlike Unity's, which hold coordinates and
    /// extents.
    /// </summary>
    public struct Vector2
    {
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

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
        }

        public override string ToString()
        {
            // Prints up to two decimals and drops trailing zeros, so one is "(1, 1, 1)", where
            // Unity prints one fixed decimal, "(1.0, 1.0, 1.0)".
            return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
        }
    }

    public struct Vector4
    {
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Bounds
    {
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Mathf
    {
        public static float Min(float a, float b)
        {
            return Math.Min(a, b);
        }

        public static float Max(float a, float b)
        {
            return Math.Max(a, b);
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Math.Min(1f, Math.Max(0f, t));
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Time
    {
        public static float time { get { return (float)Engine.now; } }

        public static float realtimeSinceStartup { get { return (float)Engine.now; } }

        /// <summary>
        /// Always 0.1 seconds, where Unity gives the measured time of the last frame.
        /// </summary>
        public static float deltaTime { get { return 0.1f; } }
    }

    public enum KeyCode
    {
        None = 0,
        /// <summary>
        /// Only None and Escape exist here, unlike Unity's full key list.
        /// </summary>
        Escape = 27
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return key != KeyCode.None && Engine.key == key;
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            object value;
            return prefs.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object value;
            return prefs.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
        }

        public static void DeleteAll()
        {
            prefs.Clear();
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance == typeof(AudioClip)) return new AudioClip { name = path.Substring(path.LastIndexOf('/') + 1) };
            return Engine.Load(path);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Always 800, where Unity gives the real screen width.
        /// </summary>
        public static int width { get { return 800; } }
    }

    public static class GUI
    {
        public static bool Button(Rect position, string text)
        {
            // Always false, where Unity returns true in the frame the button is clicked.
            return false;
        }
    }

    public enum RuntimePlatform
    {
        WindowsEditor,
        Android
    }

    public static class Application
    {
        /// <summary>
        /// A writable field fixed to Android, unlike Unity's read-only property for the platform
        /// actually running.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;

        public static void OpenURL(string url)
        {
            Console.WriteLine("[url] " + url);
        }
    }

    public class Animation : Behaviour
    {
        readonly Queue<string> queued = new Queue<string>();
        string clip;
        double start;

        public void Play(string animation)
        {
            queued.Clear();
            clip = animation;
            start = Engine.now;
            Debug.Log("[anim] " + gameObject.name + " plays " + animation);
        }

        public void PlayQueued(string animation)
        {
            queued.Enqueue(animation);
        }

        public bool IsPlaying(string name)
        {
            for (; clip != null && Engine.now >= start + 1; start += 1) clip = queued.Count > 0 ? queued.Dequeue() : null;
            return clip == name;
        }
    }

    public class ParticleSystem : Component
    {
        public bool playOnAwake;

        /// <summary>
        /// Play, Stop and Clear do nothing here, where Unity starts, stops and clears the
        /// particles.
        /// </summary>
        public void Play()
        {
        }

        public void Stop()
        {
        }

        public void Clear()
        {
        }
    }

    public class Collider : Component
    {
        public Bounds bounds;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public void Play()
        {
            Console.WriteLine("[audio] " + (loop ? "loops " : "plays ") + clip.name);
        }

        public void Pause()
        {
            Console.WriteLine("[audio] pauses " + clip.name);
        }

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("[audio] plays " + clip.name);
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type[] types;

        public RequireComponent(params Type[] types)
        {
            this.types = types;
        }
    }

    public class HideInInspector : Attribute
    {
    }
}
