// Stand-in for Unity's components, assets and services that the game's scripts call: camera,
// animator, colliders, audio (the speaker prints what it plays), assets, Resources, time, input,
// screen, application, log, PlayerPrefs, layers, immediate GUI and gizmos (drawn as text),
// scene loading and the Unity Ads service (a plain stand-in that plays its ad at once).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        // The camera's position is the screen's centre, one unit one pixel.
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            // Unity projects the point through the camera's rotation, projection and viewport
            // rect; this stub only offsets it by the camera position and ignores all three.
            return new Vector3(Screen.width / 2f + p.x - c.x, Screen.height / 2f + p.y - c.y, p.z - c.z);
        }
        protected internal override string LookText() { return "camera " + rect; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        protected internal override string LookText() { return bools.Count == 0 ? null : string.Join(" ", bools.Select(b => b.Key + "=" + b.Value)); }
    }

    public class Collider : Behaviour { }
    public class BoxCollider : Collider { }

    public class MeshRenderer : Component
    {
        public Material material;
        protected internal override string LookText()
        {
            return material == null ? null : "material " + material.name + " " + string.Join(",", material.textures.Select(t => t.Key + "=" + t.Value.name));
        }
    }

    public class AudioClip : Object { }
    public class Texture : Object { }
    public class TextAsset : Object { public string text { get; internal set; } }
    public class Material : Object
    {
        internal readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public void SetTexture(string name, Texture value) { textures[name] = value; }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public AudioClip clip;
        public bool loop;
        bool Audible { get { return enabled && gameObject.activeInHierarchy; } }
        public void Play() { if (Audible && clip != null) Console.WriteLine("[sound] bgm " + clip.name); }
        // A play-on-awake source (as AddComponent makes it) plays its clip from the start when enabled again.
        internal override void Reenabled() { Play(); }
        /// <summary>
        /// The body is empty, so nothing stops, whereas Unity's Stop halts the source's playback.
        /// </summary>
        public void Stop() { }
        public void PlayOneShot(AudioClip c) { if (Audible && c != null) Console.WriteLine("[sound] fx " + c.name); }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Host.Asset(path); }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Host.Folder, "Resources", path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Load(path + "/" + Path.GetFileNameWithoutExtension(f)) as T).Where(a => a != null).ToArray();
        }
    }

    public static class Time
    {
        public static float deltaTime { get { return Host.FrameTime; } }
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode key) { return Host.keys.Contains(key); }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? ".", ".config", "unity3d", "Program");
                Directory.CreateDirectory(p);
                return p;
            }
        }
        public static NetworkReachability internetReachability
        {
            get { return Host.network ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }
        public static void Quit() { Host.Quitting = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this in-memory table and are gone when the process ends, while
        /// Unity's PlayerPrefs persist them to storage.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static int GetInt(string key) { return ints.TryGetValue(key, out int v) ? v : 0; }
    }

    public static class LayerMask
    {
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Doll" };
        public static int NameToLayer(string layerName) { return layerName == "" ? -1 : Array.IndexOf(layers, layerName); }
    }

    public enum TextAnchor { UpperLeft }
    public class GUIStyleState { public Color textColor; }
    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }
    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style)
        {
            Console.WriteLine("gui " + position + " size " + style.fontSize + ": " + text);
        }
    }
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawSphere(Vector3 center, float radius)
        {
            Console.WriteLine("gizmo sphere " + center + " radius " + radius.ToString(CultureInfo.InvariantCulture) + Tint());
        }
        public static void DrawCube(Vector3 center, Vector3 size) { Console.WriteLine("gizmo cube " + center + " size " + size + Tint()); }
        static string Tint() { return string.Format(CultureInfo.InvariantCulture, " colour ({0}, {1}, {2}, {3})", color.r, color.g, color.b, color.a); }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        // Done at the end of the frame: every root not kept is destroyed and the scene is built.
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            Host.pending.Add((sceneName, op));
            return op;
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;
        public static bool isSupported { get { return true; } }
        /// <summary>
        /// This is always false here, because Show finishes before it returns.
        /// </summary>
        public static bool isShowing { get; }
        public static void Initialize(string gameId, bool testMode) { initialized = true; }
        public static bool IsReady(string placementId) { return initialized && Host.adsOn; }
        /// <summary>
        /// Unlike the real service, no ad plays: the placement is printed and the callback receives
        /// Finished before Show returns.
        /// </summary>
        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("[ad] " + placementId + " played");
            options.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
