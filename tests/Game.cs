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
