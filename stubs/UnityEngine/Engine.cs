// Stand-in for the Unity engine's player loop (not Unity itself): the objects alive, the messages
// Awake/Start/Update/OnGUI/OnDestroy/OnLevelWasLoaded found by name whatever their access,
// SendMessage, coroutines, Invoke, Destroy at the end of the frame and scene loading from Scenes/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

    internal static class Engine {
        const BindingFlags ALL = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static List<GameObject> listObj = new List<GameObject>();
        static List<KeyValuePair<Object, float>> listDestroy = new List<KeyValuePair<Object, float>>();
        internal static string strPendingScene;
        internal static int iFrame;
        internal static bool bBuilding;

        internal static void Register(GameObject go) { listObj.Add(go); }
        internal static IEnumerable<GameObject> AllObjects() { return listObj.Where(g => !g.bDestroyed).ToList(); }

        // ---- messages ----
        static MethodInfo FindMethod(Type t, string name, bool bArg, object arg) {
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
                MethodInfo[] ms = t.GetMethods(ALL).Where(m => m.Name == name).ToArray();
                MethodInfo one = ms.FirstOrDefault(m => m.GetParameters().Length == 1
                    && (arg == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)));
                MethodInfo none = ms.FirstOrDefault(m => m.GetParameters().Length == 0);
                if (bArg && one != null) return one;
                if (none != null) return none;
                if (one != null) return one;
            }
            return null;
        }

        static object Invoke(MonoBehaviour mb, MethodInfo m, object arg) {
            try {
                return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
            } catch (TargetInvocationException e) {
                LogException(e.InnerException, mb);
                return null;
            }
        }

        internal static void LogException(Exception e, Object o) {
            Debug.LogError(e.GetType().Name + ": " + e.Message + " (" + o?.name + ")\n" + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
        }

        // Calls a message on one behaviour; an IEnumerator answer runs as a coroutine, as Start may
        internal static bool Call(MonoBehaviour mb, string name, object arg = null, bool bArg = false) {
            MethodInfo m = FindMethod(mb.GetType(), name, bArg, arg);
            if (m == null) return false;
            object r = Invoke(mb, m, arg);
            if (r is IEnumerator e) StartCoroutine(mb, e, name);
            return true;
        }

        internal static IEnumerator CallForEnumerator(MonoBehaviour mb, string name, object arg) {
            MethodInfo m = FindMethod(mb.GetType(), name, arg != null, arg);
            // unlike a message, a coroutine started with a value needs a method that takes it
            if (m != null && arg != null && m.GetParameters().Length == 0) m = null;
            return m != null && typeof(IEnumerator).IsAssignableFrom(m.ReturnType) ? Invoke(mb, m, arg) as IEnumerator : null;
        }

        internal static void SendMessage(GameObject go, string name, object arg, bool bArg) {
            if (!go.activeInHierarchy) return;
            bool bFound = false;
            foreach (MonoBehaviour mb in go.listComp.OfType<MonoBehaviour>().ToList())
                if (!mb.bDestroyed && mb.bAwoken) bFound |= Call(mb, name, arg, bArg);
            if (!bFound) Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
        }

        // ---- life cycle ----
        internal static Component AddComponent(GameObject go, Type t, bool bAwake) {
            Component c = (Component)Activator.CreateInstance(t, true);
            c.gameObject = go;
            go.listComp.Add(c);
            if (bAwake && !bBuilding && c is MonoBehaviour mb && go.activeInHierarchy) Awake(mb);
            return c;
        }

        static void Awake(MonoBehaviour mb) {
            if (mb.bAwoken || mb.bDestroyed) return;
            mb.bAwoken = true;
            Call(mb, "Awake");
            if (mb.bEnabled && !mb.bDestroyed) Call(mb, "OnEnable");
        }

        static IEnumerable<GameObject> Tree(GameObject go) {
            yield return go;
            foreach (Transform t in go.transform.listChild.ToList())
                foreach (GameObject g in Tree(t.gameObject)) yield return g;
        }

        internal static void OnActivated(GameObject go) {
            foreach (GameObject g in Tree(go).Where(g => g.activeInHierarchy).ToList())
                foreach (MonoBehaviour mb in g.listComp.OfType<MonoBehaviour>().ToList())
                    if (!mb.bAwoken) Awake(mb); else if (mb.bEnabled) Call(mb, "OnEnable");
        }

        // Deactivating an object stops the coroutines of its scripts, as in Unity
        internal static void OnDeactivated(GameObject go) {
            foreach (GameObject g in Tree(go).ToList())
                foreach (MonoBehaviour mb in g.listComp.OfType<MonoBehaviour>()) {
                    mb.StopAllCoroutines();
                    if (mb.bAwoken && mb.bEnabled) Call(mb, "OnDisable");
                }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator e, string name) {
            Coroutine c = new Coroutine { strName = name };
            if (!mb.gameObject.activeInHierarchy) {
                Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
                return c;
            }
            c.stack.Push(e);
            mb.listCoroutine.Add(c);
            Step(mb, c);
            return c;
        }

        static void Step(MonoBehaviour mb, Coroutine c) {
            c.fWakeTime = -1f; c.waitFor = null;
            while (!c.bDone) {
                IEnumerator top = c.stack.Peek();
                bool bMore;
                try { bMore = top.MoveNext(); } catch (Exception e) { LogException(e, mb); c.bDone = true; break; }
                if (!bMore) {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.bDone = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                if (y is WaitForSeconds w) c.fWakeTime = Time.time + w.fSeconds;
                else if (y is Coroutine other) c.waitFor = other;
                else c.fWakeTime = Time.time;
                c.iWakeFrame = iFrame + 1;
                break;
            }
        }

        static void RunCoroutines(MonoBehaviour mb) {
            foreach (Coroutine c in mb.listCoroutine.ToList()) {
                if (c.bDone || c.iWakeFrame > iFrame || Time.time + 1e-4f < c.fWakeTime) continue;
                if (c.waitFor != null && !c.waitFor.bDone) continue;
                if (mb.bDestroyed || !mb.gameObject.activeInHierarchy) break;
                Step(mb, c);
            }
            mb.listCoroutine.RemoveAll(c => c.bDone);
        }

        static void RunInvokes(MonoBehaviour mb) {
            foreach (var k in mb.listInvoke.ToList()) {
                if (Time.time + 1e-4f < k.Value || mb.bDestroyed || !mb.listInvoke.Contains(k)) continue;
                mb.listInvoke.Remove(k);
                Call(mb, k.Key);
            }
        }

        static IEnumerable<MonoBehaviour> Live() {
            return listObj.Where(g => !g.bDestroyed && g.activeInHierarchy)
                .SelectMany(g => g.listComp.OfType<MonoBehaviour>()).Where(m => m.bAwoken && !m.bDestroyed).ToList();
        }

        // One frame of the player loop
        internal static void Frame() {
            iFrame++;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour mb in Live().Where(m => m.bEnabled && !m.bStarted)) {
                if (mb.bDestroyed || !mb.bEnabled || !mb.gameObject.activeInHierarchy) continue;
                mb.bStarted = true;
                Call(mb, "Start");
            }
            foreach (MonoBehaviour mb in Live().Where(m => m.bStarted))
                if (mb.bEnabled && !mb.bDestroyed && mb.gameObject.activeInHierarchy) Call(mb, "Update");
            foreach (MonoBehaviour mb in listObj.Where(g => !g.bDestroyed).SelectMany(g => g.listComp.OfType<MonoBehaviour>()).ToList()) {
                if (mb.bDestroyed) continue;
                RunInvokes(mb);
                if (mb.gameObject.activeInHierarchy) RunCoroutines(mb);
            }
            foreach (MonoBehaviour mb in Live().Where(m => m.bStarted))
                if (mb.bEnabled && !mb.bDestroyed) Call(mb, "OnGUI");
            EndOfFrame();
        }

        internal static void EndOfFrame() {
            foreach (var k in listDestroy.Where(k => k.Value <= Time.time + 1e-4f).ToList()) {
                listDestroy.Remove(k);
                DestroyNow(k.Key);
            }
            if (strPendingScene != null) {
                string s = strPendingScene;
                strPendingScene = null;
                LoadScene(s);
                EndOfFrame();
            }
        }

        internal static void QueueDestroy(Object o, float t) {
            if (!ReferenceEquals(o, null)) listDestroy.Add(new KeyValuePair<Object, float>(o, Time.time + t));
        }

        internal static void DestroyNow(Object o) {
            if (ReferenceEquals(o, null) || o.bDestroyed) return;
            if (o is GameObject go) {
                foreach (Transform t in go.transform.listChild.ToList()) DestroyNow(t.gameObject);
                foreach (Component c in go.listComp.ToList()) DestroyNow(c);
                go.transform.parent?.listChild.Remove(go.transform);
                go.bDestroyed = true;
                listObj.Remove(go);
            } else if (o is Component c) {
                // A destroyed behaviour gets only OnDestroy here, unlike Unity, which first calls
                // OnDisable on a behaviour that is enabled and active.
                if (c is MonoBehaviour mb) {
                    mb.StopAllCoroutines();
                    mb.listInvoke.Clear();
                    if (mb.bAwoken) Call(mb, "OnDestroy");
                }
                c.gameObject.listComp.Remove(c);
                c.bDestroyed = true;
            }
        }

        // ---- scenes and prefabs ----
        internal static void LoadScene(string name) {
            string path = Path.Combine(Host.Root, "Scenes", name + ".txt");
            if (!File.Exists(path)) {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject go in listObj.Where(g => g.transform.parent == null && !g.bPersistent).ToList()) DestroyNow(go);
            listDestroy.RemoveAll(k => k.Key.bDestroyed);
            Application.strLevel = name;
            Host.Output("scene: " + name);
            List<GameObject> built = SceneFile.Build(path, null);
            foreach (GameObject go in built.Where(g => g.activeInHierarchy))
                foreach (MonoBehaviour mb in go.listComp.OfType<MonoBehaviour>().ToList()) Awake(mb);
            // Every live behaviour gets OnLevelWasLoaded with 0, unlike Unity, which passes the
            // loaded scene's build index.
            foreach (MonoBehaviour mb in Live()) Call(mb, "OnLevelWasLoaded", 0, true);
        }

        internal static GameObject Instantiate(GameObject src) {
            GameObject go;
            if (src.strSourcePath != null) {
                // An object with a source path is rebuilt from that file, so changes made to it at
                // run time do not reach the clone, unlike Unity, which clones the object's current
                // state.
                go = SceneFile.Build(src.strSourcePath, src.name + "(Clone)")[0];
            } else {
                go = new GameObject(src.name + "(Clone)") { tag = src.tag, bActive = src.bActive, bLenient = src.bLenient };
                // Only the object's own components are copied, not its children, unlike Unity,
                // which clones the whole hierarchy below the object.
                foreach (Component c in src.listComp.Where(c => !(c is Transform))) {
                    Component copy = AddComponent(go, c.GetType(), false);
                    // Every instance field is copied as it stands, private ones too, so a field
                    // that refers to one of the source's components still points at the source;
                    // Unity copies only serialized fields and redirects references inside the
                    // clone to the clone's own parts.
                    foreach (FieldInfo f in FieldsOf(c.GetType())) f.SetValue(copy, f.GetValue(c));
                    ((Behaviour)copy).bEnabled = (c as Behaviour)?.bEnabled ?? true;
                }
            }
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localScale = src.transform.localScale;
            if (go.activeInHierarchy) OnActivated(go);
            return go;
        }

        internal static IEnumerable<FieldInfo> FieldsOf(Type t) {
            for (; t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(ALL)) if (!f.IsStatic && !f.IsInitOnly) yield return f;
        }

        // ---- start afresh ----
        internal static void Reset() {
            foreach (GameObject go in listObj.ToList()) {
                go.bDestroyed = true;
                foreach (Component c in go.listComp) c.bDestroyed = true;
            }
            listObj.Clear();
            listDestroy.Clear();
            strPendingScene = null;
            Application.strLevel = "";
            Time.time = 0f;
            iFrame = 0;
            // statics that held scene objects are cleared, as a new run of the player starts with none
            foreach (Type t in typeof(Engine).Assembly.GetTypes().Where(t => typeof(Object).IsAssignableFrom(t) && !t.ContainsGenericParameters))
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly && typeof(Object).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
            PlayerPrefs.Reload();
        }
    }
}
