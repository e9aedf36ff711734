// Stand-in for the Unity engine's services (not Unity itself): the game clock, Application, PlayerPrefs
// kept in a file, Resources read from the Resources/ folder, WWW reading file:// and http:// for real,
// audio that keeps state only (no sound device), colliders, and the small value types the code uses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {

    public static class Time {
        public static float time { get; internal set; }
        // fixed frames: the host advances the game clock thirty frames a second
        public static float deltaTime { get { return 1f / 30f; } }
    }

    public static class Application {
        internal static string strLevel = "";
        public static string loadedLevelName { get { return strLevel; } }
        public static void LoadLevel(string name) { Engine.strPendingScene = name; }
        public static string temporaryCachePath {
            get {
                string s = Path.Combine(PlayerPrefs.Folder, "cache");
                Directory.CreateDirectory(s);
                return s;
            }
        }
        /// <summary>
        /// The URL is only logged, while Unity opens it in the browser or app the platform picks.
        /// </summary>
        public static void OpenURL(string url) { Host.Output("OpenURL: " + url); }
    }

    /// <summary>Kept in the file "playerprefs.txt" of the folder that PLAYERPREFS_DIR names.</summary>
    public static class PlayerPrefs {
        static Dictionary<string, string> dic;
        internal static string Folder {
            get {
                string s = Environment.GetEnvironmentVariable("PLAYERPREFS_DIR");
                if (string.IsNullOrEmpty(s)) s = Path.Combine(Path.GetTempPath(), "game-playerprefs");
                Directory.CreateDirectory(s);
                return s;
            }
        }
        static string FilePath { get { return Path.Combine(Folder, "playerprefs.txt"); } }
        static Dictionary<string, string> Dic {
            get {
                if (dic == null) {
                    dic = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (string l in File.ReadAllLines(FilePath)) {
                            int t = l.IndexOf('\t');
                            if (t > 0) dic[l.Substring(0, t)] = l.Substring(t + 1);
                        }
                }
                return dic;
            }
        }
        internal static void Reload() { dic = null; }

        public static bool HasKey(string key) { return Dic.ContainsKey(key); }
        public static void DeleteKey(string key) { Dic.Remove(key); }
        public static void DeleteAll() { Dic.Clear(); }
        public static int GetInt(string key, int def = 0) {
            return Dic.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : def;
        }
        public static float GetFloat(string key, float def = 0f) {
            return Dic.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : def;
        }
        public static string GetString(string key, string def = "") { return Dic.TryGetValue(key, out string v) ? v : def; }
        public static void SetInt(string key, int v) { Dic[key] = v.ToString(CultureInfo.InvariantCulture); }
        public static void SetFloat(string key, float v) { Dic[key] = v.ToString(CultureInfo.InvariantCulture); }
        public static void SetString(string key, string v) { Dic[key] = v; }
        /// <summary>
        /// Nothing else writes the file, while Unity also saves PlayerPrefs when the application
        /// quits.
        /// </summary>
        public static void Save() { File.WriteAllLines(FilePath, Dic.Select(k => k.Key + "\t" + k.Value)); }
    }

    public static class Resources {
        // text files give a TextAsset, clip files an AudioClip, prefab files a GameObject
        public static Object Load(string path) {
            string dir = Path.Combine(Host.Root, "Resources", Path.GetDirectoryName(path) ?? "");
            string file = Directory.Exists(dir)
                ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(f => f).FirstOrDefault() : null;
            if (file == null) return null;
            string name = Path.GetFileName(path);
            switch (Path.GetExtension(file)) {
                case ".prefab":
                    return new GameObject(name, false) { bAsset = true, strSourcePath = file };
                case ".wav": case ".ogg": case ".mp3":
                    // a blank placeholder clip stands for a one-second sound
                    return new AudioClip { name = name, length = 1f };
                default:
                    return new TextAsset { name = name, bytes = File.ReadAllBytes(file) };
            }
        }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
        /// <summary>
        /// This does nothing and returns nothing, while Unity frees unreferenced assets and returns
        /// an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    public class TextAsset : Object {
        public byte[] bytes;
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
    }

    public static class Debug {
        public static void Log(object o) { Host.Output(o?.ToString() ?? "Null"); }
        public static void LogWarning(object o) { Host.Output("warning: " + o); }
        public static void LogError(object o) { Host.Output("error: " + o); }
    }

    /// <summary>Fetched at once when made, so the game clock can't time it out.</summary>
    public class WWW : IDisposable {
        static readonly HttpClient client = new HttpClient();
        public string url, error;
        public byte[] bytes = new byte[0];
        Task task;
        public bool isDone { get { return task == null || task.IsCompleted; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public WWW(string url) {
            this.url = url;
            try {
                // a relative file:// path is read from the game's root folder
                if (url.StartsWith("file://")) bytes = File.ReadAllBytes(Path.Combine(Host.Root, url.Substring(7)));
                // http: a reply within a second of real time is in at once; a slower one finishes
                // in the background, as on a device, while the game clock runs on
                else { task = Fetch(); task.Wait(1000); }
            } catch (Exception e) {
                error = e.Message;
            }
        }
        async Task Fetch() {
            try {
                HttpResponseMessage r = await client.GetAsync(url);
                byte[] b = await r.Content.ReadAsByteArrayAsync();
                if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
                bytes = b;
            } catch (Exception e) {
                error = e.Message;
            }
        }
        /// <summary>
        /// This does nothing, while Unity's Dispose aborts a request still running and releases its
        /// resources.
        /// </summary>
        public void Dispose() { }
    }

    public class AudioClip : Object {
        public float length;
    }

    /// <summary>Keeps state only: there is no sound device.</summary>
    public class AudioSource : Behaviour {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        bool bPlaying;
        float fStart;
        // a clip that does not loop ends after its length
        public bool isPlaying { get { return bPlaying && (loop || Time.time - fStart < clip.length); } }
        public void Play() { bPlaying = clip != null; fStart = Time.time; }
        public void Stop() { bPlaying = false; }
        public void Pause() { bPlaying = false; }
    }

    public class Collider : Behaviour { }
    public class BoxCollider : Collider { }

    public static class Handheld {
        public static void Vibrate() { Host.Output("Vibrate"); }
    }

    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0f) { }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        /// <summary>
        /// t is not clamped, so a = (0,0,0), b = (1,0,0), t = 2 gives (2,0,0), while Unity's
        /// Vector3.Lerp clamps t to [0, 1] and would return (1,0,0).
        /// </summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
        /// <summary>
        /// Each component is compared exactly, while Unity's == treats vectors closer than about
        /// 1e-5 as equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 v && v == this; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z); }
    }

    public struct Quaternion {
        public float x, y, z, w;
        public static Quaternion identity { get { return new Quaternion { w = 1f }; } }
        /// <summary>
        /// The angles are stored as they are with w = 1 and no real rotation is built, while Unity
        /// converts Euler angles in degrees into a unit quaternion.
        /// </summary>
        public static Quaternion Euler(Vector3 v) { return new Quaternion { x = v.x, y = v.y, z = v.z, w = 1f }; }
    }

    public struct Color {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
    }

    public struct Color32 {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Mathf {
        public static float Max(float a, float b) { return Math.Max(a, b); }
        public static int Max(int a, int b) { return Math.Max(a, b); }
        public static float Min(float a, float b) { return Math.Min(a, b); }
        public static float Clamp01(float f) { return Math.Max(0f, Math.Min(1f, f)); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
    }

    public static class Random {
        /// <summary>
        /// The fixed seed 1 gives the same sequence on every run, while Unity seeds randomly at
        /// startup, and the float Range here never returns max, which Unity's range includes.
        /// </summary>
        static System.Random rnd = new System.Random(1);
        public static float Range(float min, float max) { return min + (float)rnd.NextDouble() * (max - min); }
        public static int Range(int min, int max) { return rnd.Next(min, max); }
    }
}
