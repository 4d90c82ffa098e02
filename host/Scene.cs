using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What Unity's scene holds for this game, built in code: the managers, the player, the hall, the
/// UI the scripts' fields point at (blank placeholders named after the field) and the prefabs the
/// scripts instantiate. Fields are set as the editor would set them, before Awake.
/// </summary>
public partial class Scene
{
    public GameObject canvas, buttons;
    public readonly Dictionary<Type, MonoBehaviour> singles = new Dictionary<Type, MonoBehaviour>();
    static readonly Assembly game = typeof(Player).Assembly;
    static readonly string[] messages = { "Awake", "Start", "Update", "OnEnable", "OnDisable", "OnDestroy" };

    /// <summary>The project's layers, as its tag manager names them.</summary>
    static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "ground", "door", "manster", "player", "ZD" };

    public static Scene Build()
    {
        LayerMask.Layers = layers;
        Engine.BeginLoad();
        var s = new Scene();
        s.canvas = new GameObject("Canvas", typeof(RectTransform));
        s.buttons = s.UI("Buttons", s.canvas.transform);
        s.BuildManagers();
        s.BuildPlayer();
        s.BuildHall();
        s.BuildMap();
        s.BuildUI();
        s.BuildTower();
        s.BuildPK();
        s.Handlers();
        s.ButtonFields();
        foreach (var c in s.singles.Values.ToList()) s.Fill(c);
        s.ClosePanels();
        s.AfterHandlers();
        Engine.EndLoad();
        return s;
    }

    public T Get<T>() where T : MonoBehaviour { return (T)singles[typeof(T)]; }

    /// <summary>A scene object holding one script of its kind, named after the class.</summary>
    T Single<T>(Transform parent = null) where T : MonoBehaviour
    {
        var g = parent != null ? UI(typeof(T).Name, parent) : new GameObject(typeof(T).Name);
        var c = g.AddComponent<T>();
        singles[typeof(T)] = c;
        return c;
    }

    public GameObject UI(string name, Transform parent, params Type[] components)
    {
        var g = new GameObject(name, components.Prepend(typeof(RectTransform)).ToArray());
        g.transform.SetParent(parent);
        return g;
    }

    public static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        var g = new GameObject(name, components);
        g.transform.SetParent(parent.transform, false);
        return g;
    }

    static Sprite Blank(string name) { return new Sprite { name = name }; }
    static Sprite[] Blanks(string name, int n) { return Enumerable.Range(0, n).Select(i => Blank(name + i)).ToArray(); }

    static bool IsNull(object v) { return v == null || (v is UnityEngine.Object o && !o); }

    static IEnumerable<FieldInfo> Serialized(Type t)
    {
        for (; t != null && t.Assembly == game; t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsNotSerialized && (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null)) yield return f;
    }

    /// <summary>Sets each empty field as the editor would: links to the scene's scripts, blank UI
    /// placeholders named after the field, created lists and serializable objects.</summary>
    public void Fill(Component c, Transform parent = null)
    {
        parent = parent ?? canvas.transform;
        foreach (var f in Serialized(c.GetType()))
        {
            var t = f.FieldType;
            if (!IsNull(f.GetValue(c))) continue;
            object v = null;
            if (typeof(MonoBehaviour).IsAssignableFrom(t) && t.Assembly == game)
                v = singles.Values.FirstOrDefault(t.IsInstanceOfType);
            else if (t == typeof(GameObject)) v = UI(f.Name, parent);
            else if (t == typeof(RectTransform) || t == typeof(Transform)) v = UI(f.Name, parent).transform;
            else if (typeof(Component).IsAssignableFrom(t) && t.Assembly != game)
                v = UI(f.Name, parent, t == typeof(TMP_Text) ? typeof(TextMeshProUGUI) : t).GetComponent(t);
            else if (t == typeof(Sprite)) v = Blank(f.Name);
            else if (t == typeof(AudioClip)) v = new AudioClip { name = f.Name };
            else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
            else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(t);
            else if (t.IsClass && t.IsSerializable && t != typeof(string) && t.GetConstructor(Type.EmptyTypes) != null) v = Activator.CreateInstance(t);
            if (v != null) f.SetValue(c, v);
        }
    }

    /// <summary>Panels start at their closed places, so the scripts' toggles open them (those the
    /// scripts show and hide by their active flag stay in place).</summary>
    void ClosePanels()
    {
        var shownByActive = new[] { "献祭强化UI", "难度选择UI", "排行榜UI2", "排行榜读取UI" };
        var closed = new Dictionary<string, Vector2>
        {
            ["提示小框框本体"] = new Vector2(-1000, 0), ["Y提示小框框本体"] = new Vector2(590, 0), ["upLevelKK"] = new Vector2(1422, 0),
            ["稻草人UI"] = new Vector2(799, 1139), ["刷塔倍数UI"] = new Vector2(799, 1501),
        };
        foreach (var c in new Component[] { Get<UIManager>(), Get<UIinfoSize>() })
            foreach (var f in Serialized(c.GetType()).Where(f => f.FieldType == typeof(RectTransform) && !shownByActive.Contains(f.Name)))
            {
                var r = (RectTransform)f.GetValue(c);
                r.anchoredPosition = closed.TryGetValue(f.Name, out var p) ? p : new Vector2(-5000, 0);
            }
    }

    /// <summary>The editor's onClick wiring: a button per handler, named after it ("Name" or
    /// "Name(arg)" for a handler that takes one int or bool).</summary>
    void Handlers()
    {
        foreach (var c in singles.Values)
            foreach (var m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                if (m.ReturnType != typeof(void) || messages.Contains(m.Name) || m.IsSpecialName) continue;
                var ps = m.GetParameters();
                if (ps.Length == 0) Handler(m.Name, c, m, null);
                else if (ps.Length == 1 && ps[0].ParameterType == typeof(int))
                    for (int i = 0; i < 4; i++) Handler(m.Name + "(" + i + ")", c, m, i);
                else if (ps.Length == 1 && ps[0].ParameterType == typeof(bool))
                    foreach (bool b in new[] { true, false }) Handler(m.Name + "(" + b.ToString().ToLowerInvariant() + ")", c, m, b);
            }
    }
    void Handler(string name, Component target, MethodInfo m, object arg)
    {
        if (buttons.transform.Find(name) != null) name = target.GetType().Name + "." + name;
        var b = UI(name, buttons.transform, typeof(Button)).GetComponent<Button>();
        b.onClick.AddListener(() =>
        {
            try { m.Invoke(target, arg == null ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        });
    }
}
