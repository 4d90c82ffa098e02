// Stand-in for the rest of UnityEngine the scripts call: Time, Input, Application, PlayerPrefs,
// Resources, JsonUtility, Debug, the inspector attributes, coroutine yields, sprites, the
// Animator (with its clip events), audio and the canvas group.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// A fixed, writable field in this stub; in Unity deltaTime is read-only and holds the
        /// measured length of the last frame.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static float time;
        public static int frameCount;
    }

    public enum KeyCode { None, A, D, M, Q, S, Space }

    public static class Input
    {
        static readonly Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();
        /// <summary>Fed by the start: a key pressed (down) or released.</summary>
        public static void SetKey(KeyCode k, bool down)
        {
            if (!down) held.Remove(k);
            else if (!held.ContainsKey(k)) held[k] = Time.frameCount + 1;
        }
        internal static void Clear() { held.Clear(); }
        public static bool GetKey(KeyCode k) { return held.ContainsKey(k); }
        public static bool GetKeyDown(KeyCode k) { return held.TryGetValue(k, out int f) && f == Time.frameCount; }
    }

    public static class Application
    {
        /// <summary>Setting GAME_DATA_DIR (else the working folder's "data").</summary>
        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Directory.GetCurrentDirectory(), "data");
                Directory.CreateDirectory(p);
                return p;
            }
        }
    }

    /// <summary>Kept in persistentDataPath/PlayerPrefs.json, written on each change.</summary>
    public static class PlayerPrefs
    {
        static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        static Dictionary<string, JToken> Load()
        {
            return System.IO.File.Exists(File) ? JsonConvert.DeserializeObject<Dictionary<string, JToken>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, JToken>();
        }
        static void Set(string key, JToken v)
        {
            var d = Load();
            d[key] = v;
            System.IO.File.WriteAllText(File, JsonConvert.SerializeObject(d));
        }
        public static int GetInt(string key, int def = 0) { return Load().TryGetValue(key, out var v) ? v.Value<int>() : def; }
        public static float GetFloat(string key, float def = 0f) { return Load().TryGetValue(key, out var v) ? v.Value<float>() : def; }
        public static void SetInt(string key, int v) { Set(key, v); }
        public static void SetFloat(string key, float v) { Set(key, v); }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>Reads Resources/&lt;name&gt;.txt beside the build.</summary>
        public static T Load<T>(string name) where T : Object
        {
            string p = Path.Combine(AppContext.BaseDirectory, "Resources", name + ".txt");
            // Any type other than TextAsset gives null in this stub, unlike Unity, which loads any
            // asset type kept under a Resources folder.
            if (typeof(T) != typeof(TextAsset) || !File.Exists(p)) return null;
            return (T)(Object)new TextAsset { name = name, text = File.ReadAllText(p) };
        }
    }

    /// <summary>Unity's rules: public and [SerializeField] fields, no properties; objects as instance ids.</summary>
    public static class JsonUtility
    {
        class Fields : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type t)
            {
                var list = new List<MemberInfo>();
                for (var b = t; b != null && b != typeof(object); b = b.BaseType)
                    list.InsertRange(0, b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => !f.IsNotSerialized && (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null)));
                return list;
            }
            protected override JsonProperty CreateProperty(MemberInfo m, MemberSerialization ms)
            {
                var p = base.CreateProperty(m, ms);
                p.Readable = p.Writable = true;
                if (typeof(Object).IsAssignableFrom(p.PropertyType)) p.Converter = new Ids();
                return p;
            }
            protected override JsonContract CreateContract(Type t)
            {
                var c = base.CreateContract(t);
                if (c is JsonObjectContract oc && !t.IsValueType) oc.DefaultCreator = () => Activator.CreateInstance(t, true);
                return c;
            }
        }
        class Ids : JsonConverter
        {
            public override bool CanConvert(Type t) { return typeof(Object).IsAssignableFrom(t); }
            public override void WriteJson(JsonWriter w, object v, JsonSerializer s)
            {
                w.WriteStartObject(); w.WritePropertyName("instanceID"); w.WriteValue(v is Object o && o ? o.GetInstanceID() : 0); w.WriteEndObject();
            }
            public override object ReadJson(JsonReader r, Type t, object existing, JsonSerializer s)
            {
                if (r.TokenType == JsonToken.Null) return null;
                var id = JObject.Load(r)["instanceID"]?.Value<int>() ?? 0;
                return Engine.AllObjects.SelectMany(g => g.components.Cast<Object>().Prepend(g)).FirstOrDefault(o => o.GetInstanceID() == id && t.IsInstanceOfType(o));
            }
        }
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new Fields(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            FloatFormatHandling = FloatFormatHandling.DefaultValue,
        };
        public static string ToJson(object o) { return JsonConvert.SerializeObject(o, settings); }
        public static void FromJsonOverwrite(string json, object o) { JsonConvert.PopulateObject(json, o, settings); }
    }

    public static class Debug
    {
        /// <summary>Log lines go to standard error: the screen is standard output.</summary>
        public static void Log(object o) { Console.Error.WriteLine(o); }
        public static void LogWarning(object o) { Console.Error.WriteLine(o); }
        public static void LogException(Exception e) { Console.Error.WriteLine(e); }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string h) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : Attribute { public SpaceAttribute(float h = 8) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TextAreaAttribute : Attribute { public TextAreaAttribute(int a = 3, int b = 3) { } }
    [AttributeUsage(AttributeTargets.Method)] public class ContextMenu : Attribute { public ContextMenu(string m) { } }

    public class WaitForSeconds { internal readonly float seconds; public WaitForSeconds(float s) { seconds = s; } }
    public class WaitForFixedUpdate { }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        /// <summary>
        /// Plays nothing in this stub, while Unity's AudioSource.Play starts the clip.
        /// </summary>
        public void Play() { }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
        public bool interactable = true;
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) { return state == name; }
    }

    /// <summary>Plays named states; a state's clip events (methods by name) are sent to this object
    /// when the clip reaches their time. The scene (the start) names the states and events.</summary>
    public class Animator : Behaviour
    {
        internal string state = "";
        internal float t;
        internal int fired;
        public Dictionary<string, List<(float time, string method)>> events = new Dictionary<string, List<(float, string)>>();
        public void AddEvent(string state, float time, string method)
        {
            if (!events.TryGetValue(state, out var l)) events[state] = l = new List<(float, string)>();
            l.Add((time, method));
            l.Sort((a, b) => a.time.CompareTo(b.time));
        }
        public void Play(string stateName) { Play(stateName, 0); }
        /// <summary>
        /// The layer argument is ignored in this stub, while Unity plays the state on the given
        /// layer.
        /// </summary>
        public void Play(string stateName, int layer) { state = stateName; t = 0; fired = 0; }
        /// <summary>
        /// An empty body in this stub: the value is dropped, where Unity sets the named Animator
        /// parameter.
        /// </summary>
        public void SetFloat(string name, float value) { }
        /// <summary>
        /// The layer is ignored here, and only the state name is filled in, unlike Unity's full
        /// per-layer state info.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            return new AnimatorStateInfo { state = state };
        }
        internal void Advance(float dt)
        {
            t += dt;
            if (!events.TryGetValue(state, out var l)) return;
            string playing = state;
            while (fired < l.Count && l[fired].time <= t + 1e-4f && state == playing)
                gameObject.SendMessage(l[fired++].method);
        }
    }
}
