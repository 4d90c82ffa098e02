// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, RectTransform): the components the
// game's scripts read and write, holding their values; Button.onClick runs its listeners when the
// start taps the button. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta = new Vector2(100, 100);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T>(T arg);

    [Serializable]
    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction a) { calls.Add(a); }
        /// <summary>
        /// Clears every listener; Unity's version leaves persistent, Inspector-set listeners in
        /// place.
        /// </summary>
        public void RemoveAllListeners() { calls.Clear(); }
        public void Invoke() { foreach (var a in calls.ToArray()) a(); }
    }
    [Serializable]
    public class UnityEvent<T>
    {
        List<UnityAction<T>> calls = new List<UnityAction<T>>();
        public void AddListener(UnityAction<T> a) { calls.Add(a); }
        public void Invoke(T v) { foreach (var a in calls.ToArray()) a(v); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        /// <summary>For the start: called with each text whose text changes, and each fill or slider
        /// whose value changes (as a percentage).</summary>
        public static System.Action<Component, string> TextChanged;
        internal void Changed(string text) { TextChanged?.Invoke(this, text); }
        internal static string Percent(float v) { return Mathf.RoundToInt(v * 100) + "%"; }
        /// <summary>
        /// Null for a transform that is not a RectTransform; Unity's Graphic always has one.
        /// </summary>
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }
    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1f;
        public float fillAmount { get { return fill; } set { float n = Mathf.Clamp(value, 0f, 1f); if (n == fill) return; fill = n; Changed(Percent(n)); } }
        public float alphaHitTestMinimumThreshold;
    }
    public class Text : Graphic
    {
        string t = "";
        public string text { get { return t; } set { if (t == value) return; t = value; Changed(value); } }
    }
    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }
    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        float v;
        public SliderEvent onValueChanged = new SliderEvent();
        public float value
        {
            get { return v; }
            // Clamped to 0..1 here; Unity's Slider clamps to its minValue and maxValue, which
            // default to 0 and 1.
            set { float n = Mathf.Clamp(value, 0f, 1f); if (n == v) return; v = n; Graphic.TextChanged?.Invoke(this, Graphic.Percent(n)); onValueChanged.Invoke(v); }
        }
    }
    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        bool on = true;
        public ToggleEvent onValueChanged = new ToggleEvent();
        public bool isOn
        {
            get { return on; }
            set { if (on == value) return; on = value; onValueChanged.Invoke(on); }
        }
    }
}
