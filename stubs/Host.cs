// Stand-in for the Unity host program: the frame loop, scene loading, prefab assets, message dispatch by name,
// Instantiate's copies, taps and keys. A start program or a test drives it through the public members.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Host
    {
        internal sealed class Pending
        {
            internal readonly MonoBehaviour owner;
            internal readonly string method;
            internal float due;
            internal IEnumerator routine;
            internal Pending(MonoBehaviour owner, string method, float due) { this.owner = owner; this.method = method; this.due = due; }
        }

        internal static bool loading;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<Pending> coroutines = new List<Pending>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly List<GameObject> assets = new List<GameObject>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The fixed step of one frame: 1 / Application.targetFrameRate, 30 frames a second when unset.</summary>
        public static float FrameStep { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30); } }

        /// <summary>Destroys every object and asset and forgets scenes, timers and keys: a new launch.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.Where(g => g.tf.parentT == null).Concat(assets).ToList()) DestroyObject(go);
            objects.Clear(); invokes.Clear(); coroutines.Clear(); prefabs.Clear(); assets.Clear(); scenes.Clear(); keys.Clear(); nextKeys.Clear();
            DG.Tweening.DOTween.tweens.Clear();
            Physics2D.contacts.Clear();
            Time.time = Time.realtimeSinceStartup = Time.deltaTime = 0;
            Time.timeScale = 1;
            Application.targetFrameRate = -1;
        }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>A prefab asset, loadable by Resources.Load(path) when a path is given; it runs nothing and outlives scene loads.</summary>
        public static GameObject Prefab(string name, string path = null)
        {
            GameObject go = new GameObject(name, false) { asset = true };
            assets.Add(go);
            if (path != null) prefabs[path] = go;
            return go;
        }

        internal static void LoadScene(string name)
        {
            foreach (GameObject go in objects.Where(g => g.tf.parentT == null && !g.keep).ToList()) DestroyObject(go);
            if (!scenes.TryGetValue(name, out Action build)) { Debug.LogError("Scene '" + name + "' couldn't be loaded"); return; }
            // As in Unity, the scene's objects get their fields before any of them wakes.
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (GameObject go in objects.Where(g => g.tf.parentT == null).ToList()) Wake(go);
        }

        internal static IEnumerable<GameObject> Scene()
        {
            foreach (GameObject root in objects.Where(g => g.tf.parentT == null).ToList())
                foreach (GameObject go in Tree(root)) yield return go;
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.tf.children.ToList())
                foreach (GameObject g in Tree(child.go)) yield return g;
        }

        /// <summary>The n-th active object of that name, in hierarchy order; null when there is none.</summary>
        public static GameObject Find(string name, int n = 1)
        {
            return Scene().Where(g => g.activeInHierarchy && g.name == name).Skip(n - 1).FirstOrDefault();
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Wait(float seconds) { Step(Math.Max(1, (int)Math.Ceiling(seconds / FrameStep - 0.001f))); }

        static void Frame()
        {
            keys.Clear();
            keys.UnionWith(nextKeys);
            nextKeys.Clear();
            Time.deltaTime = FrameStep * Time.timeScale;
            Time.time += Time.deltaTime;
            // realtimeSinceStartup advances here by one fixed frame step a frame, unaffected by
            // timeScale, whereas Unity's follows the wall clock.
            Time.realtimeSinceStartup += FrameStep;
            foreach (MonoBehaviour mb in Running())
                if (mb.awoken && !mb.started) { mb.started = true; Send(mb, "Start"); }
            foreach (MonoBehaviour mb in Running()) if (mb.started) Send(mb, "Update");
            foreach (Pending p in invokes.Where(p => p.due <= Time.time).OrderBy(p => p.due).ToList())
            {
                invokes.Remove(p);
                Send(p.owner, p.method, null, true);
            }
            foreach (Pending p in coroutines.ToList())
                if (p.owner.destroyed || !p.owner.gameObject.activeInHierarchy) coroutines.Remove(p);
                else if (p.due <= Time.time && !Resume(p)) coroutines.Remove(p);
            DG.Tweening.DOTween.Step(Time.deltaTime);
            // Physics runs once a frame here, after Update, coroutines and tweens; Unity steps 2D
            // physics in its fixed-timestep loop before Update.
            Physics2D.Step(Time.deltaTime);
            foreach (MonoBehaviour mb in Running()) if (mb.started) Send(mb, "LateUpdate");
        }

        static List<MonoBehaviour> Running() { return Active<MonoBehaviour>().Where(m => m.enabled).ToList(); }

        /// <summary>The components of type T on active scene objects, in hierarchy order.</summary>
        internal static IEnumerable<T> Active<T>()
        {
            return Scene().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>());
        }

        internal static bool Resume(Pending p)
        {
            bool more;
            try { more = p.routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); return false; }
            // Only WaitForSeconds delays a coroutine here; any other yielded value, a nested
            // coroutine included, resumes it next frame, whereas Unity waits for a nested
            // coroutine to finish.
            if (more) p.due = p.routine.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time;
            return more;
        }

        /// <summary>Calls a message by name, private or not, on a live component; an exception is logged and the frame goes on.</summary>
        internal static void Send(MonoBehaviour target, string method, object arg = null, bool evenInactive = false)
        {
            if (target.destroyed || !evenInactive && !target.gameObject.activeInHierarchy) return;
            Type type = target.GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo info))
            {
                for (Type t = type; info == null && t != null; t = t.BaseType)
                    info = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == method && m.GetParameters().Length <= 1);
                methods[(type, method)] = info;
            }
            if (info == null) return;
            try { info.Invoke(target, info.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        /// <summary>Runs Awake on the components of an object and its children that have become active.</summary>
        internal static void Wake(GameObject go)
        {
            if (loading || !go.activeInHierarchy) return;
            foreach (GameObject g in Tree(go))
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                    if (!mb.awoken && g.activeInHierarchy && !mb.destroyed) { mb.awoken = true; Send(mb, "Awake"); }
        }

        internal static void MakeAsset(GameObject go)
        {
            foreach (GameObject g in Tree(go)) { g.asset = true; objects.Remove(g); }
        }

        internal static void DestroyObject(GameObject go)
        {
            if (go.destroyed) return;
            if (go.tf.parentT != null) go.tf.parentT.children.Remove(go.tf);
            foreach (GameObject g in Tree(go).ToList())
            {
                g.destroyed = true;
                objects.Remove(g);
                foreach (Component c in g.components) Kill(c);
            }
        }

        internal static void Kill(Component c)
        {
            if (c is MonoBehaviour mb && mb.awoken && !c.destroyed) Send(mb, "OnDestroy", null, true);
            c.destroyed = true;
            invokes.RemoveAll(p => ReferenceEquals(p.owner, c));
        }

        /// <summary>Copies an object with its children and serialized fields; references inside the tree point at the copies.</summary>
        internal static GameObject Clone(GameObject source)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                            f.SetValue(pair.Value, CopyValue(f.GetValue(pair.Key), map));
            copy.name = source.name + "(Clone)";
            foreach (GameObject g in Tree(copy)) objects.Add(g);
            Wake(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, false) { activeFlag = source.activeFlag };
            if (source.tf is RectTransform) copy.MakeRect();
            copy.tf.CopyFrom(source.tf);
            map[source] = copy;
            map[source.tf] = copy.tf;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component cc = (Component)Activator.CreateInstance(c.GetType());
                cc.go = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.tf.children)
            {
                Transform ct = CopyTree(child.go, map).tf;
                ct.parentT = copy.tf;
                copy.tf.children.Add(ct);
            }
            return copy;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o: return map.TryGetValue(o, out Object mapped) ? mapped : o;
                // A UnityEvent field is copied with no listeners here, while Unity's Instantiate
                // keeps its persistent ones; runtime listeners from AddListener are lost in both.
                case Events.UnityEventBase e: return Activator.CreateInstance(e.GetType());
                case Array a:
                    Array array = (Array)a.Clone();
                    for (int i = 0; i < array.Length; i++) array.SetValue(CopyValue(array.GetValue(i), map), i);
                    return array;
                case IList list when value.GetType().IsGenericType:
                    IList copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) copy.Add(CopyValue(item, map));
                    return copy;
                // Any other value, such as a nested serializable class, is shared with the source
                // here, where Unity gives the copy its own instance.
                default: return value;
            }
        }

        /// <summary>Delivers a key for the next frame, as Input.GetKeyDown sees it.</summary>
        public static void Key(KeyCode key) { nextKeys.Add(key); }

        public static void PointerDown(GameObject go) { Pointer<IPointerDownHandler>(go, h => h.OnPointerDown(new PointerEventData())); }
        public static void PointerUp(GameObject go) { Pointer<IPointerUpHandler>(go, h => h.OnPointerUp(new PointerEventData())); }

        /// <summary>A tap: pointer down, up and click on an active object.</summary>
        public static void Click(GameObject go)
        {
            PointerDown(go);
            PointerUp(go);
            Pointer<IPointerClickHandler>(go, h => h.OnPointerClick(new PointerEventData()));
        }

        static void Pointer<T>(GameObject go, Action<T> deliver)
        {
            if (!go.activeInHierarchy) return;
            // Only handlers on this very object receive the event; Unity's event system passes it
            // up to the nearest parent that handles it.
            foreach (Component c in go.components.ToList())
                if (c is T handler && !c.destroyed && (!(c is Behaviour b) || b.enabled))
                {
                    try { deliver(handler); }
                    catch (Exception e) { Debug.LogError(e); }
                }
        }

        /// <summary>Calls OnDrawGizmos on every active script, as the editor's scene view does.</summary>
        public static void DrawGizmos()
        {
            foreach (MonoBehaviour mb in Running()) Send(mb, "OnDrawGizmos");
        }

        /// <summary>The renderer's stand-in: the active objects with their texts, colours and positions.</summary>
        public static string Look()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject root in objects.Where(g => g.tf.parentT == null && g.activeInHierarchy).ToList()) Look(root, 0, sb);
            return sb.ToString();
        }

        static void Look(GameObject go, int depth, StringBuilder sb)
        {
            sb.Append(new string(' ', depth * 2)).Append(go.name).Append(" at ").Append(go.tf.position);
            foreach (Component c in go.components)
            {
                if (c is UI.Text text) sb.Append(" text \"").Append(text.text.Replace("\n", " ")).Append('"');
                if (c is UI.Graphic g) sb.Append(" colour ").Append(g.color);
                if (c is SpriteRenderer s) sb.Append(" colour ").Append(s.color);
            }
            sb.AppendLine();
            foreach (Transform child in go.tf.children.Where(t => t.go.activeSelf)) Look(child.go, depth + 1, sb);
        }
    }
}
