using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Plays the scene from commands (wait, key, tap, hold, set) and reports each UI text whose
/// content changed since the last command, as "NAME: text" ("NAME: ...added" for a text that grew).
/// </summary>
public class Play
{
    public Scene scene;
    readonly Dictionary<Component, string> shown = new Dictionary<Component, string>();
    readonly List<(Graphic c, string text, int frame)> changes = new List<(Graphic, string, int)>();

    /// <summary>A text set more than once in a frame shows only its last value.</summary>
    void Record(Graphic c, string text)
    {
        if (!c.gameObject.activeInHierarchy) return;
        int i = changes.FindLastIndex(x => x.c == c);
        if (i >= 0 && changes[i].frame == Time.frameCount) changes.RemoveAt(i);
        changes.Add((c, text, Time.frameCount));
    }

    public IEnumerable<string> Start()
    {
        Engine.Reset();
        Graphic.TextChanged = Record;
        scene = Scene.Build();
        Engine.Step();
        return Changes();
    }

    public List<string> Do(string command)
    {
        var p = command.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string arg = p.Length > 1 ? p[1] : "";
        var output = new List<string>();
        switch (p[0])
        {
            case "wait":
                Engine.Run(Number(arg));
                break;
            case "key":
                var k = arg.Split(' ');
                var key = (KeyCode)Enum.Parse(typeof(KeyCode), k[0], true);
                Input.SetKey(key, true);
                Engine.Run(k.Length > 1 ? Number(k[1]) : Time.deltaTime);
                Input.SetKey(key, false);
                Engine.Step();
                break;
            case "tap":
                var b = Find<Button>(arg);
                if (b == null || OffScreen(b.transform)) { output.Add("no button " + arg); break; }
                if (b.interactable) b.onClick.Invoke();
                Engine.Step();
                break;
            case "hold":
                int cut = arg.LastIndexOf(' ');
                string name = cut > 0 ? arg.Substring(0, cut) : arg;
                var go = Engine.AllObjects.FirstOrDefault(g => g.name == name && g.activeInHierarchy && g.GetComponent<IPointerDownHandler>() != null);
                if (go == null) { output.Add("nothing to hold: " + name); break; }
                var e = new PointerEventData();
                foreach (var h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(e);
                Engine.Run(cut > 0 ? Number(arg.Substring(cut + 1)) : 1f);
                foreach (var h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(e);
                Engine.Step();
                break;
            case "set":
                var s = arg.Split(' ', 2);
                if (!Set(s[0], s.Length > 1 ? s[1] : "")) output.Add("nothing to set: " + s[0]);
                Engine.Step();
                break;
            default:
                output.Add("commands: wait S | key K S | tap NAME | hold NAME S | set NAME VALUE | quit");
                break;
        }
        output.AddRange(Changes());
        return output;
    }

    /// <summary>Inside a panel moved to its closed place, off the screen.</summary>
    static bool OffScreen(Transform t)
    {
        for (; t != null; t = t.parent)
            if (t is RectTransform r && Mathf.Abs(r.anchoredPosition.x) >= 1000) return true;
        return false;
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static T Find<T>(string name) where T : Component
    {
        return Engine.AllObjects.Where(g => g.name == name && g.activeInHierarchy)
            .Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    static bool Set(string name, string value)
    {
        var slider = Find<Slider>(name);
        if (slider != null) { slider.value = Number(value); return true; }
        var toggle = Find<Toggle>(name);
        if (toggle != null) { toggle.isOn = value == "1" || value.ToLowerInvariant() == "true" || value == "on"; return true; }
        var drop = Find<TMP_Dropdown>(name);
        if (drop != null) { drop.value = int.Parse(value, CultureInfo.InvariantCulture); return true; }
        var input = Find<TMP_InputField>(name);
        if (input != null) { input.text = value; return true; }
        return false;
    }

    /// <summary>Each visible text change since the last call, in order.</summary>
    public List<string> Changes()
    {
        var list = new List<string>();
        foreach (var (c, text, _) in changes)
        {
            if (shown.TryGetValue(c, out var old) && old == text) continue;
            shown[c] = text;
            // A text that grew at its end (the combat log) shows only what was added.
            string shownText = !string.IsNullOrEmpty(old) && text.StartsWith(old) ? "..." + text.Substring(old.Length) : text;
            list.Add(c.gameObject.name + ": " + shownText.Replace("\r\n", " / ").Replace("\n", " / "));
        }
        changes.Clear();
        return list;
    }
}
