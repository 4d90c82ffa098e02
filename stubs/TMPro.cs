// Stand-in for TextMesh Pro (TMPro): text components that hold their text, and the dropdown.
using System;
using UnityEngine;
using UnityEngine.Events;

namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.Graphic
    {
        string t = "";
        public string text { get { return t; } set { if (t == value) return; t = value; Changed(value); } }
    }
    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_InputField : UnityEngine.UI.Selectable
    {
        /// <summary>
        /// A plain field here; in TextMesh Pro, setting text also raises onValueChanged.
        /// </summary>
        public string text = "";
    }

    public class TMP_Dropdown : UnityEngine.UI.Selectable
    {
        [Serializable] public class DropdownEvent : UnityEvent<int> { }
        int v;
        public DropdownEvent onValueChanged = new DropdownEvent();
        public int value
        {
            get { return v; }
            set { if (v == value) return; v = value; onValueChanged.Invoke(v); }
        }
    }
}
