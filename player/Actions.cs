/*
 * Drives the game from text. Start registers the scene builders, resets the engine and loads a
 * scene, and Run hands each input line to Do. Do splits the line into words, resolves any named
 * object, and turns the action into Input fields, broadcast messages and Engine.Frame calls.
 * Press, Release, Drag and Swipe set the input before each frame, so that frame sees it.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// Turns typed actions into the mouse, touch and key messages the engine would send, and runs the
    /// frames between them. A name with spaces is written in quotes; # starts a comment.
    /// </summary>
    public static class Actions
    {
        /// <summary>
        /// The fewest mouse steps in a drag, and the moves in a swipe, which gives 11 touch frames
        /// counting the Began one.
        /// </summary>
        const int Steps = 10;

        /// <summary>Clears the engine, loads the scene and runs its first frame.</summary>
        public static void Start(string scene)
        {
            // Registering comes first so the scene name is in Engine.Scenes when LoadScene looks
            // it up.
            Scenes.Register();
            Engine.Reset();
            Engine.LoadScene(scene);
            Engine.Frame();
        }

        /// <summary>Reads actions until the end of input or Application.Quit.</summary>
        public static void Run(TextReader input)
        {
            string line;
            while (!Engine.Quit && (line = input.ReadLine()) != null) Do(line);
        }

        public static void Do(string line)
        {
            // Text after the first # is dropped, and a quoted run becomes one word without its
            // quotes, so click "Main Camera" gives click and Main Camera.
            string[] a = Regex.Matches(line.Split('#')[0], "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
            if (a.Length == 0) return;
            Engine.StartPending();
            bool named = a[0] == "click" || a[0] == "press" || a[0] == "release" || a[0] == "drag" || a[0] == "send";
            GameObject go = named ? Find(a[1]) : null;
            // A missing object stops any named action. Any action but send also stops at an object
            // without an enabled collider, after Find or Touchable has printed why.
            if (named && go == null || a[0] != "send" && go != null && !Touchable(go)) return;
            switch (a[0])
            {
                case "click":
                    Press(go);
                    Release(go);
                    break;
                case "press":
                    Press(go);
                    break;
                case "release":
                    Release(go);
                    break;
                case "drag":
                    // With three words the third names a target, and its screen point is the end;
                    // otherwise the third and fourth words are screen x and y, as in drag Shell
                    // 400 300.
                    GameObject target = a.Length == 3 ? Find(a[2]) : null;
                    if (a.Length == 3 && target == null) return;
                    Vector3 to = target != null ? Camera.main.WorldToScreenPoint(target.transform.position) : new Vector3(F(a[2]), F(a[3]), 0);
                    Drag(go, to, target);
                    break;
                case "send":
                    go.SendMessage(a[2], a.Length > 3 ? a[3] : null);
                    break;
                case "key":
                    // A key name such as Space is parsed to its KeyCode; an unknown name makes
                    // Enum.Parse throw.
                    Input.keyDown = (KeyCode)Enum.Parse(typeof(KeyCode), a[1]);
                    Engine.Frame();
                    break;
                case "touch":
                    Swipe(new Vector2(F(a[1]), F(a[2])), new Vector2(F(a[3]), F(a[4])));
                    break;
                case "scroll":
                    Input.scroll = F(a[1]);
                    Engine.Frame();
                    break;
                case "wait":
                    Engine.Run(F(a[1]));
                    break;
                default:
                    Engine.Print("player", "unknown action " + a[0]);
                    break;
            }
        }

        static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        static GameObject Find(string name)
        {
            GameObject go = GameObject.Find(name);
            if (go == null) Engine.Print("player", "no active object " + name);
            return go;
        }

        /// <summary>As in the engine, the mouse reaches only an object with an enabled collider.</summary>
        static bool Touchable(GameObject go)
        {
            Collider c = go.GetComponent<Collider>();
            if (c == null || !c.enabled) Engine.Print("player", go.name + " has no enabled collider");
            return c != null && c.enabled;
        }

        static void Press(GameObject go)
        {
            // OnMouseDown is broadcast and MouseOver set before the frame runs, so that frame
            // already sees fire1 down.
            Input.mousePosition = Camera.main.WorldToScreenPoint(go.transform.position);
            Input.fire1 = true;
            Engine.Broadcast(go, "OnMouseDown", null);
            Engine.MouseOver = go;
            Engine.Frame();
        }

        static void Release(GameObject go)
        {
            Input.fire1 = false;
            Engine.MouseOver = null;
            Engine.Broadcast(go, "OnMouseUp", null);
            Engine.Frame();
        }

        /// <summary>Drags to a screen point in steps of about 20 pixels, ten at least; over a target,
        /// the physics then reports the target's collider entered.</summary>
        static void Drag(GameObject go, Vector3 to, GameObject target)
        {
            Press(go);
            Vector3 from = Input.mousePosition;
            Engine.MouseDragged = go;
            // Steps are about 20 pixels, never fewer than ten: 300 pixels gives 15 steps and 100
            // pixels gives 10. At i equal to steps the mouse lands exactly on to.
            int steps = Math.Max(Steps, (int)((to - from).magnitude / 20));
            for (int i = 1; i <= steps; i++)
            {
                Input.mousePosition = from + (to - from) * ((float)i / steps);
                Engine.Frame();
            }
            Engine.MouseDragged = null;
            if (target != null)
            {
                // Only after the last step does the dragged object get OnTriggerEnter with the
                // target's collider, then one frame before the release.
                Engine.Broadcast(go, "OnTriggerEnter", target.GetComponent<Collider>());
                Engine.Frame();
            }
            Release(go);
        }

        static void Swipe(Vector2 from, Vector2 to)
        {
            for (int i = 0; i <= Steps; i++)
            {
                // At i 0 the phase is Began, at 10 Ended, and the nine between are Moved; each
                // touch sits at i/10 of the way.
                TouchPhase phase = i == 0 ? TouchPhase.Began : i == Steps ? TouchPhase.Ended : TouchPhase.Moved;
                Input.touches.Add(new Touch { position = from + (to - from) * ((float)i / Steps), phase = phase });
                Engine.Frame();
            }
        }
    }
}
