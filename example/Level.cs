/*
 * Builds the "LevelGenerated" scene from code. Build makes each object tree in a fixed order and
 * gives every behaviour it adds the game manager held by Assets. The player is created before the
 * background and the in-game menu because both take its object: the parallax layers follow it and
 * the settings panel is given it. Panels that should start hidden are deactivated once their
 * children exist; the loot panel is left active. The LevelManager comes last and gets its block
 * lists through Assets.Cached.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The scene "LevelGenerated". Names tests use: "EventSystem", "loadingScreen" (tag
    /// LoadingBar), "Player", "Main Camera", "PlayerHUD" (hpContainer, blood, currentAmmo,
    /// maxAmmo, activeItemBar), "HUD" (score, tooltip, statsToggle, statsOverview with
    /// statsLeft / statsRight), "ingameMenu" (pauseMenu with buttonResume, buttonSettings,
    /// buttonExit; settingsPanel with MusicSlider, SoundSlider, FOVSlider, UIColorDropdown,
    /// ScreenDropdown, AimModeDropdown, JumpModeDropdown, buttonSettingsBack; gameOverPanel with
    /// gameOverScore, gameOverCollectibles, buttonExitGameOver; gameWonPanel with gameWonScore,
    /// gameWonCollectibles, buttonExitGameWon), "cheats" (cheatConsole, cheatInput), "background",
    /// "Cursor", "controllerDetection", "lootPanel" (lootButton1..3), "LevelManager".
    /// </summary>
    public static class Level
    {
        /// <summary>
        /// Expression-bodied, so Assets.gm is read again at each use and no copy is kept; a Boot
        /// that recreates the assets is picked up by the next Build.
        /// </summary>
        static gameManager gm => Assets.gm;

        public static void Build()
        {
            // UI buttons, sliders and dropdowns in this scene take their clicks and selection
            // through this EventSystem.
            Make.Go("EventSystem").AddComponent<EventSystem>();
            LoadingScreen();
            // Created before Background and Menu, which both need the returned player object.
            GameObject player = Player.Create(5, 0);
            Background(player);
            Hud();
            Menu(player);
            Cheats();
            LootPanel();
            Make.Go("controllerDetection").AddComponent<detectControllerConnection>().myGameManager = gm;
            Menus.Cursor(null);

            var level = Make.Go("LevelManager").AddComponent<LevelManager>();
            level.myGameManager = gm;
            // Each block list is fetched under its own "level."-prefixed key with a builder from
            // LevelObjects, Enemies or Bosses; the path blocks come from Enemies and the boss
            // blocks from Bosses.
            level.startBlocks = Assets.Cached("level.startBlocks", LevelObjects.StartBlocks);
            level.endBlocks = Assets.Cached("level.endBlocks", LevelObjects.EndBlocks);
            level.pathBlocks = Assets.Cached("level.pathBlocks", Enemies.PathBlocks);
            level.eventBlocks = Assets.Cached("level.eventBlocks", LevelObjects.EventBlocks);
            level.extractionBlocks = Assets.Cached("level.extractionBlocks", LevelObjects.ExtractionBlocks);
            level.nextLevelBlocks = Assets.Cached("level.nextLevelBlocks", LevelObjects.NextLevelBlocks);
            level.bossBlocks = Assets.Cached("level.bossBlocks", Bosses.BossBlocks);
        }

        /// <summary>Shown by the exit door (nextLevel finds it by its tag): loads the next level.</summary>
        static void LoadingScreen()
        {
            GameObject screen = Make.Ui("loadingScreen");
            // nextLevel looks the screen up by this tag, so the tag must stay in step with that
            // lookup.
            screen.tag = "LoadingBar";
            var loading = screen.AddComponent<loadingScreen>();
            loading.myGameManager = gm;
            // loadingBar and logo are children of the screen, so they are shown and hidden along
            // with it.
            loading.loadingBar = Make.Image("loadingBar", screen.transform).gameObject;
            loading.logo = Make.Image("logo", screen.transform).gameObject;
        }

        /// <summary>The sky (bgColor tints it by weather) and four parallax layers (scrollBGIMG).</summary>
        static void Background(GameObject player)
        {
            GameObject root = Make.Ui("background");
            var colors = root.AddComponent<bgColor>();
            colors.myGameManager = gm;
            colors.bg = Make.Image("bg", root.transform).gameObject;
            colors.bggradient = Make.Image("bggradient", root.transform).gameObject;
            // Parallax speeds: bg2 gets 0.004, twice bg1's 0.002, and clouds2 gets twice clouds1's
            // 0.001; only the two cloud layers float.
            colors.bg1 = Layer(root, player, "bg1", 0.002f, false);
            colors.bg2 = Layer(root, player, "bg2", 0.004f, false);
            colors.clouds1 = Layer(root, player, "clouds1", 0.001f, true);
            colors.clouds2 = Layer(root, player, "clouds2", 0.002f, true);
        }

        /// <summary>
        /// Adds a RawImage layer under the background root whose scrollBGIMG follows the player.
        /// The layer is returned so bgColor can hold it and tint it.
        /// </summary>
        static GameObject Layer(GameObject root, GameObject player, string name, float speed, bool floating)
        {
            GameObject layer = Make.Ui(name, root.transform);
            layer.AddComponent<RawImage>();
            var scroll = layer.AddComponent<scrollBGIMG>();
            scroll.myGameManager = gm;
            scroll.player = player;
            // The speed and floating flag are written by field name, so "x" and "floating" must
            // match scrollBGIMG's fields.
            Menus.SetField(scroll, "x", speed);
            Menus.SetField(scroll, "floating", floating);
            return layer;
        }

        /// <summary>Score, tooltip and the stats overview shown while Stats is held.</summary>
        static void Hud()
        {
            GameObject hud = Make.Ui("HUD");
            TextMeshProUGUI score = Make.Text("score", hud.transform);
            // The score text carries both score and UIColor, so it shows the score and takes on
            // the chosen UI colour.
            score.gameObject.AddComponent<score>().myGameManager = gm;
            score.gameObject.AddComponent<UIColor>().myGameManager = gm;
            Make.Text("tooltip", hud.transform).gameObject.AddComponent<tooltip>().myGameManager = gm;

            GameObject panel = Make.Ui("statsOverview", hud.transform);
            var overview = panel.AddComponent<statsOverview>();
            overview.myGameManager = gm;
            overview.textLeft = Make.Text("statsLeft", panel.transform);
            overview.textRight = Make.Text("statsRight", panel.transform);
            // The overview starts hidden. statsToggle sits beside it under HUD, not inside it, and
            // holds the only reference to the panel.
            panel.SetActive(false);
            Make.Go("statsToggle", hud.transform).AddComponent<toggleStatsOverview>().statsOverview = panel;
        }

        /// <summary>The in-game menu: pause (resume, settings, exit), settings, game over and win panels.</summary>
        static void Menu(GameObject player)
        {
            GameObject root = Make.Ui("ingameMenu");
            var menu = root.AddComponent<ingameMenu>();
            menu.myGameManager = gm;

            // Both panels come from Panel, so they start inactive.
            menu.menuObject = Panel("pauseMenu", root);
            menu.settingsObject = Panel("settingsPanel", root);
            buttons resume = Menus.Button("buttonResume", menu.menuObject.transform, menu.menuObject);
            resume.GetComponent<Button>().onClick.AddListener(resume.buttonResume);
            // The settings button gets (pauseMenu, settingsPanel), and the back button gets the
            // same toggleActive handler with the two panels in the opposite order.
            buttons settings = Menus.Button("buttonSettings", menu.menuObject.transform, menu.menuObject, menu.settingsObject);
            settings.GetComponent<Button>().onClick.AddListener(settings.toggleActive);
            buttons exit = Menus.Button("buttonExit", menu.menuObject.transform);
            exit.GetComponent<Button>().onClick.AddListener(exit.buttonExit);
            // Each panel is given its first selected element: resume for the pause menu, back for
            // the settings panel.
            Menus.Focus(menu.menuObject, resume.gameObject);

            // Fills the settings panel with its sliders and dropdowns; the player is passed along.
            Menus.Settings(menu.settingsObject, player);
            buttons back = Menus.Button("buttonSettingsBack", menu.settingsObject.transform, menu.settingsObject, menu.menuObject);
            back.GetComponent<Button>().onClick.AddListener(back.toggleActive);
            Menus.Focus(menu.settingsObject, back.gameObject);

            // The end panels' material lists are filled from this template object.
            menu.collectiblesOverview = CollectiblesOverview;
            // The out argument stores each panel's collectibles container straight into the menu's
            // field.
            menu.gameOver = EndPanel("gameOver", root, out menu.gameOverCollectiblesContainer);
            menu.gameWon = EndPanel("gameWon", root, out menu.gameWonCollectiblesContainer);
        }

        static GameObject Panel(string name, GameObject parent)
        {
            GameObject panel = Make.Ui(name, parent.transform);
            Make.Image("panel", panel.transform);
            panel.SetActive(false);
            return panel;
        }

        /// <summary>The game-over or win panel: the score, the run's materials and an exit button.</summary>
        static GameObject EndPanel(string name, GameObject root, out GameObject collectibles)
        {
            // Child names come from the prefix: "gameOver" gives gameOverPanel, gameOverScore and
            // gameOverCollectibles.
            GameObject panel = Panel(name + "Panel", root);
            TextMeshProUGUI score = Make.Text(name + "Score", panel.transform);
            score.gameObject.AddComponent<gameOverScore>().myGameManager = gm;
            score.gameObject.AddComponent<UIColor>().myGameManager = gm;
            collectibles = Make.Ui(name + "Collectibles", panel.transform);
            // Capitalises the first letter, so "gameWon" becomes "GameWon" and the button is named
            // buttonExitGameWon. An empty name would throw on name[0].
            string suffix = char.ToUpperInvariant(name[0]) + name.Substring(1);
            buttons exit = Menus.Button("buttonExit" + suffix, panel.transform);
            exit.GetComponent<Button>().onClick.AddListener(exit.buttonExit);
            Menus.Focus(panel, exit.gameObject);
            return panel;
        }

        /// <summary>A material in the end panels' lists: its image, child(0) its amount.</summary>
        static GameObject CollectiblesOverview => Assets.Cached("level.collectiblesOverview", () =>
        {
            GameObject go = Assets.Prefab("collectiblesOverview");
            go.AddComponent<RectTransform>();
            go.AddComponent<Image>();
            // Components are not children, so this text is child(0), the amount slot of the
            // template.
            Make.Text("amount", go.transform);
            return go;
        });

        /// <summary>The cheats console: typing C H E A T S shows cheatConsole with its input field.</summary>
        static void Cheats()
        {
            GameObject go = Make.Ui("cheats");
            var cheat = go.AddComponent<cheats>();
            cheat.myGameManager = gm;
            cheat.input = Make.Ui("cheatConsole", go.transform);
            // The input field sits under cheatConsole, so hiding the console also hides the field.
            cheat.inputField = Make.Ui("cheatInput", cheat.input.transform);
            cheat.inputFieldText = cheat.inputField.AddComponent<TMP_InputField>();
            cheat.input.SetActive(false);
        }

        /// <summary>The loot panel (starts active; lootUI registers and hides it) with its three cards.</summary>
        static void LootPanel()
        {
            GameObject panel = Make.Ui("lootPanel");
            var loot = panel.AddComponent<lootUI>();
            loot.myGameManager = gm;
            // Exactly three cards are made, and the array length is fixed to match.
            loot.buttons = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                // i + 1 gives the names lootButton1 to lootButton3.
                GameObject card = Make.Image("lootButton" + (i + 1), panel.transform).gameObject;
                card.AddComponent<Outline>();
                var close = card.AddComponent<closeLootUI>();
                close.myGameManager = gm;
                Make.Text("name", card.transform);
                Make.Text("info", card.transform);
                Make.Text("stats", card.transform);
                // Clicking a card calls close on that card's own closeLootUI.
                card.AddComponent<Button>().onClick.AddListener(close.close);
                loot.buttons[i] = card;
            }
            // The first card gets the initial selection. The panel is not deactivated here, unlike
            // the others.
            Menus.Focus(panel, loot.buttons[0]);
        }
    }
}
