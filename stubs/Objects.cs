// Stand-in for the Unity engine's objects (UnityEngine): Object, GameObject, components, transforms and
// MonoBehaviour with Invoke and coroutines. The host's part (frame loop, scenes, taps) is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        string objectName = "";
        public virtual string name { get { return objectName; } set { objectName = value; } }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aDead = ReferenceEquals(a, null) || a.destroyed, bDead = ReferenceEquals(b, null) || b.destroyed;
            return aDead && bDead || ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        /// <summary>
        /// Equality here is by reference only, so a destroyed object's Equals(null) is false,
        /// unlike Unity, whose Equals also treats a destroyed object as equal to null.
        /// </summary>
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// A component leaves its object's list at once here, whereas Unity only destroys it at the
        /// end of the current frame; a Transform is skipped silently, where Unity logs an error.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) Host.DestroyObject(go);
            else if (obj is Component c && !(c is Transform) && !c.destroyed)
            {
                c.gameObject.components.Remove(c);
                Host.Kill(c);
            }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            if (original is Component c) return Host.Clone(c.gameObject).GetComponent(c.GetType()) as T;
            return Host.Clone(original as GameObject) as T;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // Any object gets the flag here, whereas Unity applies this only to root objects and
            // warns for a child.
            GameObject go = target as GameObject ?? (target as Component).gameObject;
            go.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Host.Active<T>().FirstOrDefault();
        }

        public override string ToString() { return name; }
    }

    public class ScriptableObject : Object { }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform tf;
        internal bool activeFlag = true, keep, asset;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            tf = new Transform();
            tf.go = this;
            components.Add(tf);
            if (inScene) Host.objects.Add(this);
        }

        public Transform transform { get { return tf; } }
        public bool activeSelf { get { return activeFlag; } }
        public bool active { get { return activeFlag; } }
        public bool activeInHierarchy
        {
            get { return activeFlag && !asset && !destroyed && (tf.parentT == null || tf.parentT.go.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeFlag == value) return;
            activeFlag = value;
            Host.Wake(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) || typeof(EventSystems.UIBehaviour).IsAssignableFrom(type)) MakeRect();
            if (type == typeof(RectTransform)) return tf;
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!r.type.IsAbstract && GetComponent(r.type) == null) AddComponent(r.type);
            Component c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            // Only Awake is sent here; Unity also sends OnEnable to an enabled component right
            // after Awake.
            if (c is MonoBehaviour mb && activeInHierarchy && !Host.loading)
            {
                mb.awoken = true;
                Host.Send(mb, "Awake");
            }
            return c;
        }

        // UI components live on objects whose transform is a RectTransform.
        internal void MakeRect()
        {
            if (tf is RectTransform) return;
            RectTransform rt = new RectTransform { go = this };
            rt.CopyFrom(tf);
            components[components.IndexOf(tf)] = rt;
            Transform old = tf;
            tf = rt;
            rt.parentT = old.parentT;
            if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = rt;
            rt.children.AddRange(old.children);
            foreach (Transform child in rt.children) child.parentT = rt;
            old.destroyed = true;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
                if (!mb.destroyed) Host.Send(mb, methodName, value);
        }

        public static GameObject Find(string name) { return Host.Find(name, 1); }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.tf; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentT;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }
        public Vector3 position
        {
            // No parent rotation is applied here: world position is the parent's position plus the
            // scaled local position, while Unity also rotates that offset by the parent's
            // rotation.
            get { return parentT == null ? localPosition : parentT.position + Vector3.Scale(parentT.lossyScale, localPosition); }
            set
            {
                if (parentT == null) { localPosition = value; return; }
                localPosition = Divide(value - parentT.position, parentT.lossyScale);
            }
        }
        public Transform parent { get { return parentT; } set { SetParent(value); } }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position, worldScale = lossyScale;
            if (parentT != null) parentT.children.Remove(this);
            parentT = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
                if (newParent.go.asset) Host.MakeAsset(go);
            }
            if (worldPositionStays)
            {
                position = world;
                localScale = newParent == null ? worldScale : Divide(worldScale, newParent.lossyScale);
            }
            Host.Wake(go);
        }

        static Vector3 Divide(Vector3 d, Vector3 s)
        {
            return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
        }

        public void SetAsFirstSibling() { Move(0); }
        public void SetAsLastSibling() { Move(int.MaxValue); }
        void Move(int index)
        {
            if (parentT == null) return;
            parentT.children.Remove(this);
            parentT.children.Insert(Math.Min(index, parentT.children.Count), this);
        }

        internal virtual void CopyFrom(Transform t)
        {
            localPosition = t.localPosition;
            localScale = t.localScale;
            rotation = t.rotation;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 anchoredPosition
        {
            // This is just the x and y of localPosition here, whereas Unity measures it from the
            // anchor reference point.
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
        internal override void CopyFrom(Transform t)
        {
            base.CopyFrom(t);
            if (t is RectTransform r) sizeDelta = r.sizeDelta;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field here, so changing it sends no OnEnable or OnDisable, unlike
        /// Unity's property.
        /// </summary>
        public bool enabled = true;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Pending(this, methodName, Time.time + time)); }
        public void CancelInvoke() { Host.invokes.RemoveAll(p => p.owner == this); }

        /// <summary>
        /// This returns nothing here, where Unity returns a Coroutine handle.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Host.Pending p = new Host.Pending(this, null, 0) { routine = routine };
            if (Host.Resume(p)) Host.coroutines.Add(p);
        }

        public static void print(object message) { Debug.Log(message); }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
}
