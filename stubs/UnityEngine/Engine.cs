// Stand-in for the Unity engine's own loop, which no machine here has: the scene list, scene loading,
// the frame (mouse messages, Start, Update, coroutines, LateUpdate), message dispatch and the printed
// output. The player and the tests drive it; the game's scripts never call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        public static TextWriter Out = Console.Out;
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static bool Quit;
        public static GameObject MouseOver;
        public static GameObject MouseDragged;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool loading;
        internal static int frameCount;
        static readonly List<Routine> routines = new List<Routine>();
        static bool inFrame;
        static string pendingScene;

        sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string name;
            public int frame;
            public double until;
            public bool endOfFrame, dead;
        }

        static Engine()
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }

        public static void Print(string who, string what) =>
            Out.WriteLine(Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " " + who + ": " + what);

        /// <summary>Destroys every object, stops every coroutine and sets the clock and input back to zero.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) Destroy(go);
            routines.Clear();
            frameCount = 0;
            Quit = false;
            pendingScene = null;
            MouseOver = MouseDragged = null;
            Input.Clear();
            Input.fire1 = false;
            Input.mousePosition = Vector3.zero;
        }

        /// <summary>Loads a scene: every object not kept by DontDestroyOnLoad goes, the builder makes the
        /// new one, then its objects get Awake and OnEnable. Inside a frame it waits for the frame's end.</summary>
        public static void LoadScene(string scene)
        {
            // Outside a frame the scene is built at once here, while Unity's LoadScene never
            // finishes within the call but loads the scene in the next frame.
            if (inFrame)
            {
                pendingScene = scene;
                return;
            }
            if (!Scenes.TryGetValue(scene, out Action build))
            {
                Print("Application", "no scene named " + scene);
                return;
            }
            foreach (GameObject go in objects.ToArray())
                if (!Root(go).keep) Destroy(go);
            MouseOver = MouseDragged = null;
            int first = objects.Count;
            loading = true;
            try { build(); }
            finally { loading = false; }
            Print("Application", "scene " + scene + " loaded");
            foreach (GameObject go in objects.GetRange(first, objects.Count - first))
                if (go.activeInHierarchy) Wake(go);
        }

        static GameObject Root(GameObject go) => go.transform.parent == null ? go : Root(go.transform.parent.gameObject);

        /// <summary>
        /// Only OnDisable reaches the scripts here, while Unity also sends OnDestroy to the scripts
        /// of an object it destroys.
        /// </summary>
        static void Destroy(GameObject go)
        {
            if (go.activeInHierarchy) Deactivate(go);
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            objects.Remove(go);
        }

        /// <summary>One frame of 0.02 s.</summary>
        public static void Frame()
        {
            inFrame = true;
            StartPending();
            if (MouseOver != null && MouseOver.activeInHierarchy) Broadcast(MouseOver, "OnMouseOver", null);
            if (MouseDragged != null && MouseDragged.activeInHierarchy) Broadcast(MouseDragged, "OnMouseDrag", null);
            var live = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour mb && mb.enabled && mb.started) live.Add(mb);
            foreach (MonoBehaviour mb in live)
                if (Live(mb)) Message(mb, "Update", null);
            foreach (Routine r in routines.ToArray())
                if (!r.dead && !r.endOfFrame && r.frame < frameCount && Time.time >= r.until - 1e-4) Advance(r);
            foreach (MonoBehaviour mb in live)
                if (Live(mb)) Message(mb, "LateUpdate", null);
            foreach (Routine r in routines.ToArray())
                if (!r.dead && r.endOfFrame && r.frame <= frameCount) Advance(r);
            routines.RemoveAll(r => r.dead);
            Input.Clear();
            frameCount++;
            inFrame = false;
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadScene(scene);
            }
        }

        /// <summary>Start for every live script that has not had it: a frame begins with it, before the
        /// input messages, and the player calls it before an action.</summary>
        public static void StartPending()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour mb && Live(mb) && !mb.started)
                        {
                            mb.started = true;
                            Message(mb, "Start", null);
                        }
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames && !Quit; i++) Frame();
        }

        static bool Live(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;

        /// <summary>Sends an engine message (OnMouseDown, OnTriggerEnter...) to every script on the object.</summary>
        public static void Broadcast(GameObject go, string message, object value)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && Live(mb)) Message(mb, message, value);
        }

        internal static void Wake(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Wake(mb);
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Message(mb, "Awake", null);
            }
            if (mb.enabled && mb.gameObject.activeInHierarchy) Message(mb, "OnEnable", null);
        }

        internal static void Activate(GameObject go)
        {
            if (loading || !go.activeInHierarchy) return;
            Wake(go);
            foreach (Transform child in go.transform.children.ToArray()) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb)
                {
                    if (mb.enabled && mb.awoken) Message(mb, "OnDisable", null);
                    routines.ForEach(r => r.dead |= r.owner == mb);
                }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        /// <summary>Calls a method by name at any access level; an IEnumerator one runs as a coroutine.
        /// Returns whether the script has the method.</summary>
        internal static bool Message(MonoBehaviour mb, string methodName, object value)
        {
            MethodInfo method = Find(mb.GetType(), methodName, value);
            if (method == null) return false;
            object result = Invoke(mb, method, value);
            if (result is IEnumerator routine) StartRoutine(mb, routine, null);
            return true;
        }

        internal static object Call(MonoBehaviour mb, string methodName, object value) =>
            Invoke(mb, Find(mb.GetType(), methodName, value), value);

        static MethodInfo Find(Type type, string methodName, object value)
        {
            for (; type != null; type = type.BaseType)
                foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == methodName && m.GetParameters().Length <= 1 && (value == null || m.GetParameters().Length == 1))
                        return m;
            return null;
        }

        static object Invoke(MonoBehaviour mb, MethodInfo method, object value)
        {
            try
            {
                if (method.GetParameters().Length == 0) return method.Invoke(mb, null);
                Type p = method.GetParameters()[0].ParameterType;
                object arg = value == null || p.IsInstanceOfType(value) ? value : Convert.ChangeType(value, p, CultureInfo.InvariantCulture);
                return method.Invoke(mb, new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Fault(mb, e.InnerException);
                return null;
            }
        }

        // As in the engine, an exception in a script is printed and the frame goes on.
        static void Fault(MonoBehaviour mb, Exception e) => Print(mb.name, e.GetType().Name + ": " + e.Message);

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body, string name)
        {
            var r = new Routine { owner = owner, body = body, name = name };
            routines.Add(r);
            Advance(r);
            return new Coroutine();
        }

        internal static void StopRoutines(MonoBehaviour owner, string name) =>
            routines.ForEach(r => r.dead |= r.owner == owner && r.name == name);

        static void Advance(Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e)
            {
                Fault(r.owner, e);
                more = false;
            }
            if (!more || r.dead)
            {
                r.dead = true;
                routines.Remove(r);
                return;
            }
            object wait = r.body.Current;
            r.frame = frameCount;
            r.endOfFrame = wait is WaitForEndOfFrame;
            r.until = Time.time + (wait is WaitForSeconds w ? w.seconds : 0);
        }
    }
}
