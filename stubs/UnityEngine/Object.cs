// Stand-in for the Unity engine (not Unity itself): the object model the game's scripts call,
// GameObject, Component, Behaviour, MonoBehaviour and Transform, with only the members the code uses.
// Engine.cs runs the frames, the messages, the coroutines and the scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

    public class Object {
        string strName;
        internal bool bDestroyed;
        public virtual string name { get { return strName; } set { strName = value; } }

        // A destroyed object equals null, as in Unity
        public static bool operator ==(Object a, Object b) {
            bool an = ReferenceEquals(a, null) || a.bDestroyed, bn = ReferenceEquals(b, null) || b.bDestroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object ob ? this == ob : o == null && bDestroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Unity's ToString adds the type in parentheses after the name, while this stub gives the
        /// name alone.
        /// </summary>
        public override string ToString() { return name; }

        public static void Destroy(Object o) { Engine.QueueDestroy(o, 0f); }
        public static void Destroy(Object o, float t) { Engine.QueueDestroy(o, t); }
        /// <summary>
        /// The root of the object's hierarchy is marked persistent even when the object is a child,
        /// while Unity applies DontDestroyOnLoad only to root objects, or components on them, and
        /// warns otherwise.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) {
            GameObject go = o is Component c ? c.gameObject : o as GameObject;
            if (go != null) go.transform.root.gameObject.bPersistent = true;
        }
        /// <summary>
        /// Only a GameObject can be cloned here: a component passed in fails the cast with an
        /// InvalidCastException, while Unity clones its whole object and returns the copied
        /// component.
        /// </summary>
        public static Object Instantiate(Object o) {
            if (ReferenceEquals(o, null)) throw new ArgumentException("The Object you want to instantiate is null.");
            return Engine.Instantiate((GameObject)o);
        }
        public static T Instantiate<T>(T o) where T : Object { return (T)Instantiate((Object)o); }
        public static T[] FindObjectsOfType<T>() where T : Component {
            return Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.listComp.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object {
        internal List<Component> listComp = new List<Component>();
        internal bool bActive = true, bPersistent, bLenient, bAsset, bBlank;
        internal string strSourcePath;
        public Transform transform { get; private set; }
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool bRegister) {
            this.name = name;
            transform = new Transform { gameObject = this };
            listComp.Add(transform);
            if (bRegister) Engine.Register(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return bActive; } }
        public bool activeInHierarchy {
            get { return bActive && !bAsset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public void SetActive(bool b) {
            if (bActive == b) return;
            bool bWas = activeInHierarchy;
            bActive = b;
            if (!bWas && activeInHierarchy) Engine.OnActivated(this);
            if (bWas && !activeInHierarchy) Engine.OnDeactivated(this);
        }

        public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
        public Component GetComponent(Type t) {
            foreach (Component c in listComp) if (t.IsInstanceOfType(c) && !c.bDestroyed) return c;
            // a blank placeholder answers with a blank part (engine or NGUI), made on demand and kept;
            // the project's scripts and the plug-ins are only where a scene puts them
            if (bLenient && IsBlankPart(t)) return AddComponent(t);
            return null;
        }
        static bool IsBlankPart(Type t) {
            return !t.IsAbstract && typeof(Component).IsAssignableFrom(t) && (t.Namespace == "UnityEngine" || typeof(UIWidget).IsAssignableFrom(t)
                || typeof(UITweener).IsAssignableFrom(t) || t == typeof(UISpriteAnimation) || t == typeof(UIAtlas));
        }
        public T[] GetComponents<T>() where T : class { return listComp.OfType<T>().ToArray(); }
        public Component GetComponent(string strType) {
            return listComp.FirstOrDefault(c => c.GetType().Name == strType && !c.bDestroyed);
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type t) { return Engine.AddComponent(this, t, true); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class {
            var list = new List<T>();
            Collect(this, list, includeInactive);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, List<T> list, bool bAll) where T : class {
            if (!bAll && !go.activeInHierarchy) return;
            list.AddRange(go.listComp.OfType<T>());
            foreach (Transform t in go.transform.listChild) Collect(t.gameObject, list, bAll);
        }

        public void SendMessage(string strFunc) { Engine.SendMessage(this, strFunc, null, false); }
        public void SendMessage(string strFunc, object arg) { Engine.SendMessage(this, strFunc, arg, true); }

        public static GameObject Find(string name) {
            if (name.Contains("/")) {
                string[] path = name.TrimStart('/').Split(new[] { '/' }, 2);
                GameObject root = Engine.AllObjects().FirstOrDefault(g => g.transform.parent == null && g.name == path[0] && g.activeInHierarchy);
                Transform t = root?.transform.FindChild(path[1]);
                return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
            }
            return Engine.AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
        /// <summary>
        /// A tag that was never defined just matches nothing here, giving an empty array (and null
        /// from FindWithTag), unlike Unity, which throws for an undefined tag.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) {
            return Engine.AllObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type t) { return gameObject.GetComponent(t); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }
        public void SendMessage(string strFunc) { gameObject.SendMessage(strFunc); }
        public void SendMessage(string strFunc, object arg) { gameObject.SendMessage(strFunc, arg); }
    }

    public class Behaviour : Component {
        internal bool bEnabled = true;
        public bool enabled {
            get { return bEnabled; }
            set {
                if (bEnabled == value) return;
                bEnabled = value;
                if (this is MonoBehaviour mb && gameObject.activeInHierarchy && mb.bAwoken) Engine.Call(mb, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return bEnabled && gameObject.activeInHierarchy; } }
    }

    public class Coroutine : YieldInstruction {
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal string strName;
        internal float fWakeTime = -1f;
        internal int iWakeFrame;
        internal Coroutine waitFor;
        internal bool bDone;
    }

    public class MonoBehaviour : Behaviour {
        internal bool bAwoken, bStarted;
        internal List<Coroutine> listCoroutine = new List<Coroutine>();
        internal List<KeyValuePair<string, float>> listInvoke = new List<KeyValuePair<string, float>>();

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value) {
            IEnumerator e = Engine.CallForEnumerator(this, methodName, value);
            if (e == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return Engine.StartCoroutine(this, e, methodName);
        }
        public void StopCoroutine(string methodName) {
            foreach (Coroutine c in listCoroutine.Where(c => c.strName == methodName)) c.bDone = true;
        }
        public void StopCoroutine(IEnumerator routine) {
            foreach (Coroutine c in listCoroutine.Where(c => c.stack.Contains(routine))) c.bDone = true;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.bDone = true; }
        public void StopAllCoroutines() { foreach (Coroutine c in listCoroutine) c.bDone = true; }

        public void Invoke(string methodName, float time) {
            listInvoke.Add(new KeyValuePair<string, float>(methodName, Time.time + time));
        }
        public void CancelInvoke() { listInvoke.Clear(); }
        public void CancelInvoke(string methodName) { listInvoke.RemoveAll(k => k.Key == methodName); }
        public bool IsInvoking(string methodName) { return listInvoke.Any(k => k.Key == methodName); }
        public static void print(object o) { Debug.Log(o); }
    }

    public class Transform : Component {
        internal List<Transform> listChild = new List<Transform>();
        Transform trParent;
        /// <summary>
        /// localEulerAngles and localRotation are separate fields that never update each other,
        /// unlike Unity, where setting one changes the other.
        /// </summary>
        public Vector3 localPosition, localScale = Vector3.one, localEulerAngles;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent {
            get { return trParent; }
            set { SetParent(value); }
        }
        public void SetParent(Transform p) { SetParent(p, true); }
        /// <summary>
        /// worldPositionStays is ignored: localPosition keeps its value whatever the new parent is,
        /// while Unity, given true, adjusts it so the world position stays the same.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays) {
            bool bWas = gameObject.activeInHierarchy;
            trParent?.listChild.Remove(this);
            trParent = p;
            p?.listChild.Add(this);
            if (p != null) gameObject.bPersistent = false;
            if (!bWas && gameObject.activeInHierarchy) Engine.OnActivated(gameObject);
            if (bWas && !gameObject.activeInHierarchy) Engine.OnDeactivated(gameObject);
        }
        public Transform root { get { return trParent == null ? this : trParent.root; } }
        public int childCount { get { return listChild.Count; } }
        public Transform GetChild(int i) { return listChild[i]; }
        /// <summary>
        /// position is the local position here, with no parent offset or scale applied, while
        /// Unity's position is in world space.
        /// </summary>
        public Vector3 position { get { return localPosition; } set { localPosition = value; } }

        // Finds a child by name, or by a path "a/b" of child names
        public Transform Find(string name) {
            Transform t = this;
            foreach (string s in name.Split('/')) {
                Transform next = t.listChild.FirstOrDefault(c => c.gameObject.name == s && !c.bDestroyed);
                // a blank placeholder answers with a blank child, made on demand and kept
                if (next == null && t.gameObject.bLenient) {
                    GameObject go = new GameObject(s, false) { bLenient = true };
                    Engine.Register(go);
                    go.transform.SetParent(t);
                    next = go.transform;
                }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public Transform FindChild(string name) { return Find(name); }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction {
        internal float fSeconds;
        public WaitForSeconds(float seconds) { fSeconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
