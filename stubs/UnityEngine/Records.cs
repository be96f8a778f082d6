// Stand-in of the Unity engine, written from the calls in src/: components and services that only keep a
// record of what the scripts asked for (no rendering, no sound), so that the host part and tests can read it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
        /// <summary>The hash of the state played last.</summary>
        [NonSerialized] public int state;

        public void Play(string stateName) { state = StringToHash(stateName); }
        public void Play(int stateNameHash) { state = stateNameHash; }
        public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
        public void SetBool(int id, bool value) { bools[id] = value; }
        public bool GetBool(string name) { bool v; return bools.TryGetValue(StringToHash(name), out v) && v; }
        /// <summary>A trigger is kept as a parameter that stays set.</summary>
        public void SetTrigger(string name) { SetBool(name, true); }
        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name) h = (h ^ c) * 16777619;
            return (int)h;
        }
    }

    public sealed class AudioClip : Object
    {
        public float length = 1;
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        [NonSerialized] public readonly List<AudioClip> played = new List<AudioClip>();
        [NonSerialized] float end = -1;

        /// <summary>True until the clip played last has run its length.</summary>
        public bool isPlaying { get { return Time.time < end; } }
        public void Play() { PlayOneShot(clip); }
        public void PlayOneShot(AudioClip clip)
        {
            played.Add(clip);
            end = Time.time + (clip ? clip.length : 0);
        }
    }

    public sealed class Sprite : Object { }
    public sealed class GUISkin : Object { }

    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>The enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get { return Host.Live().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled); }
        }
        float TanHalf { get { return (float)Math.Tan(fieldOfView * Math.PI / 360); } }
        float Aspect { get { return (float)Screen.width / Screen.height; } }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 d = new Vector3((position.x / Screen.width * 2 - 1) * TanHalf * Aspect, (position.y / Screen.height * 2 - 1) * TanHalf, 1);
            return new Ray(transform.position, transform.rotation * d);
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((l.x / (l.z * TanHalf * Aspect) + 1) / 2 * Screen.width, (l.y / (l.z * TanHalf) + 1) / 2 * Screen.height, l.z);
        }
        public Vector3 ScreenToViewportPoint(Vector3 position) { return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z); }
    }

    public class Material : Object
    {
        [NonSerialized] readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
        public Color GetColor(string propertyName) { Color c; colors.TryGetValue(propertyName, out c); return c; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        [NonSerialized] Material mat;
        public Material material { get { return mat ?? (mat = new Material()); } }
    }
    public sealed class SpriteRenderer : Renderer { public Sprite sprite; }
    public sealed class MeshRenderer : Renderer { }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true, blocksRaycasts = true;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame { }

    public sealed class Gizmos
    {
        public static Color color;
        /// <summary>
        /// Draws nothing in this stub, unlike Unity, which draws a solid sphere gizmo in the Scene
        /// view.
        /// </summary>
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    /// <summary>What an OnGUI pass shows goes to Host.gui; a button is pressed when its label is Host.click.</summary>
    public class GUI
    {
        public static GUISkin skin;
        public static void Box(Rect position, string text) { Host.gui.Add(text); }
    }
    public class GUILayout
    {
        public static bool Button(string text) { Host.gui.Add(text); return text == Host.click; }
        public static void Label(string text) { Host.gui.Add(text); }
    }

    public class AsyncOperation { }

    public sealed class Application
    {
        public static bool quitRequested;
        public static string openedURL;
        public static string persistentDataPath { get { return Host.dataPath; } }
        /// <summary>The scene changes at the end of the frame.</summary>
        public static void LoadLevel(string name) { Host.pendingScene = name; }
        /// <summary>
        /// The returned operation is empty, without the isDone or progress of Unity's
        /// AsyncOperation; the scene still changes through LoadLevel at the end of the frame.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(string levelName) { LoadLevel(levelName); return new AsyncOperation(); }
        /// <summary>
        /// Only sets quitRequested in this stub; Unity closes the running player and ignores the
        /// call in the editor.
        /// </summary>
        public static void Quit() { quitRequested = true; }
        /// <summary>
        /// Only records the URL in this stub; Unity opens it with the system's browser or handler.
        /// </summary>
        public static void OpenURL(string url) { openedURL = url; }
    }

    public enum QualityLevel { Simple = 2, Good = 3, Fantastic = 5 }
    public sealed class QualitySettings : Object { public static QualityLevel currentLevel; }
    public sealed class RenderSettings : Object { public static float fogStartDistance, fogEndDistance; }

    /// <summary>Kept in memory.</summary>
    public sealed class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key) { object v; return values.TryGetValue(key, out v) ? v as string ?? "" : ""; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; }
    }

    /// <summary>Reads Resources/ beside the program: a .prefab file is a blank prefab, any other file a TextAsset.</summary>
    public sealed class Resources
    {
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
        public static Object Load(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            if (!file.EndsWith(".prefab")) return new TextAsset { name = path, bytes = File.ReadAllBytes(file) };
            GameObject prefab;
            if (!Host.loaded.TryGetValue(path, out prefab)) Host.loaded[path] = prefab = Host.Prefab(new GameObject(path));
            return prefab;
        }
    }

    public class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); Host.errors.Add(message.ToString()); }
        /// <summary>
        /// Draws nothing in this stub, unlike Unity, which draws the line in the Scene view for the
        /// given duration.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }
}
