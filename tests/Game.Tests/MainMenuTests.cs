using System;
using System.IO;
using System.Linq;
using Example;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
    /// <summary>
    /// The main menu's jobs (1, 2, 6, 7, 8, 9 of JOBS.md) from the start, driven as a player would;
    /// no script may throw along the way.
    /// </summary>
    public class MainMenuTests : GameTest
    {
        public MainMenuTests()
        {
            Host.Boot();
            Host.Frames(1);
        }

        /// <summary>The player's hand: clicks a button once during the program's loop.</summary>
        class Hand : MonoBehaviour
        {
            public Button button;

            void Update()
            {
                button.onClick.Invoke();
                enabled = false;
            }
        }



        static void Click(string name) => Get<Button>(name).onClick.Invoke();


        static string Cell(string row, int column) => Host.Named(row).transform.GetChild(column).GetComponent<TextMeshProUGUI>().text;


        static AudioSource Music => AudioManager.instance.GetComponentsInChildren<AudioSource>().Last();

        /// <summary>The program starts again on the same data folder.</summary>
        static void Restart()
        {
            Game.Boot();
            Host.Frames(1);
        }

        [Fact]
        public void StartWakesTheManagersOncePlaysMusicAndShowsTheVersion()
        {
            AudioManager audio = AudioManager.instance;
            MonoBehaviour[] managers = { audio, weaponManager.instance, activeItemsManager.instance, startStatsManager.instance, itemManager.instance, matsList.instance, MatsManager.instance, stats.instance };
            Assert.All(managers, m => Assert.True(m));
            Assert.Equal("v1.0", Text("GameVersion"));
            Assert.True(Music.isPlaying);
            Assert.Equal(0.8f * gm.musicVolume, Music.volume, 3);

            Host.Frames(1, Music.clip.length);
            Host.Frames(1);
            Assert.True(Music.isPlaying && Music.time < 0.1f);

            // Back in the menu, the scene's second copies destroy themselves.
            SceneManager.LoadScene("LevelGenerated");
            Host.Frames(1);
            SceneManager.LoadScene("MainMenu");
            Host.Frames(2);
            Assert.All(managers, m => Assert.True(m));
            Assert.Single(UnityEngine.Object.FindObjectsOfType<AudioManager>());
            Assert.Same(audio, AudioManager.instance);
        }

        [Fact]
        public void PlayStartsARunFromTheLoadoutAndLoadsTheLevelBehindTheBar()
        {
            gm.selectedClass = 1;
            gm.selectedEquipment = 1;
            Button play = Get<Button>("Play");
            play.onClick.Invoke();
            // A double click neither stacks the start stats nor loads twice.
            play.onClick.Invoke();
            Assert.Equal((1, 1000, 45f, 2f, 1.2f), (gm.levelDepth, gm.score, gm.playerHP, stats.instance.getStat("pyroDmg"), stats.instance.getStat("armor")));
            Assert.InRange(gm.gameWeather, 0, gm.weatherThemes.Length - 1);

            RectTransform bar = Get<RectTransform>("LoadingBar");
            Host.Frames(2);
            Assert.Equal(90f, bar.sizeDelta.x, 3);
            Host.Frames(1);
            Assert.Null(Host.Named("MainMenuPanel"));
            Assert.Single(UnityEngine.Object.FindObjectsOfType<LevelManager>());
            Assert.Equal(45f, stats.instance.getStat("maxHP"));
        }

        [Fact]
        public void ScoresShowTheSavedTotalsAndTheTenBestRuns()
        {
            // No scores file yet: the empty table.
            Click("Scores");
            Host.Frames(1);
            Assert.Equal(("0", "---", "0"), (Text("TotalValue"), Cell("ScoreRow1", 1), Cell("ScoreRow1", 2)));

            (gm.totalScore, gm.extractedScore, gm.shotsFired, gm.enemiesKilled) = (123456, 5000, 321, 42);
            gm.highScores[0].name = "ACE";
            gm.highScores[0].score = 9000;
            gm.highScores[9].name = "LAST";
            gm.highScores[9].score = 10;
            gm.SaveScores();
            Restart();
            Click("Scores");
            Host.Frames(1);
            Assert.Equal(("123,456", "5,000", "321", "42"), (Text("TotalValue"), Text("ExtractedValue"), Text("ShotsValue"), Text("EnemiesValue")));
            Assert.Equal(("ACE", "9,000", "LAST", "10"), (Cell("ScoreRow1", 1), Cell("ScoreRow1", 2), Cell("ScoreRow10", 1), Cell("ScoreRow10", 2)));
        }

        [Fact]
        public void SettingsApplyAndSaveAtOnceAndComeBackAfterARestart()
        {
            Click("Settings");
            Host.Frames(1);
            // No settings file yet: the controls show the asset's values.
            Assert.Equal((0.5f, 20f), (Get<Slider>("MusicSlider").value, Get<Slider>("FOVSlider").value));

            Get<Slider>("MusicSlider").value = 0.2f;
            Get<Slider>("SoundSlider").value = 0.7f;
            Get<Slider>("FOVSlider").value = 30;
            Get<TMP_Dropdown>("UIColorDropdown").value = 1;
            Get<TMP_Dropdown>("ScreenDropdown").value = 3;
            Get<TMP_Dropdown>("AimModeDropdown").value = 2;
            Get<TMP_Dropdown>("JumpModeDropdown").value = 1;
            var chosen = (0.2f, 0.7f, 20f, 1, 3, 2, 1);
            Assert.Equal(chosen, (gm.musicVolume, gm.soundVolume, gm.FOV, gm.UIColor, gm.Screen, gm.AimMode, gm.JumpMode));
            Assert.Equal(0.8f * 0.2f, Music.volume, 3);
            Assert.Equal(20f, Camera.main.orthographicSize);
            Assert.Equal(FullScreenMode.Windowed, Screen.fullScreenMode);
            Assert.Equal("20.00", Text("FOVValue"));

            Screen.fullScreenMode = FullScreenMode.FullScreenWindow;
            Restart();
            Assert.Equal(chosen, (gm.musicVolume, gm.soundVolume, gm.FOV, gm.UIColor, gm.Screen, gm.AimMode, gm.JumpMode));
            Assert.Equal(FullScreenMode.Windowed, Screen.fullScreenMode);
            Click("Settings");
            Host.Frames(1);
            Assert.Equal((0.2f, 0.7f, 30f), (Get<Slider>("MusicSlider").value, Get<Slider>("SoundSlider").value, Get<Slider>("FOVSlider").value));
            Assert.Equal((1, 3, 2, 1), (Get<TMP_Dropdown>("UIColorDropdown").value, Get<TMP_Dropdown>("ScreenDropdown").value, Get<TMP_Dropdown>("AimModeDropdown").value, Get<TMP_Dropdown>("JumpModeDropdown").value));
        }

        /// <summary>The pointer over that UI object (null: over none), pressed or not, for a frame.</summary>
        static void Point(GameObject over, bool pressed = false)
        {
            Input.SetPointer(over, pressed);
            Host.Frames(1);
        }

        /// <summary>
        /// By keys and pointer alone: a step down moves the focus with the hover sound, Submit
        /// opens the focused entry with the click sound, the pointer greys a row and restores it,
        /// a pointer click chooses; one Cancel goes back one step and the panel's button is focused
        /// again; a connected controller refocuses; a held step scrolls the list to its focused row.
        /// </summary>
        [Fact]
        public void NavigationGivesLooksAndSoundsGoesBackFocusesScrollsAndShowsTheCursor()
        {
            // Play was focused when the menu woke, before its Start fetched the audio manager.
            EventSystem events = EventSystem.current;
            Assert.Same(Host.Named("Play"), events.currentSelectedGameObject);
            Assert.Equal("cursorDefault", Cursor.texture.name);
            Input.SetAxis("Vertical", -1);
            Host.Frames(1);
            Input.SetAxis("Vertical", 0);
            Assert.Same(Host.Named("Loadout"), events.currentSelectedGameObject);
            Assert.True(Sound("button-hover1").isPlaying);
            Host.Press("Submit");
            Assert.True(Host.Named("LoadoutMenu") && Sound("button1").isPlaying);

            Host.Press("Submit");
            GameObject row = Host.Named("OverlayListContent").transform.GetChild(1).gameObject;
            Point(row);
            Assert.Equal(new Color(0.13f, 0.13f, 0.13f, 1), row.GetComponent<Image>().color);
            Point(null);
            Assert.Equal(Color.black, row.GetComponent<Image>().color);
            Point(row);
            Point(row, true);
            Point(row);
            Assert.Equal(1, gm.selectedWeapon);
            Host.Press("Cancel");
            Assert.True(Host.Named("LoadoutMenu"));
            Host.Press("Cancel");
            Assert.Same(Host.Named("Play"), events.currentSelectedGameObject);

            // An empty joystick slot is no controller; a named one focuses the panel's button again.
            events.SetSelectedGameObject(null);
            Input.SetJoystickNames("");
            Host.Frames(1);
            Assert.Null(events.currentSelectedGameObject);
            Input.SetJoystickNames("", "Pad");
            Host.Frames(1);
            Assert.Same(Host.Named("Play"), events.currentSelectedGameObject);

            Click("Depot");
            Host.Frames(2);
            Transform rows = Host.Named("DepotListContent").transform;
            events.SetSelectedGameObject(rows.GetChild(rows.childCount - 2).gameObject);
            Input.SetAxis("Vertical", -1);
            Host.Frames(30);
            Input.SetAxis("Vertical", 0);
            Assert.InRange(Get<ScrollRect>("DepotList").normalizedPosition.y, 0, 0.05f);
            // From a material's detail, one Cancel goes back to the depot with its row focused.
            Host.Press("Submit");
            Host.Press("Cancel");
            Assert.True(Host.Named("DepotPanel"));
            Assert.Same(rows.GetChild(rows.childCount - 1).gameObject, events.currentSelectedGameObject);

            gm.UIColor = 1;
            Host.Frames(1);
            Assert.Equal("cursorDefaultGreen", Cursor.texture.name);
        }

        [Fact]
        public void QuitEndsTheProgramsLoop()
        {
            new GameObject("hand").AddComponent<Hand>().button = Get<Button>("Quit");
            Assert.True(EngineLoop.Run(60) < 1);
        }
    }
}
