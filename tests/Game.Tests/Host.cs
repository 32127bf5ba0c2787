using System.IO;
using Example;
using UnityEngine;

namespace GameTests
{
    /// <summary>Starts the program as example/ does, with its saves in a new temporary folder.</summary>
    public static class Host
    {
        public static gameManager gm => Assets.gm;

        public static void Boot(int seed = 1)
        {
            Application.persistentDataPath = Directory.CreateTempSubdirectory("game-test").FullName;
            Game.Boot(seed);
        }

        public static void Frames(int count, float seconds = 1 / 60f)
        {
            for (int i = 0; i < count; i++) EngineLoop.Frame(seconds);
        }

        public static void Seconds(float seconds) => EngineLoop.Run(seconds);

        /// <summary>The first active object of that name.</summary>
        public static GameObject Named(string name)
        {
            foreach (Transform t in Object.FindObjectsOfType<Transform>())
            {
                if (t.gameObject.name == name) return t.gameObject;
            }
            return null;
        }

        /// <summary>One frame with a button held, then one with it released.</summary>
        public static void Press(string button)
        {
            Input.SetButton(button, true);
            EngineLoop.Frame();
            Input.SetButton(button, false);
            EngineLoop.Frame();
        }
    }
}
