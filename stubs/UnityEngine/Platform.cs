// Stand-in for the Unity engine's platform side, which no machine here has: Application, Resources,
// Input (set by the player), Debug, PlayerPrefs, coroutine waits, and the phone: Handheld's vibration
// and the Android activity, which only print the call they get.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>False: the game runs as on the phone.</summary>
        public static bool isEditor => false;

        public static void LoadLevel(string name)
        {
            Engine.Print("Application", "LoadLevel " + name);
            Engine.LoadScene(name);
        }

        public static void Quit()
        {
            Engine.Print("Application", "Quit");
            Engine.Quit = true;
        }

        public static void OpenURL(string url) => Engine.Print("Application", "OpenURL " + url);
    }

    /// <summary>Loads files under Resources/ next to the program: a .prefab as an empty GameObject
    /// outside the scene, anything else as a TextAsset.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type type)
        {
            if (!loaded.TryGetValue(path, out Object asset))
            {
                string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
                string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
                if (file == null) return null;
                string name = Path.GetFileName(path);
                asset = file.EndsWith(".prefab") ? new GameObject(name, false) : (Object)new TextAsset { name = name, text = File.ReadAllText(file) };
                loaded[path] = asset;
            }
            return type.IsInstanceOfType(asset) ? asset : null;
        }
    }

    public enum KeyCode { Escape = 27 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>The player sets the mouse, button, key, wheel and touches; a key, the wheel and the
    /// touches last one frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool fire1;
        public static KeyCode? keyDown;
        public static float scroll;
        public static readonly List<Touch> touches = new List<Touch>();

        public static bool GetButton(string buttonName) => buttonName == "Fire1" && fire1;
        public static bool GetKeyDown(KeyCode key) => keyDown == key;
        public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? scroll : 0;
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];

        internal static void Clear()
        {
            keyDown = null;
            scroll = 0;
            touches.Clear();
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForEndOfFrame { }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print("Debug", "Log " + message);
        public static void LogWarning(object message) => Engine.Print("Debug", "LogWarning " + message);
    }

    public static class PlayerPrefs
    {
        public static void Save() { }
    }

    public static class Handheld
    {
        public static void Vibrate() => Engine.Print("Handheld", "Vibrate");
    }

    /// <summary>The phone's Java side: a call prints itself and does nothing else.</summary>
    public class AndroidJavaObject : IDisposable
    {
        readonly string javaName;

        internal AndroidJavaObject(string javaName, bool _) => this.javaName = javaName;

        public void Call(string methodName, params object[] args) =>
            Engine.Print(javaName, "Call " + methodName + "(" + string.Join(", ", args.Select(a => a is string s ? "\"" + s + "\"" : a)) + ")");

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, false) { }
        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject(fieldName, false);
    }
}
