// Stand-in of the Unity engine, written from the calls in src/: what only the host does. It runs frames
// (Awake, Start, FixedUpdate, Update, Invoke and coroutines, LateUpdate, OnGUI, end of frame), keeps the
// scene, copies objects for Instantiate, delivers messages, holds the input for the next frame and clears
// everything between runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Timer { public MonoBehaviour owner; public IEnumerator routine; public string invoke; public float due; public int frame; }

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        internal static readonly List<Timer> timers = new List<Timer>(), endOfFrame = new List<Timer>();
        internal static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();
        internal static int frame;
        internal static string pendingScene;

        /// <summary>The active scene's name.</summary>
        public static string sceneName = "";
        /// <summary>Called after a scene load with the scene's name, so that the host builds its objects.</summary>
        public static Action<string> sceneBuilt;
        public static string dataPath;
        /// <summary>The texts shown by the last OnGUI pass.</summary>
        public static readonly List<string> gui = new List<string>();
        /// <summary>The label of the GUILayout.Button that is pressed in the next OnGUI pass.</summary>
        public static string click;
        public static readonly List<string> errors = new List<string>();
        // The input that the next frames see.
        public static readonly HashSet<string> buttons = new HashSet<string>();
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition;

        /// <summary>Destroys the scene and clears all state; the next run starts in the given scene.</summary>
        public static void Reset(string startScene = "")
        {
            foreach (GameObject go in scene.ToArray()) DestroyNow(go);
            destroys.Clear(); timers.Clear(); endOfFrame.Clear(); loaded.Clear();
            frame = 0; pendingScene = null; sceneName = startScene; sceneBuilt = null;
            if (dataPath != null && Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
            dataPath = Directory.CreateTempSubdirectory("game").FullName;
            gui.Clear(); click = null; errors.Clear();
            buttons.Clear(); keys.Clear(); axes.Clear(); touches = new Touch[0]; mousePosition = Vector3.zero;
            Input.lastButtons.Clear(); Input.lastKeys.Clear();
            Time.time = Time.deltaTime = 0; Time.timeScale = 1;
            PlayerPrefs.values.Clear();
            Application.quitRequested = false; Application.openedURL = null;
            // Random is seeded with 0 on each reset, so every run draws the same numbers, while
            // Unity seeds it differently at each start.
            Random.InitState(0);
        }

        /// <summary>Keeps the object and its children out of the scene: never updated or found, only copied.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            scene.Remove(go);
            foreach (Transform child in go.transform.children) Prefab(child.gameObject);
            return go;
        }

        public static void Run(float seconds, float dt = 1f / 60)
        {
            for (float t = 0; t < seconds - 1e-4f; t += dt) Step(dt);
        }

        public static void Step(float dt = 1f / 60)
        {
            frame++;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            // Start runs in up to three passes, so scripts made ready by another script's Start
            // still start in this frame. A Start declared as IEnumerator is only invoked here, so
            // its body never runs, while Unity runs it as a coroutine.
            for (int pass = 0; pass < 3; pass++)
                foreach (MonoBehaviour b in Behaviours().Where(b => !b.started).ToList())
                    if (Ready(b)) { b.started = true; Call(b, "Start", null); }
            // FixedUpdate and the rigidbody step run exactly once per frame with that frame's
            // delta time, while Unity runs them at a fixed timestep, zero or more times per frame.
            Phase("FixedUpdate");
            foreach (Rigidbody rb in Live().SelectMany(g => g.components.OfType<Rigidbody>()).ToList()) rb.Step(Time.deltaTime);
            Phase("Update");
            foreach (Timer t in timers.ToList())
            {
                if (!Object.Alive(t.owner)) timers.Remove(t);
                else if (t.frame < frame && Time.time + 1e-4f >= t.due)
                {
                    timers.Remove(t);
                    if (t.invoke != null) Call(t.owner, t.invoke, null);
                    else if (t.owner.gameObject.activeInHierarchy) Resume(t.owner, t.routine);
                }
            }
            Phase("LateUpdate");
            gui.Clear();
            // OnGUI runs once per frame here, while Unity calls it once for each GUI event, such
            // as layout and repaint, so often more than once a frame.
            Phase("OnGUI");
            click = null;
            foreach (Timer t in endOfFrame.ToList())
            {
                endOfFrame.Remove(t);
                if (Object.Alive(t.owner) && t.owner.gameObject.activeInHierarchy) Resume(t.owner, t.routine);
            }
            foreach (var d in destroys.ToList())
                if (d.Value <= Time.time) { destroys.Remove(d); DestroyNow(d.Key); }
            if (pendingScene != null)
            {
                foreach (GameObject go in scene.ToList())
                    if ((object)go.transform.parent == null && !go.keep) DestroyNow(go);
                sceneName = pendingScene;
                pendingScene = null;
                if (sceneBuilt != null) sceneBuilt(sceneName);
            }
            Input.lastButtons.Clear(); Input.lastButtons.UnionWith(buttons);
            Input.lastKeys.Clear(); Input.lastKeys.UnionWith(keys);
        }

        internal static IEnumerable<GameObject> Live() { return scene.Where(g => !g.destroyed && g.activeInHierarchy).ToList(); }
        /// <summary>The object and its active children, in hierarchy order.</summary>
        internal static IEnumerable<GameObject> Tree(GameObject go)
        {
            if (!go.activeInHierarchy) return Enumerable.Empty<GameObject>();
            return new[] { go }.Concat(go.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));
        }
        static IEnumerable<MonoBehaviour> Behaviours() { return Live().SelectMany(g => g.components.OfType<MonoBehaviour>()); }
        static bool Ready(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }
        static void Phase(string method)
        {
            foreach (MonoBehaviour b in Behaviours().ToList())
                if (b.started && Ready(b)) Call(b, method, null);
        }

        static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
        /// <summary>The methods of that name that the script declares, public or not, its base classes included.</summary>
        static MethodInfo[] Methods(Type type, string name)
        {
            MethodInfo[] found;
            if (!methods.TryGetValue(type.FullName + "." + name, out found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name && m.GetParameters().Length <= 1));
                methods[type.FullName + "." + name] = found = list.ToArray();
            }
            return found;
        }

        /// <summary>Calls the method by name with the value, or with none when it takes no parameter; an exception is logged, as Unity does.</summary>
        internal static object Call(Component target, string method, object value)
        {
            MethodInfo m = Methods(target.GetType(), method).FirstOrDefault();
            if (m == null) return null;
            try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return null; }
        }

        internal static void Send(GameObject go, string method, object value, SendMessageOptions options, bool broadcast)
        {
            bool received = false;
            foreach (GameObject g in broadcast ? Tree(go) : go.activeInHierarchy ? new[] { go } : new GameObject[0])
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                    if (Methods(b.GetType(), method).Length > 0) { Call(b, method, value); received = true; }
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + method + " has no receiver");
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            try { if (!routine.MoveNext()) return; }
            catch (Exception e) { Debug.LogError(e); return; }
            object y = routine.Current;
            // Only WaitForSeconds and WaitForEndOfFrame are told apart. Any other yielded value, a
            // nested coroutine included, resumes on the next frame, while Unity waits for a nested
            // coroutine to finish.
            var t = new Timer { owner = owner, routine = routine, due = Time.time + (y is WaitForSeconds ? ((WaitForSeconds)y).seconds : 0), frame = frame };
            (y is WaitForEndOfFrame ? endOfFrame : timers).Add(t);
        }

        /// <summary>Awake for each component of the active hierarchy that has not had it yet.</summary>
        internal static void AwakeAll(GameObject go)
        {
            if (go.prefab) return;
            foreach (Component c in Tree(go).SelectMany(g => g.components).ToList())
                if (!c.awoken)
                {
                    c.awoken = true;
                    if (c is MonoBehaviour) Call(c, "Awake", null);
                }
        }

        /// <summary>
        /// No OnDestroy is called here, unlike Unity, which calls it on scripts being destroyed
        /// once they have been active.
        /// </summary>
        static void DestroyNow(Object o)
        {
            GameObject go = o as GameObject;
            if (o.destroyed) return;
            if ((object)go == null)
            {
                o.destroyed = true;
                ((Component)o).gameObject.components.Remove((Component)o);
                return;
            }
            foreach (Transform t in go.transform.children.ToList()) DestroyNow(t.gameObject);
            if ((object)go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            scene.Remove(go);
        }

        /// <summary>
        /// Instantiate: copies the hierarchy with its components. Engine components keep all their data,
        /// scripts their public fields; arrays, lists and serializable classes are copied, and references
        /// into the copied hierarchy point at the copy. The copy then gets Awake.
        /// </summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(src, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
            copy.name = src.name + "(Clone)";
            copy.transform.localPosition = position ?? src.transform.position;
            copy.transform.localRotation = rotation ?? src.transform.rotation;
            AwakeAll(copy);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.SetActive(src.activeSelf);
            go.tag = src.tag;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                go.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children)
                ((GameObject)CopyTree(child.gameObject, map)).transform.parent = go.transform;
            return go;
        }

        static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
        {
            for (Type t = type; t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                // Scripts get only their public fields copied, while Unity's Instantiate also
                // copies private fields marked SerializeField.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && (engine || f.IsPublic)) f.SetValue(to, Copy(f.GetValue(from), map));
            }
        }

        static object Copy(object v, Dictionary<object, object> map)
        {
            object mapped;
            if (v == null) return null;
            if (map.TryGetValue(v, out mapped)) return mapped;
            Type t = v.GetType();
            if (v is Object || v is string || t.IsValueType) return v;
            Array a = v as Array;
            if (a != null)
            {
                Array n = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList && t.IsGenericType)
            {
                var n = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) n.Add(Copy(e, map));
                return n;
            }
            if ((t.Attributes & TypeAttributes.Serializable) != 0 && t.GetConstructor(Type.EmptyTypes) != null)
            {
                object n = Activator.CreateInstance(t);
                CopyFields(v, n, t, map);
                return n;
            }
            return v;
        }
    }
}
