// A stand-in for the Unity engine, not the engine: scenes that the host registers as builders,
// loaded at the end of a frame; Application, Debug, Screen and Cursor.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal const int dontDestroyHandle = -1;
        internal readonly int handle;

        internal Scene(int handle) { this.handle = handle; }

        public bool isLoaded => handle == dontDestroyHandle || handle == SceneManager.activeHandle;
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<AsyncOperation> pending = new List<AsyncOperation>();
        static string pendingLoad;
        internal static int activeHandle = 1;

        /// <summary>Host side: the code that builds a scene's objects, in place of the scene file.</summary>
        public static void Register(string name, Action build) => builders[name] = build;

        /// <summary>Takes effect at the end of the frame; a load started with LoadSceneAsync gives way to it.</summary>
        public static void LoadScene(string sceneName)
        {
            pendingLoad = sceneName;
            pending.Clear();
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation { sceneName = sceneName };
            pending.Add(operation);
            return operation;
        }

        internal static void EndOfFrame()
        {
            foreach (AsyncOperation operation in pending.ToArray())
            {
                if (operation.progress >= 0.9f)
                {
                    pending.Remove(operation);
                    Load(operation.sceneName);
                    operation.isDone = true;
                    operation.progress = 1;
                }
                else
                {
                    operation.progress = Math.Min(0.9f, operation.progress + 0.45f);
                }
            }
            if (pendingLoad != null)
            {
                string name = pendingLoad;
                pendingLoad = null;
                Load(name);
            }
        }

        /// <summary>
        /// Destroys every root object that DontDestroyOnLoad did not keep, then builds the scene;
        /// Awake and OnEnable run once the builder has made all of its objects.
        /// </summary>
        static void Load(string name)
        {
            int old = activeHandle;
            activeHandle = old + 1;
            foreach (GameObject go in World.objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null && go.sceneHandle == old) World.DestroyNow(go);
            }
            World.BeginDefer();
            try
            {
                builders[name]();
            }
            finally
            {
                World.EndDefer();
            }
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation
    {
        internal string sceneName;

        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public static class Application
    {
        static string dataPath;
        internal static bool quitRequested;

        /// <summary>A folder that exists; the host may point it elsewhere.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null) dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Game");
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set => dataPath = value;
        }

        public static void Quit() => quitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum FullScreenMode { ExclusiveFullScreen, FullScreenWindow, MaximizedWindow, Windowed }

    public static class Screen
    {
        internal const int width = 1920, height = 1080;

        public static FullScreenMode fullScreenMode { get; set; } = FullScreenMode.FullScreenWindow;
    }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        internal static Texture2D texture;

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) => Cursor.texture = texture;
    }
}
