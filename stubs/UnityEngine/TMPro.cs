// A stand-in for TextMesh Pro (Unity's text package), not the package: texts, a dropdown and an input
// field as the data the scripts write and read.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : Graphic
    {
        string content = "";

        public virtual string text { get => content; set => content = value; }

        /// <summary>The colour's alpha.</summary>
        public float alpha
        {
            get => color.a;
            set
            {
                Color c = color;
                c.a = value;
                color = c;
            }
        }
    }

    public class TextMeshProUGUI : TMP_Text { }

    /// <summary>Setting a new value invokes onValueChanged, as in Unity.</summary>
    public class TMP_Dropdown : Selectable
    {
        [Serializable]
        public class DropdownEvent : UnityEvent<int> { }

        int current;

        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

        public int value
        {
            get => current;
            set
            {
                if (current == value) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class TMP_InputField : Selectable
    {
        public string text { get; set; } = "";
    }
}
