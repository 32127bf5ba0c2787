using System;
using System.Collections.Generic;
using System.IO;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace GameTests
{
    /// <summary>Starts the program as example/ does, with its saves in a new temporary folder.</summary>
    public static class Host
    {
        public static gameManager gm => Assets.gm;

        public static void Boot(int seed = 1)
        {
            Close();
            Application.persistentDataPath = Directory.CreateTempSubdirectory("game-test").FullName;
            Game.Boot(seed);
        }

        /// <summary>
        /// Starts the program and presses Play. LevelGenerated is built by Level.Build with its path,
        /// boss and event blocks made flat and empty (no enemy can get in the way), and with the
        /// objects that add makes.
        /// </summary>
        public static void Play(Action add = null)
        {
            Boot();
            Frames(1);
            SceneManager.Register("LevelGenerated", () =>
            {
                Level.Build();
                LevelManager level = Object.FindObjectsOfType<LevelManager>()[0];
                level.pathBlocks = Assets.Cached("test.quiet", () => new List<Blocks>
                {
                    Make.Block(Make.FlatBlock("quiet1", 40), 40, 0), Make.Block(Make.FlatBlock("quiet2", 40), 40, 0),
                });
                level.bossBlocks = level.eventBlocks = Assets.Cached("test.quietEvent", () => new List<Blocks>
                {
                    Make.Block(Make.FlatBlock("quietEvent", 40), 40, 0),
                });
                add?.Invoke();
            });
            Host.Named("Play").GetComponent<Button>().onClick.Invoke();
            for (int i = 0; i < 20 && !GameObject.FindWithTag("Player"); i++) Frames(1);
            Seconds(0.55f);
        }

        /// <summary>Walks the player to x (as the Horizontal input does), or until paused or stop, and stops there.</summary>
        public static void Walk(float x, Func<bool> stop = null)
        {
            Transform player = GameObject.FindWithTag("Player").transform;
            float side = Math.Sign(x - player.position.x);
            for (int i = 0; i < 600 && (x - player.position.x) * side > 0.1f && !gm.isPaused && stop?.Invoke() != true; i++)
            {
                Input.SetAxis("Horizontal", side);
                Frames(1);
            }
            Input.SetAxis("Horizontal", 0);
            if (stop == null && !gm.isPaused) Frames(10);
        }

        /// <summary>What an earlier test left closes, so its saves on disable stay in its own folder.</summary>
        public static void Close()
        {
            foreach (Transform t in Object.FindObjectsOfType<Transform>())
            {
                if (t.parent == null) Object.Destroy(t.gameObject);
            }
            EngineLoop.Frame();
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

    /// <summary>
    /// A test of the program: what an earlier test left is closed first; then no script may throw
    /// (the stand-in prints a script's exception to stderr, as Unity logs it).
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        readonly StringWriter errors = new StringWriter();
        readonly TextWriter stderr = Console.Error;

        protected static gameManager gm => Host.gm;

        protected static GameObject player => GameObject.FindWithTag("Player");

        protected static float X => player.transform.position.x;

        protected static float HP => player.GetComponent<playerHP>().getHP();

        protected static float Stat(string name) => stats.instance.getStat(name);

        protected static T Get<T>(string name) => Host.Named(name).GetComponent<T>();

        protected static string Text(string name) => Get<TMPro.TextMeshProUGUI>(name).text;

        protected static AudioSource Sound(string name) => System.Array.Find(AudioManager.instance.sounds, s => s.name == name).source;

        protected GameTest()
        {
            Host.Close();
            Console.SetError(errors);
        }

        public void Dispose()
        {
            Console.SetError(stderr);
            Assert.True(errors.ToString() == "", errors.ToString());
        }
    }
}
