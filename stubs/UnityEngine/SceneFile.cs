// Stand-in for Unity's scene and prefab assets (not Unity itself): one plain-text format for both.
//   # a comment
//   Name [#Tag] [off] [: Component Component ...]     an object; "off" starts it inactive
//     .Component.field = value                        an inspector value of the object above
//     Child ...                                       deeper indent: a child of the object above
// A field path may go into serializable classes and arrays (.AdsManager.CArr_AdsBanner[0].gcAdsBanner).
// Values: text, numbers, true/false, enum names, "x y z" for a Vector3, "@Name" or "@Name/Child" for
// an object (a GameObject or the field's component on it), "a, b" for an array, ".Length = n" for an
// array's length. Every other empty inspector field of the project's scripts gets a blank placeholder
// object named after the field. Objects built from these files are blank-capable: they answer FindChild
// and GetComponent with a blank child or component, made on demand and kept.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

    /// <summary>Marks a stand-in class whose inspector fields get no blank placeholders.</summary>
    public class StandInAttribute : Attribute { }

    internal static class SceneFile {
        const BindingFlags INST = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static Dictionary<string, Type> dicType;

        internal static Type FindType(string name) {
            if (dicType == null) {
                dicType = new Dictionary<string, Type>();
                foreach (Type t in typeof(Engine).Assembly.GetTypes().Where(t => typeof(Component).IsAssignableFrom(t)))
                    dicType[t.Name] = t;
            }
            if (!dicType.TryGetValue(name, out Type r)) throw new Exception("no component type " + name);
            return r;
        }

        internal static List<GameObject> Build(string path, string rootName) {
            Engine.bBuilding = true;
            try { return BuildObjects(path, rootName); } finally { Engine.bBuilding = false; }
        }

        static List<GameObject> BuildObjects(string path, string rootName) {
            var built = new List<GameObject>();
            var stack = new List<KeyValuePair<int, GameObject>>();
            var fields = new List<Tuple<GameObject, string, string>>();
            foreach (string raw in File.ReadAllLines(path)) {
                string line = raw.TrimEnd();
                string body = line.TrimStart();
                if (body == "" || body.StartsWith("#")) continue;
                int indent = line.Length - body.Length;
                while (stack.Count > 0 && stack[stack.Count - 1].Key >= indent) stack.RemoveAt(stack.Count - 1);
                GameObject parent = stack.Count > 0 ? stack[stack.Count - 1].Value : null;
                if (body.StartsWith(".")) {
                    int eq = body.IndexOf('=');
                    fields.Add(Tuple.Create(parent, body.Substring(1, eq - 1).Trim(), body.Substring(eq + 1).Trim()));
                    continue;
                }
                string[] parts = body.Split(new[] { ':' }, 2);
                string[] head = parts[0].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                GameObject go = new GameObject(built.Count == 0 && rootName != null ? rootName : head[0], false) { bLenient = true };
                foreach (string h in head.Skip(1)) {
                    if (h == "off") go.bActive = false;
                    else if (h.StartsWith("#")) go.tag = h.Substring(1);
                }
                if (parts.Length > 1)
                    foreach (string c in parts[1].Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
                        Engine.AddComponent(go, FindType(c), false);
                Engine.Register(go);
                if (parent != null) go.transform.SetParent(parent.transform);
                built.Add(go);
                stack.Add(new KeyValuePair<int, GameObject>(indent, go));
            }
            foreach (var f in fields) {
                try { SetField(f.Item1, f.Item2, f.Item3, built); }
                catch (Exception e) { Debug.LogError(path + ": ." + f.Item2 + ": " + e.Message); }
            }
            GameObject blankParent = rootName != null ? built[0] : null;
            foreach (GameObject go in built.ToList())
                foreach (Component c in go.listComp.Where(c => c is MonoBehaviour).ToList()) Fill(c, c.GetType(), blankParent, built);
            return built;
        }

        /// <summary>
        /// Any field on the path may be set, public or private, with or without SerializeField, and
        /// a property is used when no field has the name, while Unity's scene serializer fills only
        /// public or SerializeField fields and never properties.
        /// </summary>
        static void SetField(GameObject go, string path, string value, List<GameObject> built) {
            string[] segs = path.Split('.');
            Component comp = go.GetComponent(FindType(segs[0]));
            object target = comp;
            for (int i = 1; i < segs.Length; i++) {
                bool bLast = i == segs.Length - 1;
                string seg = segs[i];
                int idx = -1;
                if (seg.EndsWith("]")) {
                    int b = seg.IndexOf('[');
                    idx = int.Parse(seg.Substring(b + 1, seg.Length - b - 2));
                    seg = seg.Substring(0, b);
                }
                Type t = MemberType(target, seg);
                if (bLast && idx < 0) {
                    SetMember(target, seg, Convert(value, t, built));
                    return;
                }
                if (bLast && idx >= 0) {
                    Array a = Grow(target, seg, t, idx);
                    a.SetValue(Convert(value, t.GetElementType(), built), idx);
                    return;
                }
                if (idx >= 0) {
                    Array a = Grow(target, seg, t, idx);
                    if (a.GetValue(idx) == null) a.SetValue(Activator.CreateInstance(t.GetElementType(), true), idx);
                    target = a.GetValue(idx);
                } else if (t.IsArray && segs[i + 1] == "Length") {
                    Grow(target, seg, t, int.Parse(value) - 1);
                    return;
                } else {
                    object next = GetMember(target, seg);
                    if (next == null) { next = Activator.CreateInstance(t, true); SetMember(target, seg, next); }
                    target = next;
                }
            }
        }

        static Array Grow(object target, string name, Type t, int idx) {
            Array a = GetMember(target, name) as Array;
            if (a == null || a.Length <= idx) {
                Array b = Array.CreateInstance(t.GetElementType(), idx + 1);
                if (a != null) Array.Copy(a, b, a.Length);
                SetMember(target, name, b);
                a = b;
            }
            return a;
        }

        static Type MemberType(object o, string name) {
            for (Type t = o.GetType(); t != null; t = t.BaseType) {
                FieldInfo f = t.GetField(name, INST | BindingFlags.DeclaredOnly);
                if (f != null) return f.FieldType;
                PropertyInfo p = t.GetProperty(name, INST | BindingFlags.DeclaredOnly);
                if (p != null) return p.PropertyType;
            }
            throw new Exception("no member " + name + " on " + o.GetType().Name);
        }
        static FieldInfo Field(object o, string name) {
            for (Type t = o.GetType(); t != null; t = t.BaseType) {
                FieldInfo f = t.GetField(name, INST | BindingFlags.DeclaredOnly);
                if (f != null) return f;
            }
            return null;
        }
        static object GetMember(object o, string name) {
            FieldInfo f = Field(o, name);
            return f != null ? f.GetValue(o) : o.GetType().GetProperty(name, INST).GetValue(o);
        }
        static void SetMember(object o, string name, object v) {
            FieldInfo f = Field(o, name);
            if (f != null) f.SetValue(o, v); else o.GetType().GetProperty(name, INST).SetValue(o, v);
        }

        static object Convert(string v, Type t, List<GameObject> built) {
            if (t.IsArray) {
                string[] items = v == "" ? new string[0] : v.Split(',').Select(s => s.Trim()).ToArray();
                Array a = Array.CreateInstance(t.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) a.SetValue(Convert(items[i], t.GetElementType(), built), i);
                return a;
            }
            if (t == typeof(string)) return v;
            if (typeof(GameObject) == t || typeof(Component).IsAssignableFrom(t)) {
                if (v == "") return null;
                GameObject go = Resolve(v.TrimStart('@'), built);
                return t == typeof(GameObject) ? (object)go : go.GetComponent(t);
            }
            if (t.IsEnum) return Enum.Parse(t, v.Substring(v.LastIndexOf('.') + 1));
            if (t == typeof(bool)) return bool.Parse(v);
            if (t == typeof(Vector3)) {
                float[] n = v.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                return new Vector3(n[0], n[1], n[2]);
            }
            return System.Convert.ChangeType(v.TrimEnd('f'), t, CultureInfo.InvariantCulture);
        }

        static GameObject Resolve(string path, List<GameObject> built) {
            string[] segs = path.Split(new[] { '/' }, 2);
            GameObject go = built.FirstOrDefault(g => g.name == segs[0])
                ?? Engine.AllObjects().FirstOrDefault(g => g.name == segs[0]);
            if (go == null) throw new Exception("no object " + segs[0]);
            return segs.Length > 1 ? go.transform.Find(segs[1]).gameObject : go;
        }

        // Fills the empty inspector fields of a script with blank placeholders named after the field
        static void Fill(object o, Type type, GameObject blankParent, List<GameObject> built) {
            if (type.Namespace == "UnityEngine" || type.GetCustomAttribute<StandInAttribute>(true) != null) return;
            foreach (FieldInfo f in Engine.FieldsOf(type)) {
                if (!(f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) || f.IsNotSerialized) continue;
                Type t = f.FieldType;
                object v = f.GetValue(o);
                if (t == typeof(string)) { if (v == null) f.SetValue(o, ""); }
                else if (IsObject(t)) { if (v == null) f.SetValue(o, Blank(f.Name, t, blankParent, built)); }
                else if (t.IsArray && v == null) f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsArray && (IsObject(t.GetElementType()) || IsSerializable(t.GetElementType()))) {
                    Array a = v as Array ?? Array.CreateInstance(t.GetElementType(), 0);
                    for (int i = 0; i < a.Length; i++) {
                        if (a.GetValue(i) != null && IsObject(t.GetElementType())) continue;
                        if (IsObject(t.GetElementType())) a.SetValue(Blank(f.Name, t.GetElementType(), blankParent, built), i);
                        else {
                            if (a.GetValue(i) == null) a.SetValue(Activator.CreateInstance(t.GetElementType(), true), i);
                            Fill(a.GetValue(i), t.GetElementType(), blankParent, built);
                        }
                    }
                    f.SetValue(o, a);
                } else if (IsSerializable(t)) {
                    if (v == null) { v = Activator.CreateInstance(t, true); f.SetValue(o, v); }
                    Fill(v, t, blankParent, built);
                }
            }
        }

        static bool IsObject(Type t) { return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t); }
        static bool IsSerializable(Type t) {
            return t.IsClass && !t.IsArray && t != typeof(string) && !typeof(Object).IsAssignableFrom(t)
                && t.IsSerializable && !typeof(IEnumerable).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object Blank(string name, Type t, GameObject parent, List<GameObject> built) {
            GameObject go = new GameObject(name, false) { bLenient = true, bBlank = true };
            Engine.Register(go);
            built.Add(go);
            if (parent != null) go.transform.SetParent(parent.transform);
            return t == typeof(GameObject) ? (object)go : Engine.AddComponent(go, t, false);
        }
    }
}
