// Stand-in for the engine's services: Time, Input, Application, PlayerPrefs (one file under
// persistentDataPath), Debug, scenes, WWW (file:// URLs), Camera, Animator, audio that only keeps
// its state, and rendering reduced to blank placeholder textures.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        public static float time { get { return (float)now; } }
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// This is fixed at 0.02 with no setter; in Unity it can be assigned, and 0.02 is only its
        /// default.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode { None, Escape, J, K, S, W }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> nextDown = new HashSet<KeyCode>(), nextUp = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        public static string loadedLevelName { get { return Host.scene; } }
        public static int loadedLevel { get { return Host.sceneNames.IndexOf(Host.scene); } }
        public static void LoadLevel(string name) { Host.pendingScene = name; }
        public static void LoadLevel(int index) { Host.pendingScene = Host.sceneNames[index]; }

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Company", "ProductName");
                Directory.CreateDirectory(path);
                return path;
            }
        }
        public static string bundleIdentifier { get { return Environment.GetEnvironmentVariable("BUNDLE_IDENTIFIER") ?? "com.Company.ProductName"; } }

        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
        public static void Quit() { PlayerPrefs.Save(); Host.QuitRequested = true; }
        /// <summary>
        /// This writes a blank 4x4 PNG in persistentDataPath instead of the rendered screen that
        /// Unity captures.
        /// </summary>
        public static void CaptureScreenshot(string filename) { File.WriteAllBytes(Path.Combine(persistentDataPath, filename), new Texture2D(4, 4).EncodeToPNG()); }
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> prefs;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
        static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                        foreach (var line in File.ReadAllLines(FilePath))
                        {
                            var p = line.Split('\t', 3);
                            prefs[p[0]] = p[1] == "i" ? int.Parse(p[2]) : p[2];
                        }
                }
                return prefs;
            }
        }
        public static int GetInt(string key, int defaultValue = 0) { object v; return Prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { object v; return Prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static void SetInt(string key, int value) { Prefs[key] = value; }
        public static void SetString(string key, string value) { Prefs[key] = value; }
        public static void Save() { File.WriteAllLines(FilePath, Prefs.Select(p => p.Key + "\t" + (p.Value is int ? "i" : "s") + "\t" + p.Value)); }
    }

    public class WWW
    {
        public byte[] bytes { get; }
        public Texture2D texture { get { return new Texture2D(bytes); } }
        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring(7) : null;
            bytes = path != null && File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public static Camera main
        {
            get { return Host.objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera").SelectMany(g => g.GetComponents<Camera>()).FirstOrDefault(c => c.enabled); }
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [SerializeField] internal Dictionary<string, KeyValuePair<string, float>> events = new Dictionary<string, KeyValuePair<string, float>>();

        public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
        /// <summary>
        /// Only the value is stored, and there is no state machine. A true value can schedule the
        /// delayed message that the events map names for it, and the message is sent only if the
        /// bool is still true when the delay ends.
        /// </summary>
        public void SetBool(string name, bool value)
        {
            bools[name] = value;
            KeyValuePair<string, float> e;
            if (value && events.TryGetValue(name, out e))
                Host.Later(this, e.Value, () => { if (GetBool(name)) Host.Send(gameObject, e.Key, null, false); });
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute, playOnAwake = true;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        internal Texture2D(byte[] png)
        {
            // Only the size is read, taken from the PNG header; the pixels are not decoded, and
            // data under 24 bytes leaves a 0x0 texture. Unity decodes the full image.
            if (png.Length >= 24) { width = BigEndian(png, 16); height = BigEndian(png, 20); }
        }
        static int BigEndian(byte[] b, int i) { return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3]; }

        /// <summary>A blank, fully transparent RGBA image of this size as PNG bytes.</summary>
        public byte[] EncodeToPNG()
        {
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new MemoryStream();
            header.Write(Int(width)); header.Write(Int(height)); header.Write(new byte[] { 8, 6, 0, 0, 0 });
            var pixels = new MemoryStream();
            using (var z = new ZLibStream(pixels, CompressionLevel.Optimal)) z.Write(new byte[(width * 4 + 1) * height]);
            Chunk(png, "IHDR", header.ToArray());
            Chunk(png, "IDAT", pixels.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }
        static byte[] Int(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }
        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
            }
            s.Write(Int(data.Length)); s.Write(body); s.Write(Int((int)~crc));
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public void SetTexture(string name, Texture value) { textures[name] = value; }
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Host.pendingScene = sceneName; }
        public static Scene GetActiveScene() { return new Scene { name = Host.scene }; }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class VerticalLayoutGroup : MonoBehaviour { }
    public class ContentSizeFitter : MonoBehaviour { }
    public class ToggleGroup : MonoBehaviour { }
}
