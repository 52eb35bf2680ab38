// Stand-in for the Unity engine's Resources: prefabs are not shipped, so Load(path) builds one from
// the plain view file Resources/<path>.txt beside the program (AppContext.BaseDirectory):
//   # comment
//   . Type field=value ...                         component on the root, plain fields set
//   child/path Type field=value ...                component on a child (children made on the way)
//   child Type -> Comp.field [value] [f=v ...]     also appends to the array Comp.field of the root's
//                                                  component Comp an element whose first string field is
//                                                  value (or the child name) and whose field that can hold
//                                                  the component is the component; f=v sets other fields
//   child Type -> a/b/Comp.field ...               the same with the component Comp of child a/b
// Values: strings ("quoted" for spaces), numbers, bools, enums, a prefab path for a GameObject field,
// and "." or "./child/path" for a GameObject or component field: that object (made earlier in the view)
// or its component of the field's type.
// Types are found by name across the loaded assemblies. Sounds, materials, textures are blank placeholders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public sealed class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        /// <summary>The folder holding the view files (default: Resources beside the program).</summary>
        public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) { return Load(path, typeof(GameObject)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(Folder, path + ".txt");
            if (systemTypeInstance == typeof(TextAsset))
            {
                TextAsset ta = new TextAsset(File.Exists(file) ? File.ReadAllText(file) : "");
                ta.name = Path.GetFileName(path);
                return ta;
            }
            if (systemTypeInstance != typeof(GameObject) && systemTypeInstance != typeof(Object))
            {
                Object o = (Object)Activator.CreateInstance(systemTypeInstance, true);
                o.name = Path.GetFileName(path);
                return o;
            }
            Object found;
            if (cache.TryGetValue(path, out found) && found) return found;
            if (!File.Exists(file)) { Debug.LogError("Resources.Load: no view " + path); return null; }
            bool was = Engine.buildingPrefab;
            Engine.buildingPrefab = true;
            try
            {
                GameObject root = new GameObject(Path.GetFileName(path));
                cache[path] = root;
                int n = 0;
                foreach (string raw in File.ReadAllLines(file))
                {
                    n++;
                    try { ApplyLine(root, raw); }
                    catch (Exception e) { Debug.LogError("view " + path + ":" + n + ": " + e.Message); }
                }
                return root;
            }
            finally { Engine.buildingPrefab = was; }
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

        static void ApplyLine(GameObject root, string raw)
        {
            List<string> w = Split(raw);
            if (w.Count == 0 || w[0].StartsWith("#")) return;
            GameObject g = root;
            if (w[0] != ".")
                foreach (string part in w[0].Split('/'))
                {
                    Transform t = g.transform.Find(part);
                    if (t == null) { t = new GameObject(part).transform; t.SetParentRaw(g.transform); }
                    g = t.gameObject;
                }
            if (w.Count < 2) return;
            Type type = Engine.FindType(w[1]);
            if (type == null) throw new Exception("no type " + w[1]);
            Component comp = (type == typeof(iTweenEvent) ? null : g.GetComponent(type)) ?? g.AddComponent(type); // tween presets: one per line
            int i = 2;
            for (; i < w.Count && w[i] != "->"; i++) Set(comp, w[i]);
            if (i >= w.Count - 1) return;
            int cut = w[i + 1].LastIndexOf('/'); // "a/b/Comp.field": the array of child a/b's component
            string[] target = w[i + 1].Substring(cut + 1).Split('.');
            Component owner = (cut < 0 ? root.transform : root.transform.Find(w[i + 1].Substring(0, cut))).GetComponent(Engine.FindType(target[0]));
            FieldInfo arrayField = owner.GetType().GetField(target[1]);
            Type et = arrayField.FieldType.GetElementType();
            object element = et == typeof(GameObject) ? g : Activator.CreateInstance(et); // a GameObject[] takes the object itself
            bool named = false;
            for (int k = i + 2; k < w.Count; k++)
            {
                if (w[k].Contains("=")) Set(element, w[k]);
                else { SetFirst(element, typeof(string), w[k]); named = true; }
            }
            if (!named) SetFirst(element, typeof(string), g.name);
            SetFirst(element, comp.GetType(), comp);
            Array old = (Array)arrayField.GetValue(owner);
            int len = old == null ? 0 : old.Length;
            Array grown = Array.CreateInstance(et, len + 1);
            if (old != null) Array.Copy(old, grown, len);
            grown.SetValue(element, len);
            arrayField.SetValue(owner, grown);
        }

        // Sets the first field of obj (a boxed struct or a class) that can hold a value of type t.
        static void SetFirst(object obj, Type t, object value)
        {
            foreach (FieldInfo f in obj.GetType().GetFields())
                if (f.FieldType.IsAssignableFrom(t)) { f.SetValue(obj, value); return; }
        }

        static void Set(object obj, string pair)
        {
            int eq = pair.IndexOf('=');
            string name = pair.Substring(0, eq), text = pair.Substring(eq + 1);
            FieldInfo f = obj.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
            for (Type t = obj.GetType(); f == null && t != null; t = t.BaseType)
                f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (f != null) { f.SetValue(obj, (text == "." || text.StartsWith("./")) && obj is Component ? Here((Component)obj, text, f.FieldType) : Parse(text, f.FieldType)); return; }
            PropertyInfo p = obj.GetType().GetProperty(name);
            if (p == null) throw new Exception("no field " + name + " in " + obj.GetType().Name);
            p.SetValue(obj, Parse(text, p.PropertyType));
        }

        static object Here(Component c, string path, Type t)
        {
            GameObject g = path == "." ? c.gameObject : c.transform.Find(path.Substring(2)).gameObject;
            return t == typeof(GameObject) ? (object)g : g.GetComponent(t);
        }

        static object Parse(string text, Type t)
        {
            if (t == typeof(string)) return text;
            if (t.IsEnum) return Enum.Parse(t, text);
            if (typeof(Object).IsAssignableFrom(t)) return Load(text, t == typeof(Object) ? typeof(GameObject) : t);
            return Convert.ChangeType(text, t, CultureInfo.InvariantCulture);
        }

        static List<string> Split(string line)
        {
            List<string> r = new List<string>();
            StringBuilder sb = null;
            bool quoted = false;
            foreach (char c in line.Trim())
            {
                if (c == '"') { quoted = !quoted; if (sb == null) sb = new StringBuilder(); continue; }
                if (!quoted && char.IsWhiteSpace(c)) { if (sb != null) r.Add(sb.ToString()); sb = null; continue; }
                if (sb == null) sb = new StringBuilder();
                sb.Append(c);
            }
            if (sb != null) r.Add(sb.ToString());
            return r;
        }
    }
}
