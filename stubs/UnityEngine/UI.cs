// A stand-in for the Unity engine's UI, events and EventSystem, not the engine: the data the scripts
// write and read, UnityEvents, and the selection that SetSelectedGameObject moves. Each frame the
// EventSystem hands on the player's input: Submit and the Vertical / Horizontal steps to the
// selection (moving it among its siblings, in order), and the pointer the host sets with
// Input.SetPointer (enter, exit, down, a click on release) to the UI objects under it.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        Color colorValue = Color.white;

        public virtual Color color { get => colorValue; set => colorValue = value; }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class RawImage : Graphic
    {
        public Rect uvRect { get; set; } = new Rect(new Vector2(0, 0), new Vector2(1, 1));
    }

    public class Shadow : Behaviour
    {
        public Color effectColor { get; set; } = new Color(0, 0, 0, 0.5f);
    }

    public class Outline : Shadow { }

    public class Selectable : Behaviour { }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    /// <summary>Setting a new value invokes onValueChanged, as in Unity.</summary>
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        float current;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public virtual float value
        {
            get => current;
            set
            {
                // Unlike Unity, which clamps a new value to minValue and maxValue (0 to 1 by
                // default) before comparing, this stub stores any float as given.
                if (current == value) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content { get; set; }
        public Vector2 normalizedPosition { get; set; }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        /// <summary>
        /// The event system argument is dropped here, while Unity's BaseEventData keeps it.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
    public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }

    /// <summary>Holds the selection and hands on the player's input; the enabled one is current.</summary>
    public class EventSystem : Behaviour
    {
        GameObject selected, hovered, pressedOn;

        public static EventSystem current { get; set; }

        public GameObject currentSelectedGameObject => selected;

        /// <summary>OnDeselect to the object that had the selection, OnSelect to the new one.</summary>
        public void SetSelectedGameObject(GameObject selection)
        {
            if (selected == selection) return;
            GameObject previous = selected;
            selected = selection;
            if (previous) Notify<IDeselectHandler>(previous, handler => handler.OnDeselect(new BaseEventData(this)));
            if (selection) Notify<ISelectHandler>(selection, handler => handler.OnSelect(new BaseEventData(this)));
        }

        static void Notify<T>(GameObject go, Action<T> send)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component component in go.components.ToArray())
            {
                if (component is T handler && component is Behaviour behaviour && behaviour.enabled) send(handler);
            }
        }

        void Update()
        {
            if (selected && selected.activeInHierarchy)
            {
                if (Input.GetButtonDown("Submit"))
                {
                    Notify<ISubmitHandler>(selected, handler => handler.OnSubmit(new BaseEventData(this)));
                    // Unity's Button raises onClick from its own OnSubmit; here Button has no
                    // submit handler, so Update invokes onClick itself.
                    selected.GetComponent<UI.Button>()?.onClick.Invoke();
                }
                float step = Input.GetButtonDown("Vertical") ? -Input.GetAxisRaw("Vertical") : Input.GetButtonDown("Horizontal") ? Input.GetAxisRaw("Horizontal") : 0;
                Transform parent = selected.transform.parent;
                if (step != 0 && parent != null)
                {
                    // Navigation here moves by sibling order to the next enabled Selectable in
                    // that direction, while Unity's automatic navigation picks by on-screen
                    // position.
                    int i = parent.children.IndexOf(selected.transform);
                    for (i += Math.Sign(step); i >= 0 && i < parent.childCount; i += Math.Sign(step))
                    {
                        GameObject next = parent.GetChild(i).gameObject;
                        UI.Selectable selectable = next.GetComponent<UI.Selectable>();
                        if (next.activeInHierarchy && selectable != null && selectable.enabled)
                        {
                            SetSelectedGameObject(next);
                            break;
                        }
                    }
                }
            }

            GameObject over = Input.pointerOver;
            if (over != hovered)
            {
                // Exit goes up from the old object to where the new one is under, enter likewise.
                for (Transform t = hovered ? hovered.transform : null; t != null && !(over && Under(over.transform, t)); t = t.parent)
                    Notify<IPointerExitHandler>(t.gameObject, handler => handler.OnPointerExit(new PointerEventData(this)));
                for (Transform t = over ? over.transform : null; t != null && !(hovered && Under(hovered.transform, t)); t = t.parent)
                    Notify<IPointerEnterHandler>(t.gameObject, handler => handler.OnPointerEnter(new PointerEventData(this)));
                hovered = over;
            }
            if (Input.GetButtonDown(Input.pointerButton) && over && over.activeInHierarchy)
            {
                pressedOn = over;
                Notify<IPointerDownHandler>(over, handler => handler.OnPointerDown(new PointerEventData(this)));
                if (over.GetComponent<UI.Selectable>() != null) SetSelectedGameObject(over);
            }
            if (Input.GetButtonUp(Input.pointerButton) && over && over == pressedOn && over.activeInHierarchy)
                over.GetComponent<UI.Button>()?.onClick.Invoke();
        }

        static bool Under(Transform t, Transform ancestor)
        {
            for (; t != null; t = t.parent)
            {
                if (t == ancestor) return true;
            }
            return false;
        }

        /// <summary>
        /// In this stub, the system enabled last becomes current and disabling it leaves current
        /// null; in Unity, the earliest enabled system stays current, and disabling it hands
        /// current on to another.
        /// </summary>
        void OnEnable() => current = this;

        void OnDisable()
        {
            if (current == this) current = null;
        }
    }
}
