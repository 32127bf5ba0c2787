using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>The UI pieces both scenes have: menu buttons, focus, the settings controls, the cursor.</summary>
    public static class Menus
    {
        static gameManager gm => Assets.gm;

        /// <summary>A menu button (buttons) with its label as child 0; hide/show for toggleActive.</summary>
        public static buttons Button(string name, Transform parent, GameObject hide = null, GameObject show = null, bool cancel = false)
        {
            GameObject go = Make.Ui(name, parent);
            go.AddComponent<Image>();
            go.AddComponent<Button>();
            Make.Text("Label", go.transform, name);
            buttons button = go.AddComponent<buttons>();
            button.myGameManager = gm;
            button.hideObject = hide;
            button.showObject = show;
            button.bCancelButton = cancel;
            return button;
        }

        /// <summary>A back button: a click or Cancel hides panel and shows the previous one.</summary>
        public static buttons Back(string name, GameObject panel, GameObject previous)
        {
            buttons back = Button(name, panel.transform, panel, previous, true);
            back.GetComponent<Button>().onClick.AddListener(back.toggleActive);
            return back;
        }

        /// <summary>setSelectedGameObject: focuses selected when the panel shows or a controller connects.</summary>
        public static void Focus(GameObject panel, GameObject selected = null)
        {
            setSelectedGameObject focus = panel.AddComponent<setSelectedGameObject>();
            focus.myGameManager = gm;
            focus.selectedObject = selected;
        }

        /// <summary>
        /// The settings controls: three sliders (MusicSlider, SoundSlider, FOVSlider) and four
        /// dropdowns (UIColorDropdown, ScreenDropdown, AimModeDropdown, JumpModeDropdown), each
        /// saving at once; player, where there is one, redraws its HP bar in the new colour.
        /// Returns the first slider.
        /// </summary>
        public static GameObject Settings(GameObject panel, GameObject player = null)
        {
            GameObject AddSlider(string type, System.Action<slider> changed)
            {
                GameObject go = Make.Ui(type + "Slider", panel.transform);
                Slider control = go.AddComponent<Slider>();
                slider setting = go.AddComponent<slider>();
                setting.myGameManager = gm;
                setting.type = type;
                setting.textObject = Make.Text(type + "Value", go.transform).gameObject;
                control.onValueChanged.AddListener(value => changed(setting));
                return go;
            }
            void AddDropdown(string type, System.Action<dropdown> changed)
            {
                GameObject go = Make.Ui(type + "Dropdown", panel.transform);
                TMP_Dropdown control = go.AddComponent<TMP_Dropdown>();
                dropdown setting = go.AddComponent<dropdown>();
                setting.myGameManager = gm;
                setting.type = type;
                setting.player = player;
                control.onValueChanged.AddListener(value => changed(setting));
            }
            GameObject music = AddSlider("Music", s => s.sliderMusic());
            AddSlider("Sound", s => s.sliderSound());
            AddSlider("FOV", s => s.sliderFOV());
            AddDropdown("UIColor", d => d.setUIColor());
            AddDropdown("Screen", d => d.setScreen());
            AddDropdown("AimMode", d => d.setAimMode());
            AddDropdown("JumpMode", d => d.setJumpMode());
            return music;
        }

        /// <summary>The hardware cursor (cursor): blank default and loading textures, yellow and green sets.</summary>
        public static void Cursor(Transform parent)
        {
            cursor pointer = Make.Go("Cursor", parent).AddComponent<cursor>();
            pointer.myGameManager = gm;
            pointer.cursorDefault = Make.BlankTexture("cursorDefault");
            pointer.cursorDefaultGreen = Make.BlankTexture("cursorDefaultGreen");
            pointer.cursorLoading = new Texture2D[4];
            pointer.cursorLoadingGreen = new Texture2D[4];
            for (int i = 0; i < 4; i++)
            {
                pointer.cursorLoading[i] = Make.BlankTexture("cursorLoading" + i);
                pointer.cursorLoadingGreen[i] = Make.BlankTexture("cursorLoadingGreen" + i);
            }
        }

        /// <summary>Sets a private [SerializeField] as the scene file would.</summary>
        public static void SetField(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }
    }
}
