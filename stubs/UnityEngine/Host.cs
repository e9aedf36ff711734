// Stand-in for the host program (not Unity itself): the controls that examples/Play and the tests use
// in place of a device: start afresh, load a scene, run frames for game time, tap an object (the
// OnClick that NGUI sends), send a message, and print what is on screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine {

    public static class Host {
        static string strRoot;
        /// <summary>Every line the game logged, and each scene loaded, since the last start.</summary>
        public static List<string> Logs = new List<string>();
        public static event Action<string> OnOutput;

        /// <summary>The folder holding Scenes/ and Resources/: GAME_ROOT, or the nearest above the program.</summary>
        public static string Root {
            get {
                if (strRoot != null) return strRoot;
                strRoot = Environment.GetEnvironmentVariable("GAME_ROOT");
                for (string d = AppContext.BaseDirectory; string.IsNullOrEmpty(strRoot) && d != null; d = Path.GetDirectoryName(d))
                    if (Directory.Exists(Path.Combine(d, "Scenes")) && Directory.Exists(Path.Combine(d, "Resources"))) strRoot = d;
                return strRoot;
            }
        }

        internal static void Output(string s) {
            Logs.Add(s);
            OnOutput?.Invoke(s);
        }

        /// <summary>Starts afresh: no objects, clock at 0, PlayerPrefs read again; then loads the scene.</summary>
        public static void Start(string scene = "Title") {
            Engine.Reset();
            Logs.Clear();
            LoadScene(scene);
        }

        public static void LoadScene(string scene) {
            Application.LoadLevel(scene);
            Engine.EndOfFrame();
        }

        public static string Scene { get { return Application.loadedLevelName; } }

        public static void Run(float seconds) {
            for (float t = 0; t < seconds - 1e-4f; t += Time.deltaTime) Engine.Frame();
        }

        public static GameObject Find(string name) { return GameObject.Find(name); }

        /// <summary>The NGUI click on the active object NAME; refused when its collider is off.</summary>
        public static bool Tap(string name) {
            GameObject go = GameObject.Find(name);
            if (go == null) { Output("tap: no active object " + name); return false; }
            BoxCollider bc = go.listComp.OfType<BoxCollider>().FirstOrDefault();
            if (bc != null && !bc.enabled) { Output("tap: collider of " + name + " is off"); return false; }
            go.SendMessage("OnClick");
            Engine.EndOfFrame();
            return true;
        }

        public static bool Send(string name, string func, params string[] args) {
            GameObject go = GameObject.Find(name);
            if (go == null) { Output("send: no active object " + name); return false; }
            go.SendMessage(func, args);
            Engine.EndOfFrame();
            return true;
        }

        /// <summary>The active objects, with their sprite names, label texts and the clips playing.</summary>
        public static string Show() {
            var sb = new StringBuilder();
            foreach (GameObject go in Engine.AllObjects().Where(g => g.transform.parent == null)) Show(go, 0, sb);
            return sb.ToString();
        }

        static void Show(GameObject go, int depth, StringBuilder sb) {
            if (!go.activeSelf || go.bBlank) return;
            sb.Append(new string(' ', depth * 2)).Append(go.name);
            foreach (Component c in go.listComp) {
                if (c is UISprite s && s.enabled && !string.IsNullOrEmpty(s.spriteName)) sb.Append(" [sprite " + s.spriteName + "]");
                if (c is UILabel l && !string.IsNullOrEmpty(l.text)) sb.Append(" [label \"" + l.text.Replace("\n", "\\n") + "\"]");
                if (c is AudioSource a && a.isPlaying) sb.Append(" [playing " + a.clip.name + "]");
            }
            sb.AppendLine();
            foreach (Transform t in go.transform.listChild) Show(t.gameObject, depth + 1, sb);
        }
    }
}
