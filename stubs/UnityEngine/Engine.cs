// Stand-in for the Unity engine's player loop: it holds the scene's objects, calls the
// MonoBehaviour messages (Awake, OnEnable, Start, Update, OnDisable, OnDestroy), steps
// coroutines and Invoke timers, moves rigidbodies, sends trigger messages, runs animator clip
// events and destroys objects at the end of the frame. The start (host/) and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(MonoBehaviour mb, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(Object o, float at)> destroys = new List<(Object, float)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>While true (the scene is being built), added scripts wait for EndLoad to wake.</summary>
        public static bool Loading;
        public static IEnumerable<GameObject> AllObjects { get { return objects.Where(g => !g.destroyed && !g.asset).ToList(); } }

        /// <summary>Drops the whole scene (a new start in the same process, as the tests do).</summary>
        public static void Reset()
        {
            foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            objects.Clear(); invokes.Clear(); destroys.Clear(); touching.Clear();
            Input.Clear();
            Physics2D.queriesStartInColliders = true;
        }
        public static void BeginLoad() { Loading = true; }
        public static void EndLoad()
        {
            Loading = false;
            foreach (var g in objects.ToList())
                if (!g.asset && g.activeInHierarchy) Wake(g);
        }

        /// <summary>A prefab: kept out of the scene, never woken; Instantiate makes scene copies.</summary>
        public static GameObject NewPrefab(string name, params Type[] components)
        {
            var g = new GameObject(name, components);
            MarkAsset(g);
            return g;
        }
        internal static void MarkAsset(GameObject g) { foreach (var t in g.transform.Walk()) t.gameObject.asset = true; }

        internal static void Register(GameObject g) { objects.Add(g); }
        internal static void Added(Component c)
        {
            if (c is MonoBehaviour mb && !Loading && !c.go.asset && c.go.activeInHierarchy) Wake(mb);
        }
        static void Wake(GameObject g)
        {
            foreach (var c in g.components.ToList())
                if (c is MonoBehaviour mb && !mb.destroyed) Wake(mb);
        }
        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && mb.go.activeInHierarchy) Call(mb, "OnEnable");
        }
        internal static void ActiveChanged(GameObject g, bool now)
        {
            if (g.asset || Loading) return;
            foreach (var t in g.transform.Walk())
            {
                var o = t.gameObject;
                if (o != g && !o.active) continue;
                if (now)
                {
                    if (!o.activeInHierarchy) continue;
                    // A re-enabled animator plays its state from the start.
                    foreach (var a in o.components.OfType<Animator>()) a.Play(a.state);
                    Wake(o);
                }
                else
                    foreach (var c in o.components.ToList())
                        if (c is MonoBehaviour mb && mb.awoken)
                        {
                            mb.StopAllCoroutines();
                            if (mb.enabled) Call(mb, "OnDisable");
                        }
            }
        }

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return methods[(type, name)] = m;
        }
        static MethodInfo FindOne(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 1);
                if (m != null) return m;
            }
            return null;
        }
        /// <summary>Calls a message method by name, as Unity does; an IEnumerator result runs as a coroutine.</summary>
        public static bool Call(MonoBehaviour mb, string name, object arg = null)
        {
            var m = arg == null ? Find(mb.GetType(), name) : FindOne(mb.GetType(), name);
            if (m == null) return false;
            object r;
            try { r = m.Invoke(mb, arg == null ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return true; }
            if (r is IEnumerator e2) mb.StartCoroutine(e2);
            return true;
        }
        internal static void Send(GameObject g, string name)
        {
            foreach (var c in g.components.ToList())
                if (c is MonoBehaviour mb && !mb.destroyed) Call(mb, name);
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float t) { invokes.Add((mb, method, Time.time + t)); }

        internal static void StepCoroutine(Coroutine co)
        {
            while (!co.done)
            {
                if (co.stack.Count == 0) { co.done = true; return; }
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; return; }
                if (!more) { co.stack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator inner) { co.stack.Push(inner); continue; }
                if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
                if (y is Coroutine other) co.stack.Push(WaitFor(other));
                // Any other yielded value ends up here and resumes the coroutine on the next
                // frame, so a yield instruction other than WaitForSeconds or a Coroutine does not
                // wait as it would in Unity.
                return;
            }
        }
        static IEnumerator WaitFor(Coroutine other) { while (!other.done) yield return null; }

        internal static void Destroy(Object o, float t)
        {
            if (ReferenceEquals(o, null)) return;
            destroys.Add((o, Time.time + t));
        }
        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (var t in g.transform.Walk().Reverse().ToList())
                {
                    var og = t.gameObject;
                    foreach (var c in og.components.ToList()) DestroyComponent(c, og.activeInHierarchy);
                    og.destroyed = true;
                }
                if (g.transform.parentT != null) g.transform.parentT.children.Remove(g.transform);
                objects.RemoveAll(x => x.destroyed);
            }
            else if (o is Component c) { DestroyComponent(c, c.go.activeInHierarchy); c.go.components.Remove(c); }
            else o.destroyed = true;
        }
        static void DestroyComponent(Component c, bool active)
        {
            if (c is MonoBehaviour mb && mb.awoken)
            {
                mb.StopAllCoroutines();
                if (active && mb.enabled) Call(mb, "OnDisable");
                Call(mb, "OnDestroy");
            }
            c.destroyed = true;
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.Where(g => !g.destroyed && !g.asset && g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.enabled && m.awoken).ToList();
        }

        /// <summary>One frame of Time.deltaTime.</summary>
        public static void Step()
        {
            // Destroy calls made between frames (the start's taps and holds stand for input handled
            // in the last frame) take effect before the next frame, as at the end of that frame.
            foreach (var d in destroys.Where(d => d.at <= Time.time + 1e-4f).ToList()) { destroys.Remove(d); DestroyNow(d.o); }
            Time.frameCount++;
            Time.time += Time.deltaTime;
            foreach (var mb in Behaviours())
                if (!mb.startCalled && !mb.destroyed && mb.isActiveAndEnabled) { mb.startCalled = true; Call(mb, "Start"); }
            Physics();
            foreach (var mb in Behaviours())
                if (mb.startCalled && !mb.destroyed && mb.isActiveAndEnabled) Call(mb, "Update");
            foreach (var i in invokes.Where(i => i.at <= Time.time + 1e-4f).ToList())
            {
                invokes.Remove(i);
                if (!i.mb.destroyed) Call(i.mb, i.method);
            }
            foreach (var mb in objects.Where(g => !g.destroyed).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                foreach (var co in mb.coroutines.ToList())
                {
                    if (co.done || mb.destroyed || co.waitUntil > Time.time + 1e-4f) continue;
                    co.waitUntil = 0;
                    StepCoroutine(co);
                    if (co.done) mb.coroutines.Remove(co);
                }
            foreach (var a in objects.Where(g => !g.destroyed && !g.asset && g.activeInHierarchy)
                         .SelectMany(g => g.components.OfType<Animator>()).ToList())
                a.Advance(Time.deltaTime);
            var due = destroys.Where(d => d.at <= Time.time + 1e-4f).ToList();
            foreach (var d in due) { destroys.Remove(d); DestroyNow(d.o); }
        }
        public static void Run(float seconds)
        {
            for (int i = 0, n = Mathf.RoundToInt(seconds / Time.deltaTime); i < n; i++) Step();
        }

        internal static IEnumerable<Collider2D> Colliders()
        {
            return objects.Where(g => !g.destroyed && !g.asset && g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled && !c.destroyed);
        }
        /// <summary>
        /// Each rigidbody is moved by its velocity once per frame and only trigger overlaps are
        /// reported; unlike Unity there is no fixed timestep, no collision response and no
        /// OnCollision message.
        /// </summary>
        static void Physics()
        {
            var all = Colliders().ToList();
            foreach (var rb in all.Select(c => c.attachedRigidbody).Where(r => r != null).Distinct().ToList())
                rb.transform.position += (Vector3)(rb.velocity * Time.deltaTime);
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (var a in all.Where(c => c.attachedRigidbody != null))
                foreach (var b in all)
                {
                    if (a == b || (!a.isTrigger && !b.isTrigger) || a.attachedRigidbody == b.attachedRigidbody) continue;
                    if (b.attachedRigidbody != null && b.GetInstanceID() < a.GetInstanceID()) continue;
                    if (a.Overlaps(b)) now.Add((a, b));
                }
            foreach (var p in now)
                Trigger(p, touching.Contains(p) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var p in touching.Where(p => !now.Contains(p)).ToList())
                Trigger(p, "OnTriggerExit2D");
            touching = now;
        }
        static void Trigger((Collider2D a, Collider2D b) p, string msg)
        {
            SendArg(p.a.go, msg, p.b);
            SendArg(p.b.go, msg, p.a);
        }
        static void SendArg(GameObject g, string msg, object arg)
        {
            if (g.destroyed) return;
            foreach (var c in g.components.ToList())
                if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed && mb.awoken) Call(mb, msg, arg);
        }

        // ---- Instantiate: a deep copy of the hierarchy, references inside it pointed at the copies
        internal static Object Clone(Object original, Transform parent, bool place = false, Vector3 pos = default, Quaternion rot = default)
        {
            GameObject src = original is Component oc ? oc.go : (GameObject)original;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(src, map);
            copy.name = src.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            if (parent != null) copy.transform.SetParent(parent, false);
            // The rotation is set as a local rotation after parenting, while Unity's Instantiate
            // takes it as a world rotation; the two differ only under a rotated parent.
            if (place) { copy.transform.position = pos; copy.transform.localRotation = rot; }
            if (!Loading && !copy.asset)
                foreach (var t in copy.transform.Walk().ToList())
                    if (t.gameObject.activeInHierarchy) Wake(t.gameObject);
            return (Object)map[original];
        }
        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            g.tag = src.tag; g.layer = src.layer; g.active = src.active;
            map[src] = g;
            var st = src.transform; var gt = g.transform;
            map[st] = gt;
            gt.localPosition = st.localPosition; gt.localRotation = st.localRotation; gt.localScale = st.localScale;
            if (st is RectTransform sr) { ((RectTransform)gt).anchoredPosition = sr.anchoredPosition; ((RectTransform)gt).sizeDelta = sr.sizeDelta; }
            foreach (var c in src.components.Skip(1).Where(c => !c.destroyed))
                map[c] = g.AddInternal((Component)Activator.CreateInstance(c.GetType()));
            foreach (var child in st.children.Where(t => !t.destroyed).ToList())
            {
                var cg = CopyTree(child.gameObject, map);
                cg.transform.parentT = gt; gt.children.Add(cg.transform);
            }
            return g;
        }
        static readonly Assembly stubs = typeof(Engine).Assembly;
        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            if (src is Behaviour sb) ((Behaviour)dst).enabled = sb.enabled;
            for (var t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    // Private fields of stub types are copied even without SerializeField, in
                    // place of the native state Unity copies for its own components.
                    if (t.Assembly != stubs && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (t.Assembly != stubs && !Serializable(f.FieldType)) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map));
                }
        }
        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            // Any class marked Serializable passes, including .NET collections such as Dictionary,
            // which Unity's serializer skips; in Unity such a field on the copy keeps what its
            // initializer made, while here it is deep-copied.
            return t.IsClass && (t.IsSerializable || t.Assembly == stubs) && !typeof(Delegate).IsAssignableFrom(t);
        }
        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            // Delegates, such as UnityEvent listeners added with AddListener, are copied and
            // pointed at the cloned target; Unity does not serialize runtime listeners, so an
            // instantiated copy starts without them.
            if (v is Delegate d)
                return d.Target != null && map.TryGetValue(d.Target, out var nt) ? Delegate.CreateDelegate(d.GetType(), nt, d.Method) : d;
            // Shared references between plain objects are kept, so two fields holding one object
            // get one copy; Unity's serializer copies such an object once per field, and it fills
            // a null serializable field with a new instance, whereas here null stays null.
            if (map.TryGetValue(v, out var done)) return done;
            if (v is Array a)
            {
                var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                return na;
            }
            if (v is IList l && v.GetType().IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(v.GetType());
                foreach (var x in l) nl.Add(CopyValue(x, map));
                return nl;
            }
            if (!Serializable(v.GetType())) return v;
            var n = RuntimeHelpers.GetUninitializedObject(v.GetType());
            map[v] = n;
            // Inside a plain object every field is copied, private and NonSerialized ones too,
            // whereas Unity copies only serialized fields and leaves the rest as the constructor
            // set them.
            for (var t = v.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(n, CopyValue(f.GetValue(v), map));
            return n;
        }
    }
}
