// Stand-in for the Unity player's engine loop: messages, coroutines, delayed Destroy, scene loading,
// Instantiate, the layout files of scenes and prefabs, and the entry points that the player program
// drives with its typed commands (input, contacts, network, ads, look).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Host
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator e; public int after; public double until; public AsyncOperation op; }
        class Contact { public GameObject a, b; public bool entered, ending; }

        internal const float FrameTime = 0.02f;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
        internal static readonly List<(string name, AsyncOperation op)> pending = new List<(string, AsyncOperation)>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly List<Contact> contacts = new List<Contact>();
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static double time;
        static int frame;
        internal static bool network = true, adsOn = true;
        internal static readonly string Folder = AppContext.BaseDirectory;
        static readonly Assembly[] assemblies = { typeof(Host).Assembly, Assembly.Load("NGUI"), Assembly.Load("Assembly-CSharp") };

        public static bool Quitting { get; internal set; }

        public static void Start(string scene, int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
            LoadScene(scene);
        }

        // One frame: Start, FixedUpdate, trigger contacts, Update, coroutines, delayed Destroy, scene load.
        public static void Frame()
        {
            frame++;
            time += FrameTime;
            foreach (MonoBehaviour b in Live())
                if (!b.started && b.enabled && Alive(b)) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in Live()) if (b.enabled && Alive(b)) Call(b, "FixedUpdate");
            foreach (Contact c in contacts.ToArray())
            {
                if (c.a.destroyed || c.b.destroyed) { contacts.Remove(c); continue; }
                string message = c.ending ? "OnTriggerExit" : c.entered ? "OnTriggerStay" : "OnTriggerEnter";
                if (c.ending) contacts.Remove(c);
                c.entered = true;
                SendAll(c.a, message, c.b.GetComponent<Collider>());
                SendAll(c.b, message, c.a.GetComponent<Collider>());
            }
            foreach (MonoBehaviour b in Live()) if (b.enabled && Alive(b)) Call(b, "Update");
            foreach (Routine r in routines.ToArray())
            {
                if (!Alive(r.owner)) routines.Remove(r);
                else if (routines.Contains(r) && frame > r.after && time + 1e-6 >= r.until && (r.op == null || r.op.isDone)) Step(r);
            }
            foreach (var d in destroys.Where(d => d.at <= time + 1e-6).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
            foreach (var p in pending.ToList())
            {
                pending.Remove(p);
                LoadScene(p.name);
                p.op.isDone = true;
            }
            keys.Clear();
        }

        static List<MonoBehaviour> Live()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject g in roots.ToArray()) Walk(g, list);
            return list;
        }
        static void Walk(GameObject g, List<MonoBehaviour> list)
        {
            if (!g.active) return;
            list.AddRange(g.components.OfType<MonoBehaviour>());
            foreach (Transform c in g.transform.children) Walk(c.gameObject, list);
        }
        static bool Alive(Component c) { return !c.destroyed && !c.gameObject.destroyed && c.gameObject.activeInHierarchy; }

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            MethodInfo m = null;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
            return methods[(type, name)] = m;
        }

        // A message to one component; an exception inside it is printed and the frame goes on.
        internal static void Call(Component c, string name, params object[] args)
        {
            MethodInfo m = Method(c.GetType(), name);
            if (m == null) return;
            try
            {
                object r = m.Invoke(c, m.GetParameters().Length == args.Length ? args : null);
                if (r is IEnumerator e) StartCoroutine((MonoBehaviour)c, e);
            }
            catch (Exception x) { Report(x); }
        }
        static void SendAll(GameObject g, string name, params object[] args)
        {
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToArray()) Call(m, name, args);
        }
        static void Report(Exception x)
        {
            while (x is TargetInvocationException && x.InnerException != null) x = x.InnerException;
            MethodBase at = x.TargetSite;
            Console.WriteLine("[exception] " + x.GetType().Name + ": " + x.Message + (at == null ? "" : " (at " + at.DeclaringType?.Name + "." + at.Name + ")"));
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator e)
        {
            var r = new Routine { owner = owner, e = e };
            routines.Add(r);
            Step(r);
        }
        static void Step(Routine r)
        {
            bool more;
            try { more = r.e.MoveNext(); }
            catch (Exception x) { Report(x); more = false; }
            if (!more) { routines.Remove(r); return; }
            object y = r.e.Current;
            r.after = frame;
            r.op = y as AsyncOperation;
            r.until = y is WaitForSeconds w ? time + w.seconds : 0;
        }

        internal static Component Add(GameObject g, Type type, bool wake)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = g;
            g.components.Add(c);
            if (wake) { c.awoken = true; Call(c, "Awake"); }
            return c;
        }

        // Awake for every component not yet awake in an active hierarchy.
        internal static void Wake(GameObject g)
        {
            if (!g.active || g.destroyed) return;
            foreach (Component c in g.components.ToArray())
                if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            foreach (Transform t in g.transform.children.ToArray()) Wake(t.gameObject);
        }

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject g)
            {
                g.transform.Attach(null);
                roots.Remove(g);
                MarkDestroyed(g);
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }
        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            foreach (Transform t in g.transform.children) MarkDestroyed(t.gameObject);
        }

        static void LoadScene(string name)
        {
            foreach (GameObject g in roots.ToArray()) if (!g.keep) DestroyNow(g);
            foreach (GameObject g in Build(File.ReadAllLines(Path.Combine(Folder, "Scenes", name + ".scene")), false)) Wake(g);
        }

        // The first active object whose path from a root is `path` or ends with "/" + path.
        internal static GameObject Find(string path, bool inactiveToo)
        {
            foreach (GameObject g in roots.ToArray())
            {
                GameObject f = Find(g, g.name, path, inactiveToo);
                if (f != null) return f;
            }
            return null;
        }
        static GameObject Find(GameObject g, string p, string path, bool inactiveToo)
        {
            if (!g.active && !inactiveToo) return null;
            if (p == path || p.EndsWith("/" + path)) return g;
            foreach (Transform c in g.transform.children)
            {
                GameObject f = Find(c.gameObject, p + "/" + c.name, path, inactiveToo);
                if (f != null) return f;
            }
            return null;
        }

        internal static Object Asset(string path)
        {
            if (assets.TryGetValue(path, out Object found)) return found;
            string file = new[] { ".csv", ".prefab", ".png", ".mat", ".wav" }
                .Select(x => Path.Combine(Folder, "Resources", path + x)).FirstOrDefault(File.Exists);
            if (file == null) return null;
            Object a;
            switch (Path.GetExtension(file))
            {
                case ".prefab": a = Build(File.ReadAllLines(file), true)[0]; break;
                case ".png": a = new Texture(); break;
                case ".mat": a = new Material(); break;
                case ".wav": a = new AudioClip(); break;
                default: a = new TextAsset { text = File.ReadAllText(file) }; break;
            }
            a.name = Path.GetFileNameWithoutExtension(file);
            return assets[path] = a;
        }

        // Builds the objects of a layout file (see DESIGN.md); scene roots join the scene unawakened.
        internal static List<GameObject> Build(string[] lines, bool prefab)
        {
            var made = new Dictionary<string, GameObject>();
            var built = new List<GameObject>();
            GameObject Get(string path)
            {
                if (made.TryGetValue(path, out GameObject g)) return g;
                int i = path.LastIndexOf('/');
                g = new GameObject(path.Substring(i + 1), false) { prefab = prefab };
                if (i < 0) built.Add(g);
                else g.transform.Attach(Get(path.Substring(0, i)).transform);
                return made[path] = g;
            }
            foreach (string raw in lines)
            {
                string line = raw.Trim();
                if (line.Length == 0 || line[0] == '#') continue;
                int eq = line.IndexOf(" = ", StringComparison.Ordinal);
                if (eq < 0)
                {
                    int colon = line.IndexOf(':');
                    GameObject g = Get(colon < 0 ? line : line.Substring(0, colon));
                    if (colon >= 0)
                        foreach (string n in line.Substring(colon + 1).Split(' ', StringSplitOptions.RemoveEmptyEntries))
                            Add(g, assemblies.SelectMany(a => a.GetTypes()).First(t => t.Name == n), false);
                    continue;
                }
                string lhs = line.Substring(0, eq), value = line.Substring(eq + 3).Trim();
                int dot = lhs.LastIndexOf('.');
                string member = lhs.Substring(dot + 1), left = lhs.Substring(0, dot);
                if (member == "layer") { Get(left).layer = LayerMask.NameToLayer(value); continue; }
                int dot2 = left.LastIndexOf('.');
                string compName = left.Substring(dot2 + 1);
                Component comp = Get(left.Substring(0, dot2)).components.First(c => c.GetType().Name == compName);
                Type mt;
                FieldInfo f = null;
                PropertyInfo p = null;
                for (Type t = comp.GetType(); t != null && f == null && p == null; t = t.BaseType)
                {
                    const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                    f = t.GetField(member, all);
                    p = f == null ? t.GetProperty(member, all) : null;
                }
                mt = f != null ? f.FieldType : p.PropertyType;
                object v = Value(mt, value, made);
                if (f != null) f.SetValue(comp, v); else p.SetValue(comp, v);
            }
            if (!prefab) roots.AddRange(built);
            return built;
        }

        static object Value(Type t, string s, Dictionary<string, GameObject> made)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            if (t == typeof(bool)) return bool.Parse(s);
            if (t.IsEnum) return Enum.Parse(t, s);
            if (t.IsPrimitive) return Convert.ChangeType(double.Parse(s, inv), t, inv);
            float[] n = t == typeof(Vector3) || t == typeof(Color) ? s.Split(',').Select(x => float.Parse(x, inv)).ToArray() : null;
            if (t == typeof(Vector3)) return new Vector3(n[0], n[1], n[2]);
            if (t == typeof(Color)) return new Color(n[0], n[1], n[2], n[3]);
            if (typeof(Object).IsAssignableFrom(t)) return Resources.Load(s);
            Type element = t.IsArray ? t.GetElementType() : t.IsGenericType ? t.GetGenericArguments()[0] : null;
            if (element != null)
            {
                object[] items = s.Split(',').Select(x => Value(element, x.Trim(), made)).ToArray();
                IList list = t.IsArray ? Array.CreateInstance(element, items.Length) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < items.Length; i++) if (t.IsArray) list[i] = items[i]; else list.Add(items[i]);
                return list;
            }
            // An event: <path>:<Component>.<Method>
            int colon = s.IndexOf(':'), dot = s.LastIndexOf('.');
            string type = s.Substring(colon + 1, dot - colon - 1);
            Component target = made[s.Substring(0, colon)].components.First(c => c.GetType().Name == type);
            return Activator.CreateInstance(t, target, s.Substring(dot + 1));
        }

        // Instantiate: copies the hierarchy; references inside it point at the copies.
        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>();
            GameObject copy = CopyTree(original as GameObject ?? ((Component)original).gameObject, map);
            copy.name += "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.IsPublic || t.Assembly != assemblies[2]) f.SetValue(pair.Value, Copy(f.GetValue(pair.Key), map));
            copy.transform.Attach(parent);
            if (position != null)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation;
            }
            if (copy.activeInHierarchy) Wake(copy);
            return (Object)map[original];
        }
        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name, false) { layer = src.layer, active = src.active };
            map[src] = g;
            map[src.transform] = g.transform;
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components.Where(c => !(c is Transform)))
            {
                var d = (Component)Activator.CreateInstance(c.GetType());
                d.gameObject = g;
                g.components.Add(d);
                map[c] = d;
            }
            foreach (Transform child in src.transform.children) CopyTree(child.gameObject, map).transform.Attach(g.transform);
            return g;
        }
        static object Copy(object v, Dictionary<object, object> map)
        {
            if (v == null || v.GetType().IsValueType) return v;
            if (v is Object) return map.TryGetValue(v, out object m) ? m : v;
            if (v is Array a)
            {
                Array b = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) b.SetValue(Copy(a.GetValue(i), map), i);
                return b;
            }
            if (v is IList l && v.GetType().IsGenericType)
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object x in l) n.Add(Copy(x, map));
                return n;
            }
            if (!assemblies.Contains(v.GetType().Assembly)) return v;
            object o = RuntimeHelpers.GetUninitializedObject(v.GetType());
            for (Type t = v.GetType(); t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(o, Copy(f.GetValue(v), map));
            return o;
        }

        // ---- The player's commands ----

        public static void Wait(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !Quitting; i--) Frame();
        }

        static GameObject Target(string path, bool inactiveToo = false)
        {
            GameObject g = Find(path, false) ?? (inactiveToo ? Find(path, true) : null);
            if (g == null) Console.WriteLine("[player] no active object " + path);
            return g;
        }

        public static void Click(string path)
        {
            GameObject g = Target(path);
            if (g != null && g.components.OfType<Collider>().Any(c => !c.enabled)) Console.WriteLine("[player] " + path + " takes no clicks");
            else if (g != null) SendAll(g, "OnClick");
            Frame();
        }

        public static void Press(string path, float dx, float dy)
        {
            GameObject g = Target(path);
            if (g != null)
            {
                Camera cam = g.transform.root.gameObject.GetComponentInChildren<Camera>();
                Vector3 p = cam != null ? cam.WorldToScreenPoint(g.transform.position) : new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
                Input.mousePosition = new Vector3(p.x + dx, p.y + dy, 0);
                SendAll(g, "OnPress", true);
            }
            Frame();
        }

        public static void Release(string path)
        {
            GameObject g = Target(path);
            if (g != null) SendAll(g, "OnPress", false);
            Frame();
        }

        public static void Drag(string path, float dx, float dy)
        {
            GameObject g = Target(path);
            if (g != null) SendAll(g, "OnDrag", new Vector2(dx, dy));
            Frame();
        }

        public static void Key(string name)
        {
            keys.Add((KeyCode)Enum.Parse(typeof(KeyCode), name));
            Frame();
        }

        public static void Touch(string a, string b, bool touching)
        {
            GameObject ga = Target(a), gb = Target(b);
            if (ga != null && gb != null)
            {
                if (touching) contacts.Add(new Contact { a = ga, b = gb });
                else foreach (Contact c in contacts.Where(c => c.a == ga && c.b == gb || c.a == gb && c.b == ga)) c.ending = true;
            }
            Frame();
        }

        public static void Send(string path, string method)
        {
            GameObject g = Target(path, true);
            if (g != null) SendAll(g, method);
            Frame();
        }

        public static void Network(bool on) { network = on; }
        public static void Ads(bool on) { adsOn = on; }

        // Every active object under path (all roots without it), then the OnGUI labels and gizmos.
        public static void Look(string path)
        {
            GameObject start = path == null ? null : Target(path);
            if (path != null && start == null) return;
            foreach (GameObject g in start != null ? new[] { start } : roots.ToArray()) Show(g, PathOf(g.transform));
            foreach (MonoBehaviour b in Live()) if (b.enabled) { Call(b, "OnGUI"); Call(b, "OnDrawGizmos"); }
        }
        static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }
        static void Show(GameObject g, string path)
        {
            if (!g.active) return;
            Transform t = g.transform;
            string line = path + " " + t.position + " rot " + t.rotation.eulerAngles;
            if (t.localScale.x != 1 || t.localScale.y != 1 || t.localScale.z != 1) line += " scale " + t.localScale;
            foreach (Component c in g.components)
            {
                string s = c is Behaviour b && !b.enabled ? null : c.LookText();
                if (s != null) line += " | " + s;
            }
            Console.WriteLine(line);
            foreach (Transform c in t.children.ToArray()) Show(c.gameObject, path + "/" + c.name);
        }
    }
}
