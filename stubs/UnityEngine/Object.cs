// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour): objects, components, destruction and messages, no rendering.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        bool destroyedSelf;
        internal bool dontDestroy;

        internal bool destroyed
        {
            get { return destroyedSelf || (this is Component c && !(c.owner is null) && c.owner.destroyedSelf); }
            set { destroyedSelf = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj, float t = 0f) { Engine.Destroy(obj, t); }

        public static void DestroyObject(Object obj, float t = 0f) { Engine.Destroy(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            go.transform.root.gameObject.dontDestroy = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = (T)Engine.Clone(original, null);
            Transform t = copy is GameObject g ? g.transform : (copy as Component).transform;
            // The copy has already run Awake at the original's position by this point; Unity
            // places the new object before its Awake runs.
            t.position = position;
            t.rotation = rotation;
            return copy;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
        public bool CompareTag(string t) { return owner.tag == t; }
        public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { owner.SendMessage(method, value, options); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled { get { return enabled && owner.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool active = true;
        internal bool asset;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; private set; }

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            this.asset = asset;
            transform = new Transform();
            Attach(transform);
            if (!asset) Engine.Register(this);
        }

        internal void Attach(Component c) { c.owner = this; components.Add(c); }

        // As in the engine, a RectTransform takes the place of the Transform.
        RectTransform UseRectTransform()
        {
            Transform old = transform;
            if (old is RectTransform r) return r;
            RectTransform rect = new RectTransform { localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale, owner = this };
            components[components.IndexOf(old)] = rect;
            transform = rect;
            rect.SetParent(old.parent, false);
            old.SetParent(null, false);
            foreach (Transform child in old.children.ToArray()) child.SetParent(rect, false);
            return rect;
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            // Only a first Awake is sent here; no OnEnable or OnDisable message goes out when the
            // object is switched on or off, as Unity would send.
            active = value;
            if (activeInHierarchy) Engine.AwakeAll(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform)) return UseRectTransform();
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (!asset && activeInHierarchy) Engine.Awake(c);
            return c;
        }

        public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

        internal IEnumerable<GameObject> Hierarchy()
        {
            yield return this;
            foreach (Transform child in transform.children.ToArray())
                foreach (GameObject g in child.gameObject.Hierarchy()) yield return g;
        }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return Hierarchy().Where(g => g == this || g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray(); }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            // Messages reach the behaviours whatever the object's activity here; Unity sends no
            // messages to inactive objects.
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
                received |= Engine.Call(b, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            // Only an exact name is matched; a path with slashes, which Unity's Find walks through
            // the hierarchy, finds nothing here.
            return Engine.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that no object has gives an empty array here; Unity throws for a tag that is
            // not defined in its tag list.
            return Engine.SceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }
}
