using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The scene "MainMenu": the managers, the EventSystem, the camera and the menus, wired as the
    /// scripts expect. Panels not shown at start are inactive; the loading screen starts active and
    /// hides itself. Names the tests use (Host.Named finds the active one):
    /// buttons of MainMenuPanel: Play, Loadout, Unlock, Depot, Scores, Settings, Quit; GameVersion,
    /// LoadingScreen > LoadingBar, Cursor, Main Camera;
    /// LoadoutMenu: LoadoutWeapon, LoadoutActiveItem, LoadoutClass, LoadoutGloves, LoadoutBoots,
    /// LoadoutEquipment, LoadoutBack; LoadoutOverlay: OverlayTitle, OverlayList (> OverlayListContent
    /// of ListButton(Clone) rows), OverlayDetail, OverlayBack;
    /// UnlockMenu: UnlockWeapon, UnlockActiveItem, UnlockClass, UnlockGloves, UnlockBoots,
    /// UnlockEquipment, UnlockMenuBack; UnlockLoadout: UnlockTitle, UnlockList (> UnlockListContent
    /// of UnlockListButton(Clone) rows), UnlockMats (MatsButton(Clone) rows), UnlockItem, UnlockText,
    /// UnlockBack;
    /// DepotPanel: DepotFunds, DepotList (> DepotListContent of MatsButton(Clone) rows), DepotBack;
    /// CollectibleDetail: DetailImage, DetailTitle, DetailAmount, DetailPriceBuy, DetailPriceSell,
    /// DetailFunds, DetailError, Buy, Sell, DetailBack;
    /// ScoresPanel: TotalValue, ExtractedValue, ShotsValue, EnemiesValue, ScoreBoard (ScoreRow1-10:
    /// Rank, Name, Score), ScoresBack;
    /// SettingsPanel: MusicSlider, SoundSlider, FOVSlider (with the texts MusicValue, SoundValue,
    /// FOVValue), UIColorDropdown, ScreenDropdown, AimModeDropdown, JumpModeDropdown, SettingsBack;
    /// DropdownSample (active, a TextMesh Pro demo): SampleText, SampleDropdown,
    /// SamplePlaceholderDropdown, SampleButton.
    /// </summary>
    public static class MainMenu
    {
        static gameManager gm => Assets.gm;

        public static void Build()
        {
            Managers.Create();
            Make.Go("EventSystem").AddComponent<EventSystem>();
            GameObject camera = Make.Go("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.AddComponent<cameraFOV>().myGameManager = gm;

            Transform canvas = Make.Ui("Canvas").transform;
            Make.Go("ControllerDetection", canvas).AddComponent<detectControllerConnection>().myGameManager = gm;
            Make.Go("ScreenMode", canvas).AddComponent<screenMode>().myGameManager = gm;
            Menus.Cursor(canvas);
            Make.Text("GameVersion", canvas).gameObject.AddComponent<gameVersion>().myGameManager = gm;

            GameObject main = Make.Ui("MainMenuPanel", canvas);
            GameObject loading = LoadingScreen(canvas);
            GameObject loadoutMenu = Panel("LoadoutMenu", canvas);
            GameObject overlay = Panel("LoadoutOverlay", canvas);
            GameObject unlockMenu = Panel("UnlockMenu", canvas);
            GameObject unlock = Panel("UnlockLoadout", canvas);
            GameObject depot = Panel("DepotPanel", canvas);
            GameObject detail = Panel("CollectibleDetail", canvas);
            GameObject scores = Panel("ScoresPanel", canvas);
            GameObject settings = Panel("SettingsPanel", canvas);

            // Panels are filled parents first: a back button that shows its parent panel runs its
            // Cancel check after the parent's own back button, so one press goes back one step.
            buttons play = Menus.Button("Play", main.transform, main, loading);
            play.GetComponent<Button>().onClick.AddListener(play.buttonPlay);
            play.GetComponent<Button>().onClick.AddListener(play.toggleActive);
            buttons loadout = Menus.Button("Loadout", main.transform, main, loadoutMenu);
            loadout.GetComponent<Button>().onClick.AddListener(loadout.toggleActive);
            loadout.GetComponent<Button>().onClick.AddListener(loadout.loadOutMenuText);
            foreach ((string name, GameObject panel) in new[] { ("Unlock", unlockMenu), ("Depot", depot), ("Scores", scores), ("Settings", settings) })
            {
                buttons open = Menus.Button(name, main.transform, main, panel);
                open.GetComponent<Button>().onClick.AddListener(open.toggleActive);
            }
            buttons quit = Menus.Button("Quit", main.transform);
            quit.GetComponent<Button>().onClick.AddListener(quit.buttonQuit);
            Menus.Focus(main, play.gameObject);

            LoadoutMenu(loadoutMenu, main, overlay);
            LoadoutOverlay(overlay, loadoutMenu);
            UnlockMenu(unlockMenu, main, unlock);
            unlockLoadout unlocking = UnlockLoadout(unlock, unlockMenu, detail);
            depotCollectible depotList = Depot(depot, main, detail);
            unlocking.collectibleDetailBack = depotList.collectibleDetailBack = CollectibleDetail(detail);
            Scores(scores, main);
            Settings(settings, main);
            DropdownDemo(canvas);
        }

        /// <summary>A menu panel, hidden until a button shows it.</summary>
        static GameObject Panel(string name, Transform parent)
        {
            GameObject panel = Make.Ui(name, parent);
            panel.SetActive(false);
            return panel;
        }

        /// <summary>A scrolled list (ScrollRect + ScrollRectAutoScroll); returns its content.</summary>
        static GameObject ScrollList(string name, Transform parent)
        {
            GameObject list = Make.Ui(name, parent);
            GameObject content = Make.Ui(name + "Content", list.transform);
            list.AddComponent<ScrollRect>().content = content.GetComponent<RectTransform>();
            list.AddComponent<ScrollRectAutoScroll>();
            return content;
        }

        /// <summary>Starts active (its first enable is skipped, Start hides it); shown again, it loads the level.</summary>
        static GameObject LoadingScreen(Transform canvas)
        {
            GameObject go = Make.Ui("LoadingScreen", canvas);
            loadingScreen screen = go.AddComponent<loadingScreen>();
            screen.myGameManager = gm;
            screen.loadingBar = Make.Ui("LoadingBar", go.transform);
            screen.logo = Make.Image("Logo", go.transform).gameObject;
            return go;
        }

        static void LoadoutMenu(GameObject panel, GameObject main, GameObject overlay)
        {
            loadoutMenu menu = panel.AddComponent<loadoutMenu>();
            menu.myGameManager = gm;
            GameObject Category(string name, string category)
            {
                buttons open = Menus.Button("Loadout" + name, panel.transform, panel, overlay);
                open.GetComponent<Button>().onClick.AddListener(open.toggleActive);
                open.GetComponent<Button>().onClick.AddListener(() => open.loadOutStatOverlay(category));
                return open.gameObject;
            }
            menu.weaponButton = Category("Weapon", "weapon");
            menu.activeItemButton = Category("ActiveItem", "activeItem");
            menu.classButton = Category("Class", "class");
            menu.glovesButton = Category("Gloves", "gloves");
            menu.bootsButton = Category("Boots", "boots");
            menu.equipmentButton = Category("Equipment", "equipment");
            Menus.Back("LoadoutBack", panel, main);
            Menus.Focus(panel, menu.weaponButton);
        }

        static void LoadoutOverlay(GameObject panel, GameObject loadoutMenu)
        {
            loadoutOverlay overlay = panel.AddComponent<loadoutOverlay>();
            overlay.myGameManager = gm;
            overlay.title = Make.Text("OverlayTitle", panel.transform).gameObject;
            overlay.listContent = ScrollList("OverlayList", panel.transform);
            overlay.listScrollRect = overlay.listContent.transform.parent.gameObject;
            // Each choice is saved at once: the depot reloads the saved loadout when it opens.
            overlay.listButton = ListButton("ListButton", item => item.selectThisItem, item => gm.SaveLoadout);
            overlay.detailText = Make.Text("OverlayDetail", panel.transform).gameObject;
            Menus.Focus(panel);
            buttons back = Menus.Back("OverlayBack", panel, loadoutMenu);
            back.GetComponent<Button>().onClick.AddListener(back.loadOutMenuText);
        }

        /// <summary>A list entry prefab (menuItems): child 0 name, child 1 info; a click calls each click(entry) in turn.</summary>
        static GameObject ListButton(string name, params System.Func<menuItems, UnityEngine.Events.UnityAction>[] clicks) => Assets.Cached(name, () =>
        {
            GameObject go = Assets.Prefab(name);
            go.AddComponent<RectTransform>();
            go.AddComponent<Image>();
            Make.Text("Name", go.transform);
            Make.Text("Info", go.transform);
            menuItems item = go.AddComponent<menuItems>();
            item.myGameManager = gm;
            Button button = go.AddComponent<Button>();
            foreach (var click in clicks) button.onClick.AddListener(click(item));
            return go;
        });

        /// <summary>
        /// A material row prefab (collectibleItems) for the depot and the unlock costs: child 0 name;
        /// child 1 with amount and price texts; child 2 the image.
        /// </summary>
        static GameObject MatsButton => Assets.Cached("MatsButton", () =>
        {
            GameObject go = Assets.Prefab("MatsButton");
            go.AddComponent<RectTransform>();
            go.AddComponent<Image>();
            go.AddComponent<Button>();
            go.AddComponent<collectibleItems>();
            Make.Text("Name", go.transform);
            Transform values = Make.Ui("Values", go.transform).transform;
            Make.Text("Amount", values);
            Make.Text("Price", values);
            Make.Image("Icon", go.transform);
            return go;
        });

        static void UnlockMenu(GameObject panel, GameObject main, GameObject unlock)
        {
            GameObject first = null;
            foreach ((string name, string category) in new[] { ("Weapon", "weapon"), ("ActiveItem", "activeItem"), ("Class", "class"), ("Gloves", "gloves"), ("Boots", "boots"), ("Equipment", "equipment") })
            {
                buttons open = Menus.Button("Unlock" + name, panel.transform, panel, unlock);
                open.GetComponent<Button>().onClick.AddListener(open.toggleActive);
                open.GetComponent<Button>().onClick.AddListener(() => open.loadUnlockableItems(category));
                first = first ?? open.gameObject;
            }
            Menus.Back("UnlockMenuBack", panel, main);
            Menus.Focus(panel, first);
        }

        static unlockLoadout UnlockLoadout(GameObject panel, GameObject unlockMenu, GameObject detail)
        {
            unlockLoadout unlock = panel.AddComponent<unlockLoadout>();
            unlock.myGameManager = gm;
            unlock.title = Make.Text("UnlockTitle", panel.transform).gameObject;
            unlock.listContent = ScrollList("UnlockList", panel.transform);
            unlock.listScrollRect = unlock.listContent.transform.parent.gameObject;
            unlock.listButton = ListButton("UnlockListButton", item => item.selectThisUnlockLoadout);
            unlock.matsContent = Make.Ui("UnlockMats", panel.transform);
            unlock.matsButton = MatsButton;
            unlock.unlockButton = Menus.Button("UnlockItem", panel.transform).gameObject;
            unlock.unlockText = Make.Text("UnlockText", panel.transform, "Not enough materials").gameObject;
            unlock.backButton = Menus.Back("UnlockBack", panel, unlockMenu).gameObject;
            unlock.collectibleDetail = detail;
            Menus.Focus(panel);
            return unlock;
        }

        static depotCollectible Depot(GameObject panel, GameObject main, GameObject detail)
        {
            depotCollectible depot = panel.AddComponent<depotCollectible>();
            depot.myGameManager = gm;
            depot.funds = Make.Text("DepotFunds", panel.transform).gameObject;
            depot.listContent = ScrollList("DepotList", panel.transform);
            depot.spawnButton = MatsButton;
            depot.collectibleDetail = detail;
            Menus.Back("DepotBack", panel, main);
            Menus.Focus(panel);
            return depot;
        }

        /// <summary>
        /// The material detail shared by the depot and the unlock panel, which point its back button
        /// (returned) at themselves.
        /// </summary>
        static GameObject CollectibleDetail(GameObject panel)
        {
            collectibleDetail detail = panel.AddComponent<collectibleDetail>();
            detail.myGameManager = gm;
            detail.img = Make.Image("DetailImage", panel.transform).gameObject;
            detail.title = Make.Text("DetailTitle", panel.transform).gameObject;
            detail.amount = Make.Text("DetailAmount", panel.transform).gameObject;
            detail.pricebuy = Make.Text("DetailPriceBuy", panel.transform).gameObject;
            detail.pricesell = Make.Text("DetailPriceSell", panel.transform).gameObject;
            detail.funds = Make.Text("DetailFunds", panel.transform).gameObject;
            detail.error = Make.Text("DetailError", panel.transform).gameObject;
            buttons buy = Menus.Button("Buy", panel.transform);
            buy.GetComponent<Button>().onClick.AddListener(detail.buyCollectible);
            Menus.Button("Sell", panel.transform).GetComponent<Button>().onClick.AddListener(detail.sellCollectible);
            Menus.Focus(panel, buy.gameObject);
            return Menus.Back("DetailBack", panel, null).gameObject;
        }

        static void Scores(GameObject panel, GameObject main)
        {
            scoreMenu menu = panel.AddComponent<scoreMenu>();
            menu.myGameManager = gm;
            menu.totalValue = Make.Text("TotalValue", panel.transform).gameObject;
            menu.extractedValue = Make.Text("ExtractedValue", panel.transform).gameObject;
            menu.shotsValue = Make.Text("ShotsValue", panel.transform).gameObject;
            menu.enemiesValue = Make.Text("EnemiesValue", panel.transform).gameObject;
            menu.scoreBoard = Make.Ui("ScoreBoard", panel.transform);
            for (int i = 1; i <= 10; i++)
            {
                Transform row = Make.Ui("ScoreRow" + i, menu.scoreBoard.transform).transform;
                Make.Text("Rank", row, i + ".");
                Make.Text("Name", row);
                Make.Text("Score", row);
            }
            Menus.Focus(panel, Menus.Back("ScoresBack", panel, main).gameObject);
        }

        /// <summary>The settings: three sliders and four dropdowns, each saving at once.</summary>
        static void Settings(GameObject panel, GameObject main)
        {
            GameObject music = Menus.Settings(panel);
            Menus.Back("SettingsBack", panel, main);
            Menus.Focus(panel, music);
        }

        /// <summary>TextMesh Pro's dropdown demo: its serialized fields set as the inspector would.</summary>
        static void DropdownDemo(Transform canvas)
        {
            GameObject panel = Make.Ui("DropdownSample", canvas);
            DropdownSample sample = panel.AddComponent<DropdownSample>();
            TMP_Dropdown plain = Make.Ui("SampleDropdown", panel.transform).AddComponent<TMP_Dropdown>();
            TMP_Dropdown placeholder = Make.Ui("SamplePlaceholderDropdown", panel.transform).AddComponent<TMP_Dropdown>();
            placeholder.value = -1;
            Menus.SetField(sample, "text", Make.Text("SampleText", panel.transform));
            Menus.SetField(sample, "dropdownWithoutPlaceholder", plain);
            Menus.SetField(sample, "dropdownWithPlaceholder", placeholder);
            GameObject button = Make.Ui("SampleButton", panel.transform);
            button.AddComponent<Image>();
            Make.Text("Label", button.transform, "Submit");
            button.AddComponent<Button>().onClick.AddListener(sample.OnButtonClick);
        }
    }
}
