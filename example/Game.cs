using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
    /// <summary>
    /// The host's part: registers the two scenes, makes the assets and loads "MainMenu", as the
    /// engine does when the program starts.
    /// </summary>
    public static class Game
    {
        static readonly string[] inputs = { "Horizontal", "Vertical", "AimHorizontal", "AimVertical", "Jump", "Fire1", "Reload", "Item", "Stats", "Cancel", "Submit" };

        /// <summary>
        /// Starts the program: what an earlier start left (its kept objects, the asset, held input,
        /// the time scale) is cleared first, so a test can start it again in the same process.
        /// </summary>
        public static void Boot(int seed = 0)
        {
            foreach (GameObject go in Kept()) Object.Destroy(go);
            Assets.Destroy();
            foreach (string name in inputs) Input.SetAxis(name, 0);
            foreach (KeyCode key in new[] { KeyCode.C, KeyCode.H, KeyCode.E, KeyCode.A, KeyCode.T, KeyCode.S }) Input.SetKey(key, false);
            Input.SetJoystickNames();
            Time.timeScale = 1;
            Random.InitState(seed);
            Assets.Create();
            SceneManager.Register("MainMenu", MainMenu.Build);
            SceneManager.Register("LevelGenerated", Level.Build);
            SceneManager.LoadScene("MainMenu");
            EngineLoop.Frame();
        }

        /// <summary>The managers that DontDestroyOnLoad keeps across scenes.</summary>
        static IEnumerable<GameObject> Kept()
        {
            if (AudioManager.instance) yield return AudioManager.instance.gameObject;
            if (weaponManager.instance) yield return weaponManager.instance.gameObject;
            if (activeItemsManager.instance) yield return activeItemsManager.instance.gameObject;
            if (startStatsManager.instance) yield return startStatsManager.instance.gameObject;
            if (itemManager.instance) yield return itemManager.instance.gameObject;
            if (matsList.instance) yield return matsList.instance.gameObject;
            if (MatsManager.instance) yield return MatsManager.instance.gameObject;
            if (stats.instance) yield return stats.instance.gameObject;
        }
    }
}
