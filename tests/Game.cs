using System.IO;
using Player;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Starts a scene through the player, types the actions and returns what was printed.</summary>
    static class Game
    {
        public static string Play(string scene, params string[] actions)
        {
            var output = new StringWriter();
            Engine.Out = output;
            Actions.Start(scene);
            return Then(output, actions);
        }

        /// <summary>A press that began off NAME and is released over it: NAME gets OnMouseOver, no OnMouseUp.</summary>
        public static void PressFromElsewhere(string name)
        {
            Input.fire1 = true;
            Engine.MouseOver = GameObject.Find(name);
            Engine.Frame();
            Input.fire1 = false;
            Engine.Frame();
            Engine.MouseOver = null;
        }

        /// <summary>Types more actions in the running scene; returns only what they print.</summary>
        public static string Then(params string[] actions) => Then(new StringWriter(), actions);

        static string Then(StringWriter output, string[] actions)
        {
            Engine.Out = output;
            foreach (string action in actions) Actions.Do(action);
            Assert.DoesNotContain("Exception", output.ToString());
            Assert.DoesNotContain("player: ", output.ToString());
            return output.ToString();
        }
    }
}
