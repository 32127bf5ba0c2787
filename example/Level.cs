using System.Reflection;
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
    /// buttonExit; settingsPanel with musicSlider, soundSlider, fovSlider, uiColorDropdown,
    /// screenDropdown, aimModeDropdown, jumpModeDropdown, buttonSettingsBack; gameOverPanel with
    /// gameOverScore, gameOverCollectibles, buttonExitGameOver; gameWonPanel with gameWonScore,
    /// gameWonCollectibles, buttonExitGameWon), "cheats" (cheatConsole, cheatInput), "background",
    /// "cursor", "controllerDetection", "lootPanel" (lootButton1..3), "LevelManager".
    /// </summary>
    public static class Level
    {
        static gameManager gm => Assets.gm;

        public static void Build()
        {
            Make.Go("EventSystem").AddComponent<EventSystem>();
            LoadingScreen();
            GameObject player = Player.Create(5, 0);
            Background(player);
            Hud();
            Menu(player);
            Cheats();
            LootPanel();
            Make.Go("controllerDetection").AddComponent<detectControllerConnection>().myGameManager = gm;
            Cursor();

            var level = Make.Go("LevelManager").AddComponent<LevelManager>();
            level.myGameManager = gm;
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
            screen.tag = "LoadingBar";
            var loading = screen.AddComponent<loadingScreen>();
            loading.myGameManager = gm;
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
            colors.bg1 = Layer(root, player, "bg1", 0.002f, false);
            colors.bg2 = Layer(root, player, "bg2", 0.004f, false);
            colors.clouds1 = Layer(root, player, "clouds1", 0.001f, true);
            colors.clouds2 = Layer(root, player, "clouds2", 0.002f, true);
        }

        static GameObject Layer(GameObject root, GameObject player, string name, float speed, bool floating)
        {
            GameObject layer = Make.Ui(name, root.transform);
            layer.AddComponent<RawImage>();
            var scroll = layer.AddComponent<scrollBGIMG>();
            scroll.myGameManager = gm;
            scroll.player = player;
            Serialized(scroll, "x", speed);
            Serialized(scroll, "floating", floating);
            return layer;
        }

        /// <summary>Score, tooltip and the stats overview shown while Stats is held.</summary>
        static void Hud()
        {
            GameObject hud = Make.Ui("HUD");
            TextMeshProUGUI score = Make.Text("score", hud.transform);
            score.gameObject.AddComponent<score>().myGameManager = gm;
            score.gameObject.AddComponent<UIColor>().myGameManager = gm;
            Make.Text("tooltip", hud.transform).gameObject.AddComponent<tooltip>().myGameManager = gm;

            GameObject panel = Make.Ui("statsOverview", hud.transform);
            var overview = panel.AddComponent<statsOverview>();
            overview.myGameManager = gm;
            overview.textLeft = Make.Text("statsLeft", panel.transform);
            overview.textRight = Make.Text("statsRight", panel.transform);
            panel.SetActive(false);
            Make.Go("statsToggle", hud.transform).AddComponent<toggleStatsOverview>().statsOverview = panel;
        }

        /// <summary>The in-game menu: pause (resume, settings, exit), settings, game over and win panels.</summary>
        static void Menu(GameObject player)
        {
            GameObject root = Make.Ui("ingameMenu");
            var menu = root.AddComponent<ingameMenu>();
            menu.myGameManager = gm;

            menu.menuObject = Panel("pauseMenu", root);
            menu.settingsObject = Panel("settingsPanel", root);
            GameObject resume = Button("buttonResume", menu.menuObject, "Resume", b => b.buttonResume);
            resume.GetComponent<buttons>().hideObject = menu.menuObject;
            GameObject settings = Button("buttonSettings", menu.menuObject, "Settings", b => b.toggleActive);
            settings.GetComponent<buttons>().hideObject = menu.menuObject;
            settings.GetComponent<buttons>().showObject = menu.settingsObject;
            Button("buttonExit", menu.menuObject, "Exit", b => b.buttonExit);
            Focus(menu.menuObject, resume);

            Slider(menu.settingsObject, "musicSlider", "Music", s => s.sliderMusic);
            Slider(menu.settingsObject, "soundSlider", "Sound", s => s.sliderSound);
            Slider(menu.settingsObject, "fovSlider", "FOV", s => s.sliderFOV);
            Dropdown(menu.settingsObject, "uiColorDropdown", "UIColor", d => d.setUIColor).player = player;
            Dropdown(menu.settingsObject, "screenDropdown", "Screen", d => d.setScreen);
            Dropdown(menu.settingsObject, "aimModeDropdown", "AimMode", d => d.setAimMode);
            Dropdown(menu.settingsObject, "jumpModeDropdown", "JumpMode", d => d.setJumpMode);
            GameObject back = Button("buttonSettingsBack", menu.settingsObject, "Back", b => b.toggleActive);
            back.GetComponent<buttons>().hideObject = menu.settingsObject;
            back.GetComponent<buttons>().showObject = menu.menuObject;
            Focus(menu.settingsObject, back);

            menu.collectiblesOverview = CollectiblesOverview;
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
            GameObject panel = Panel(name + "Panel", root);
            TextMeshProUGUI score = Make.Text(name + "Score", panel.transform);
            score.gameObject.AddComponent<gameOverScore>().myGameManager = gm;
            score.gameObject.AddComponent<UIColor>().myGameManager = gm;
            collectibles = Make.Ui(name + "Collectibles", panel.transform);
            string suffix = char.ToUpperInvariant(name[0]) + name.Substring(1);
            Focus(panel, Button("buttonExit" + suffix, panel, "Exit", b => b.buttonExit));
            return panel;
        }

        /// <summary>A material in the end panels' lists: its image, child(0) its amount.</summary>
        static GameObject CollectiblesOverview => Assets.Cached("level.collectiblesOverview", () =>
        {
            GameObject go = Assets.Prefab("collectiblesOverview");
            go.AddComponent<RectTransform>();
            go.AddComponent<Image>();
            Make.Text("amount", go.transform);
            return go;
        });

        /// <summary>A menu button (buttons, child(0) its label) whose click calls the given handler.</summary>
        static GameObject Button(string name, GameObject parent, string label, System.Func<buttons, UnityEngine.Events.UnityAction> handler)
        {
            GameObject go = Make.Image(name, parent.transform).gameObject;
            Make.Text("label", go.transform, label);
            var button = go.AddComponent<buttons>();
            button.myGameManager = gm;
            go.AddComponent<Button>().onClick.AddListener(handler(button));
            return go;
        }

        /// <summary>Gives the panel's first button the focus whenever the panel shows.</summary>
        static void Focus(GameObject panel, GameObject first)
        {
            var focus = panel.AddComponent<setSelectedGameObject>();
            focus.myGameManager = gm;
            focus.selectedObject = first;
        }

        static void Slider(GameObject parent, string name, string type, System.Func<slider, System.Action> handler)
        {
            GameObject go = Make.Ui(name, parent.transform);
            var control = go.AddComponent<Slider>();
            var setting = go.AddComponent<slider>();
            setting.myGameManager = gm;
            setting.type = type;
            setting.textObject = Make.Text("value", go.transform).gameObject;
            System.Action call = handler(setting);
            control.onValueChanged.AddListener(_ => call());
        }

        static dropdown Dropdown(GameObject parent, string name, string type, System.Func<dropdown, System.Action> handler)
        {
            GameObject go = Make.Ui(name, parent.transform);
            var control = go.AddComponent<TMP_Dropdown>();
            var setting = go.AddComponent<dropdown>();
            setting.myGameManager = gm;
            setting.type = type;
            System.Action call = handler(setting);
            control.onValueChanged.AddListener(_ => call());
            return setting;
        }

        /// <summary>The cheats console: typing C H E A T S shows cheatConsole with its input field.</summary>
        static void Cheats()
        {
            GameObject go = Make.Ui("cheats");
            var cheat = go.AddComponent<cheats>();
            cheat.myGameManager = gm;
            cheat.input = Make.Ui("cheatConsole", go.transform);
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
            loot.buttons = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                GameObject card = Make.Image("lootButton" + (i + 1), panel.transform).gameObject;
                card.AddComponent<Outline>();
                var close = card.AddComponent<closeLootUI>();
                close.myGameManager = gm;
                Make.Text("name", card.transform);
                Make.Text("info", card.transform);
                Make.Text("stats", card.transform);
                card.AddComponent<Button>().onClick.AddListener(close.close);
                loot.buttons[i] = card;
            }
            Focus(panel, loot.buttons[0]);
        }

        /// <summary>The hardware cursor: static, or animated while reloading.</summary>
        static void Cursor()
        {
            var pointer = Make.Go("cursor").AddComponent<cursor>();
            pointer.myGameManager = gm;
            pointer.cursorDefault = Make.BlankTexture("cursor");
            pointer.cursorDefaultGreen = Make.BlankTexture("cursorGreen");
            pointer.cursorLoading = new Texture2D[4];
            pointer.cursorLoadingGreen = new Texture2D[4];
            for (int i = 0; i < 4; i++)
            {
                pointer.cursorLoading[i] = Make.BlankTexture("cursorLoading" + i);
                pointer.cursorLoadingGreen[i] = Make.BlankTexture("cursorLoadingGreen" + i);
            }
        }

        /// <summary>Sets a private [SerializeField] as the scene file would.</summary>
        static void Serialized(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }
    }
}
