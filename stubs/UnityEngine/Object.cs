// Stand-in of the Unity engine, written from the calls in src/: objects, components, game objects and messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal string objName = "";
        [NonSerialized] internal bool destroyed;

        public virtual string name { get { return objName; } set { objName = value; } }

        internal static bool Alive(Object o) { return (object)o != null && !o.destroyed; }
        public static implicit operator bool(Object o) { return Alive(o); }
        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// This returns the bare name, whereas Unity appends the type in parentheses, as in "Cube
        /// (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name; }

        public static Object Instantiate(Object original) { return Host.Clone(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Host.Clone(original, position, rotation); }
        public static void Destroy(Object obj) { Destroy(obj, 0); }
        public static void Destroy(Object obj, float t) { if (Alive(obj)) Host.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            // This marks the root of any object passed in, whereas Unity only warns and keeps
            // nothing when the target is not a root object or a component on one.
            go.transform.root.gameObject.keep = true;
        }
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Host.Live())
                foreach (Component c in go.components)
                    if (c is T) return (T)(object)c;
            return null;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        [NonSerialized] internal bool awoken, started;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
        public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { go.BroadcastMessage(methodName, parameter, options); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public sealed class Coroutine { }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) { Host.timers.Add(new Host.Timer { owner = this, invoke = methodName, due = Time.time + time, frame = Host.frame }); }
        public Coroutine StartCoroutine(IEnumerator routine) { Host.Resume(this, routine); return new Coroutine(); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value) { return StartCoroutine((IEnumerator)Host.Call(this, methodName, value)); }
        public static void print(object message) { Debug.Log(message); }
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool prefab, keep;
        public bool activeSelf { get; private set; }
        /// <summary>
        /// This accepts any string as a tag, whereas Unity throws when the tag is not defined in
        /// the project.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            activeSelf = true;
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            Attach(transform);
            Host.scene.Add(this);
            foreach (Type t in components)
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public bool activeInHierarchy { get { return activeSelf && ((object)transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public void SetActive(bool value) { activeSelf = value; if (value) Host.AwakeAll(this); }

        internal void Attach(Component c) { c.go = this; components.Add(c); }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            Attach(c);
            Host.AwakeAll(this);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T) return (T)(object)c;
            return default(T);
        }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
        /// <summary>This object and its active children, in hierarchy order.</summary>
        public T[] GetComponentsInChildren<T>() { return Host.Tree(this).SelectMany(g => g.components).OfType<T>().ToArray(); }

        public void SendMessage(string methodName, object value, SendMessageOptions options) { Host.Send(this, methodName, value, options, false); }
        public void SendMessage(string methodName, SendMessageOptions options) { Host.Send(this, methodName, null, options, false); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { Host.Send(this, methodName, parameter, options, true); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { Host.Send(this, methodName, null, options, true); }

        public static GameObject Find(string name) { return Host.Live().FirstOrDefault(g => g.name == name); }
        public static GameObject FindGameObjectWithTag(string tag) { return Host.Live().FirstOrDefault(g => g.tag == tag); }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.Live().Where(g => g.tag == tag).ToArray(); }
    }
}
