using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Plays the scene from commands (wait, key, tap, hold, set) and reports each panel that came onto
/// the screen, as "[NAME]" and its texts, then each UI text, fill or slider whose content changed
/// since the last command, as "NAME: text" ("NAME: ...added" for a text that grew, "NAME: 96%").
/// </summary>
public class Play
{
    public Scene scene;
    readonly Dictionary<Component, string> shown = new Dictionary<Component, string>();
    readonly List<(Component c, string text, int frame)> changes = new List<(Component, string, int)>();
    HashSet<GameObject> onScreen = new HashSet<GameObject>();

    /// <summary>A text set more than once in a frame shows only its last value, a fill or slider
    /// only its last value since the last command.</summary>
    void Record(Component c, string text)
    {
        if (!c.gameObject.activeInHierarchy) return;
        int i = changes.FindLastIndex(x => x.c == c);
        if (i >= 0 && (changes[i].frame == Time.frameCount || c is Image || c is Slider)) changes.RemoveAt(i);
        changes.Add((c, text, Time.frameCount));
    }

    public IEnumerable<string> Start()
    {
        Engine.Reset();
        Graphic.TextChanged = Record;
        scene = Scene.Build();
        Engine.Step();
        onScreen = Shown();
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
                if (b == null || !Open(b.gameObject)) { output.Add("no button " + arg); break; }
                b.onClick.Invoke();
                Engine.Step();
                break;
            case "hold":
                int cut = arg.LastIndexOf(' ');
                string name = cut > 0 ? arg.Substring(0, cut) : arg;
                var go = Find<Component>(name, g => g.GetComponent<IPointerDownHandler>() != null)?.gameObject;
                if (go == null || !Open(go)) { output.Add("no button " + name); break; }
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

    /// <summary>A click reaches it: it is shown, on the screen, interactable, and every CanvasGroup
    /// above it is interactable and blocks raycasts.</summary>
    static bool Open(GameObject g)
    {
        if (!g.activeInHierarchy || OffScreen(g.transform) || g.GetComponents<Selectable>().Any(s => !s.interactable)) return false;
        for (var t = g.transform; t != null; t = t.parent)
            if (t.GetComponents<CanvasGroup>().Any(c => !c.interactable || !c.blocksRaycasts)) return false;
        return true;
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>The shown object of that name holding a T; "NAME#N" is the N-th of them.</summary>
    static T Find<T>(string name, Func<GameObject, bool> also = null) where T : Component
    {
        int n, hash = name.LastIndexOf('#');
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out n)) name = name.Substring(0, hash);
        else n = 1;
        return Engine.AllObjects.Where(g => g.name == name && g.activeInHierarchy && (also == null || also(g)))
            .Select(g => g.GetComponent<T>()).Where(c => c != null).Skip(n - 1).FirstOrDefault();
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

    /// <summary>The UI objects on the screen.</summary>
    HashSet<GameObject> Shown()
    {
        return new HashSet<GameObject>(Engine.AllObjects.Where(g => g.transform is RectTransform && g.activeInHierarchy && !OffScreen(g.transform)));
    }

    static string Text(GameObject g)
    {
        var t = g.GetComponent<TMP_Text>();
        return t != null ? t.text : g.GetComponent<Text>()?.text;
    }

    static IEnumerable<GameObject> Tree(GameObject g)
    {
        yield return g;
        for (int i = 0; i < g.transform.childCount; i++)
            foreach (var c in Tree(g.transform.GetChild(i).gameObject)) yield return c;
    }

    /// <summary>Each panel that came onto the screen with its texts, then each visible change since
    /// the last call, in order.</summary>
    public List<string> Changes()
    {
        var list = new List<string>();
        var now = Shown();
        var listed = new HashSet<Component>();
        foreach (var g in now.Where(g => !onScreen.Contains(g) && (g.transform.parent == null || onScreen.Contains(g.transform.parent.gameObject))))
        {
            list.Add("[" + g.name + "]");
            foreach (var t in Tree(g).Where(t => now.Contains(t) && !string.IsNullOrEmpty(Text(t))))
            {
                var c = (Component)t.GetComponent<TMP_Text>() ?? t.GetComponent<Text>();
                shown[c] = Text(t);
                listed.Add(c);
                list.Add(Line(t.name, Text(t)));
            }
        }
        onScreen = now;
        foreach (var (c, text, _) in changes)
        {
            if (listed.Contains(c) || shown.TryGetValue(c, out var old) && old == text) continue;
            shown[c] = text;
            // A text that grew at its end (the combat log) shows only what was added.
            list.Add(Line(c.gameObject.name, !string.IsNullOrEmpty(old) && text.StartsWith(old) ? "..." + text.Substring(old.Length) : text));
        }
        changes.Clear();
        return list;
    }

    static string Line(string name, string text) { return name + ": " + text.Replace("\r\n", " / ").Replace("\n", " / "); }
}
