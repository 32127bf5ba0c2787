/*
 * Checks that settings saved by one gameManager come back into a fresh one, and that a settings
 * file holding another serialized type makes SaveSystem.LoadSettings throw. Each test points
 * Application.persistentDataPath at its own new temp folder, and since that path is shared static
 * state, test parallelization is turned off for the assembly.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameTests
{
    public class SaveSystemTests
    {
        [System.Serializable]
        public class Foreign
        {
            public int value = 7;
        }

        public SaveSystemTests()
        {
            // xUnit builds a new instance for each test, so every test starts with an empty
            // folder.
            Application.persistentDataPath = Directory.CreateTempSubdirectory("game-save").FullName;
        }

        [Fact]
        public void SettingsComeBackFromTheDataFolder()
        {
            gameManager saved = ScriptableObject.CreateInstance<gameManager>();
            saved.musicVolume = 0.3f;
            saved.soundVolume = 0.6f;
            saved.FOV = 12;
            saved.UIColor = 1;
            saved.Screen = 3;
            saved.AimMode = 2;
            saved.JumpMode = 1;
            saved.SaveSettings();

            gameManager loaded = ScriptableObject.CreateInstance<gameManager>();
            loaded.LoadSettings();

            // One tuple comparison checks all seven settings at once.
            Assert.Equal((0.3f, 0.6f, 12f, 1, 3, 2, 1), (loaded.musicVolume, loaded.soundVolume, loaded.FOV, loaded.UIColor, loaded.Screen, loaded.AimMode, loaded.JumpMode));
        }

        [Fact]
        public void AFileHoldingAnotherTypeIsRefused()
        {
            using (FileStream stream = new FileStream(Application.persistentDataPath + "/settings.hsp", FileMode.Create))
            {
                new BinaryFormatter().Serialize(stream, new Foreign());
            }

            // The test expects the load to throw, not to return defaults.
            Assert.Throws<SerializationException>(() => SaveSystem.LoadSettings());
        }
    }
}
