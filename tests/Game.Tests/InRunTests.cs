using System;
using System.Linq;
using Example;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
    /// <summary>
    /// The run's menu, HUD, cheats, theme and sound, and the main menu's dropdown demo (jobs 23
    /// to 27 of JOBS.md), in the quiet level of Host.Play. The player starts at x = 5.
    /// </summary>
    public class InRunTests : GameTest
    {
        static void Click(string name) => Get<Button>(name).onClick.Invoke();

        /// <summary>Presses and releases each key in turn, a frame each.</summary>
        static void Type(string keys)
        {
            foreach (KeyCode key in keys.Select(c => Enum.Parse<KeyCode>(c.ToString())))
            {
                Input.SetKey(key, true);
                Host.Frames(1);
                Input.SetKey(key, false);
                Host.Frames(1);
            }
        }

        /// <summary>
        /// Job 23: while Stats is held the overview shows the live stats and the weapon's values;
        /// Cancel pauses (time stops, the pause menu shows) and resumes; the pause menu opens the
        /// settings and back, Resume resumes; Exit saves and returns to the main menu.
        /// </summary>
        [Fact]
        public void PauseMenuStatsOverviewAndExit()
        {
            Host.Play();
            Input.SetButton("Stats", true);
            Host.Seconds(1.1f);
            Assert.Contains("Current score: " + gm.score + "\n", Text("statsLeft"));
            Assert.Contains("Max HP: " + stats.instance.getStat("maxHP") + "\n", Text("statsLeft"));
            Weapons weapon = weaponManager.instance.weapons[gm.selectedWeapon];
            float damage = (weapon.damage + stats.instance.getStat("bulletDmg")) * stats.instance.getStat("bulletDmgBoost");
            Assert.Contains("Equipped weapon: " + weapon.name + "\nDamage: " + Math.Round(damage, 3) + " ((", Text("statsRight"));
            Input.SetButton("Stats", false);
            Host.Frames(1);
            Assert.Null(Host.Named("statsOverview"));

            Host.Press("Cancel");
            Assert.True(gm.isPaused);
            Assert.Equal(0, Time.timeScale);
            Assert.NotNull(Host.Named("pauseMenu"));
            (int score, float x) = (gm.score, X);
            Input.SetAxis("Horizontal", 1);
            Host.Seconds(1.5f);
            Input.SetAxis("Horizontal", 0);
            Assert.Equal((score, x), (gm.score, X));
            Host.Press("Cancel");
            Assert.False(gm.isPaused);
            Assert.Equal(1, Time.timeScale);
            Assert.Null(Host.Named("pauseMenu"));

            Host.Press("Cancel");
            Click("buttonSettings");
            Assert.Null(Host.Named("pauseMenu"));
            Assert.NotNull(Host.Named("settingsPanel"));
            Click("buttonSettingsBack");
            Assert.Null(Host.Named("settingsPanel"));
            Click("buttonResume");
            Assert.False(gm.isPaused);
            Assert.Null(Host.Named("pauseMenu"));
            Host.Frames(1);
            Assert.Equal(1, Time.timeScale);

            Host.Press("Cancel");
            Host.Seconds(0.35f);
            Click("buttonExit");
            Host.Frames(2);
            Assert.NotNull(Host.Named("Play"));
            Assert.Equal(gm.totalScore, SaveSystem.LoadScores().totalScore);
        }

        /// <summary>
        /// Job 23, the HUD's timers: the extraction zone's tooltip waits behind "Level 1", then
        /// fades in over 0.3 s, holds, fades out by 3.6 s and is gone after 5.6 s; the score
        /// falls by 10 about once a second and (set to 120, as a long run leaves it) ticks from 100
        /// down, not at 110.
        /// </summary>
        [Fact]
        public void TooltipsQueueAndFadeAndTheScoreCountsDown()
        {
            Host.Play(() => LevelObjects.Extraction(null, 20));
            TextMeshProUGUI tip = Get<TextMeshProUGUI>("tooltip");
            Assert.Equal(("Level 1", 1f), (tip.text, tip.alpha));
            Host.Walk(13);
            Host.Walk(8);
            Assert.Equal(new[] { "Level 1", "Extraction initialized" }, gm.tooltips);
            for (int i = 0; i < 400 && tip.text == "Level 1"; i++) Host.Frames(1);
            Assert.Equal(0, tip.alpha);
            float[] alpha = new[] { 0.15f, 1, 2.3f, 0.6f }.Select(s => { Host.Seconds(s); return tip.alpha; }).ToArray();
            Assert.Equal(new[] { 0.5f, 1, 0.5f, 0 }, alpha.Select(a => (float)Math.Round(a * 2) / 2));
            Host.Seconds(2);
            Assert.Empty(gm.tooltips);

            gm.score = 120;
            for (int i = 0; i < 100 && gm.score == 120; i++) Host.Frames(1);
            Assert.False(Sound("tick1").isPlaying);
            Host.Seconds(0.9f);
            Assert.Equal(110, gm.score);
            Host.Seconds(0.2f);
            Assert.Equal(100, gm.score);
            Assert.True(Sound("tick1").isPlaying);
            Assert.Equal("100", Text("score"));
        }

        /// <summary>
        /// Job 23's refusals: Cancel neither pauses nor resumes while the loot panel is open nor
        /// after the run has ended (by a loot trap of 1000 damage).
        /// </summary>
        [Fact]
        public void PausingIsRefusedWhileLootingAndAfterGameOver()
        {
            Host.Play(() => { LevelObjects.LootCrate(null, 8); LevelObjects.LootTrap(null, 14).damage = 1000; });
            Host.Walk(8);
            Assert.True(gm.isLooting && gm.isPaused);
            Host.Press("Cancel");
            Assert.True(gm.isPaused);
            Assert.Null(Host.Named("pauseMenu"));
            Host.Seconds(0.35f);
            Click("lootButton1");
            Assert.False(gm.isPaused);

            Host.Walk(14);
            Assert.True(gm.isGameOver);
            Host.Press("Cancel");
            Assert.True(gm.isPaused);
            Assert.Equal(0, Time.timeScale);
            Assert.Null(Host.Named("pauseMenu"));
        }

        static void Command(string text)
        {
            Get<TMP_InputField>("cheatInput").text = text;
            Host.Press("Submit");
        }

        /// <summary>
        /// Job 24: typing C H E A T S opens the console, pauses and focuses its input; givehp heals
        /// to max HP, givescore adds a million to the funds and saves them, resetpos puts the
        /// player at the origin; Cancel closes the console and play resumes.
        /// </summary>
        [Fact]
        public void CheatsConsoleCommandsAct()
        {
            Host.Play(() => LevelObjects.LootTrap(null, 10));
            Host.Walk(11, () => HP < 60);
            Assert.True(HP < player.GetComponent<playerHP>().getMaxHP());
            Type("CHEATS");
            Assert.NotNull(Host.Named("cheatConsole"));
            Assert.True(gm.isPaused);
            Assert.Same(Host.Named("cheatInput"), EventSystem.current.currentSelectedGameObject);

            Command("givehp");
            Assert.Equal(player.GetComponent<playerHP>().getMaxHP(), HP);
            Assert.Equal("", Get<TMP_InputField>("cheatInput").text);
            int funds = gm.extractedScore;
            Command("givescore");
            Assert.Equal(funds + 1000000, gm.extractedScore);
            Assert.Equal(gm.extractedScore, SaveSystem.LoadScores().extractedScore);
            Command("resetpos");
            Assert.Equal(Vector3.zero, player.transform.position);

            Host.Press("Cancel");
            Assert.Null(Host.Named("cheatConsole"));
            Assert.False(gm.isPaused);
            Host.Frames(1);
            Assert.Equal(1, Time.timeScale);
        }

        /// <summary>
        /// Job 24's mistakes: a sequence with more than two seconds between keys starts over (the
        /// rest of it opens nothing); an unknown command changes nothing and clears the input.
        /// </summary>
        [Fact]
        public void CheatsTimeOutAndIgnoreUnknownCommands()
        {
            Host.Play();
            Type("CHEA");
            Host.Seconds(2.1f);
            Type("TS");
            Assert.Null(Host.Named("cheatConsole"));
            Type("CHEATS");
            Assert.NotNull(Host.Named("cheatConsole"));

            (float hp, Vector3 at, int funds) = (HP, player.transform.position, gm.extractedScore);
            Command("givemoney");
            Assert.Equal((hp, at, funds), (HP, player.transform.position, gm.extractedScore));
            Assert.Equal("", Get<TMP_InputField>("cheatInput").text);
            Assert.NotNull(Host.Named("cheatConsole"));
        }

        static Color Rgb(Color c) => new Color(c.r, c.g, c.b);

        /// <summary>
        /// Job 25: a night run tints the sky, gradient, hills and clouds in night colours; each
        /// parallax layer scrolls at its factor x its distance to the player (clouds drift on
        /// top) and stands still while paused; the score, tooltip, item bar and HP bar are
        /// yellow, and green once UIColor 1 is chosen in the pause menu's settings.
        /// </summary>
        [Fact]
        public void WeatherColoursParallaxAndUIColourTheme()
        {
            Host.Play(() => gm.gameWeather = Array.IndexOf(gm.weatherThemes, "night"));
            Assert.Equal(new Color(0.08f, 0.08f, 0.08f, 1), Get<Image>("bg").color);
            Assert.Equal(new Color(0.01f, 0.07f, 0.22f, 1), Get<Image>("bggradient").color);
            Assert.Equal(new Color(0.13f, 0.15f, 0.18f, 1), Get<RawImage>("bg1").color);
            Assert.Equal(new Color(0.25f, 0.25f, 0.25f, 1), Get<RawImage>("clouds2").color);

            Host.Walk(25);
            RawImage hills = Get<RawImage>("bg1"), clouds = Get<RawImage>("clouds1");
            (float h, float c, float x) = (hills.uvRect.position.x, clouds.uvRect.position.x, X);
            Host.Frames(60);
            x = (x + X) / 2;
            Assert.Equal((x - hills.transform.position.x) * 0.002f, hills.uvRect.position.x - h, 3);
            Assert.Equal((x - clouds.transform.position.x) * 0.001f + 0.001f, clouds.uvRect.position.x - c, 3);
            Host.Press("Cancel");
            (h, c) = (hills.uvRect.position.x, clouds.uvRect.position.x);
            Host.Seconds(0.5f);
            Assert.Equal((h, c), (hills.uvRect.position.x, clouds.uvRect.position.x));

            Image[] Themed() => new[] { Get<Image>("activeItemBar"), Host.Named("activeItemBar").transform.GetChild(0).GetComponent<Image>() }
                .Concat(Get<Transform>("hpContainer").Cast<Transform>().SelectMany(s => new[] { s.GetChild(0), s.GetChild(1) }).Select(t => t.GetComponent<Image>())).ToArray();
            foreach (Color theme in new[] { gm.yellow, gm.green })
            {
                Assert.Equal(theme, Get<TextMeshProUGUI>("score").color);
                Assert.Equal(Rgb(theme), Rgb(Get<TextMeshProUGUI>("tooltip").color));
                Assert.All(Themed(), i => Assert.Equal(theme, i.color));
                Click("buttonSettings");
                Get<TMP_Dropdown>("UIColorDropdown").value = 1;
                Click("buttonSettingsBack");
                Host.Frames(2);
            }
            Assert.Equal(1, SaveSystem.LoadSettings().UIColor);
        }

        /// <summary>
        /// Job 26: the gun sounds at its volume x the sound setting (0.5); the loot trap shot
        /// from afar at that x its distance factor; a reload's sound stopped by the pause fades
        /// by 0.1 a frame, one stopped in play by 1 a second; a hover within 0.25 s of the last
        /// does not restart its sound; the factory's noise follows the sound slider.
        /// </summary>
        [Fact]
        public void EffectsVolumesOverlapFadesAndExternalNoise()
        {
            Host.Play(() => { LevelObjects.LootTrap(null, 16); LevelObjects.Factory(null, 40); });
            AudioSource noise = Get<AudioSource>("factoryConveyor");
            Assert.Equal(0.5f, noise.volume);
            Vector3 trap = Host.Named("loottrap").transform.position;
            for (int i = 0; i < 200 && Host.Named("loottrap"); i++)
            {
                Input.mousePosition = Camera.main.WorldToScreenPoint(trap);
                Input.SetButton("Fire1", true);
                Host.Frames(1);
            }
            Input.SetButton("Fire1", false);
            Assert.Equal(0.5f, Sound("gun1").volume);
            Assert.Equal(0.5f * (20 - gm.playerDistance(trap)) / 20, Sound("explosion1").volume, 2);

            Host.Press("Reload");
            Assert.True(Sound("reload1").isPlaying);
            for (int i = 0; i < 200 && gm.isLoading; i++) Host.Frames(1);
            Host.Frames(15);
            Assert.Equal(0.25f, Sound("reload1").volume, 2);
            Host.Seconds(0.3f);
            Assert.False(Sound("reload1").isPlaying);

            Host.Press("Fire1");
            Host.Press("Reload");
            Assert.Equal(0.5f, Sound("reload1").volume);
            Host.Press("Cancel");
            Host.Frames(1);
            Assert.Equal(0.4f, Sound("reload1").volume, 3);
            Host.Frames(3);
            Assert.False(Sound("reload1").isPlaying);

            Host.Seconds(0.3f);
            AudioSource hover = Sound("button-hover1");
            Get<buttons>("buttonResume").OnPointerEnter(new PointerEventData(EventSystem.current));
            Host.Frames(6);
            Get<buttons>("buttonExit").OnPointerEnter(new PointerEventData(EventSystem.current));
            Assert.Equal(0.1f, hover.time, 3);
            Host.Frames(10);
            Get<buttons>("buttonExit").OnPointerEnter(new PointerEventData(EventSystem.current));
            Assert.Equal(0, hover.time);

            Click("buttonSettings");
            Get<Slider>("SoundSlider").value = 0.2f;
            Host.Frames(1);
            Assert.Equal(0.2f, noise.volume);
        }

        /// <summary>
        /// Job 27: the main menu's dropdown demo shows the error text while its placeholder
        /// dropdown has no choice, then both dropdowns' values.
        /// </summary>
        [Fact]
        public void DropdownSampleShowsBothValuesOrTheError()
        {
            Host.Boot();
            Host.Frames(1);
            Click("SampleButton");
            Assert.Equal("Error: Please make a selection", Text("SampleText"));
            Get<TMP_Dropdown>("SampleDropdown").value = 1;
            Get<TMP_Dropdown>("SamplePlaceholderDropdown").value = 2;
            Click("SampleButton");
            Assert.Equal("Selected values:\n1 - 2", Text("SampleText"));
        }
    }
}
