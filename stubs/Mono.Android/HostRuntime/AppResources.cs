// Stand-in for the Android host: the app's resource tables (its Resource class and Resources/values/*.xml).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;

namespace HostRuntime
{
    public static class AppResources
    {
        static Assembly loadedAssembly;
        static string loadedDir;
        static Dictionary<string, Dictionary<string, int>> byKind; // "Id" -> "btnOk" -> value
        static Dictionary<int, string> names;                       // value -> name (Id names win)
        static Dictionary<string, string> strings;
        static Dictionary<string, string[]> arrays;

        /// <summary>The name of a resource id of any kind (a view id, layout, string...), or null.</summary>
        public static string Name(int id)
        {
            LoadClass();
            return names.TryGetValue(id, out var name) ? name : null;
        }

        /// <summary>The value of Resource.{kind}.{name} ("Id", "Layout", "String", "Array", "Drawable"...), or 0.</summary>
        public static int Value(string kind, string name)
        {
            LoadClass();
            return byKind.TryGetValue(kind, out var fields) && fields.TryGetValue(name, out int value) ? value : 0;
        }

        internal static string NameOf(string kind, int id)
        {
            LoadClass();
            return byKind.TryGetValue(kind, out var fields) ? fields.FirstOrDefault(f => f.Value == id).Key : null;
        }

        public static string GetString(int id)
        {
            LoadValues();
            string name = NameOf("String", id);
            // A missing string gives KeyNotFoundException; Android throws
            // Resources.NotFoundException instead.
            if (name == null || !strings.TryGetValue(name, out string value))
                throw new KeyNotFoundException("String resource ID #0x" + id.ToString("x"));
            return value;
        }

        public static string[] GetStringArray(int id)
        {
            LoadValues();
            string name = NameOf("Array", id);
            if (name == null || !arrays.TryGetValue(name, out string[] value))
                throw new KeyNotFoundException("Array resource ID #0x" + id.ToString("x"));
            return (string[])value.Clone();
        }

        /// <summary>Resolves "@string/x" (and plain text) as the XML of layouts and values writes it.</summary>
        internal static string Text(string value)
        {
            if (value == null || !value.StartsWith("@string/")) return value;
            LoadValues();
            return strings.TryGetValue(value.Substring(8), out string text) ? text : value;
        }

        internal static string[] Array(string reference)
        {
            LoadValues();
            int slash = reference.IndexOf('/');
            return arrays.TryGetValue(reference.Substring(slash + 1), out string[] items) ? items : new string[0];
        }

        static void LoadClass()
        {
            if (byKind != null && loadedAssembly == Host.AppAssembly) return;
            var kinds = new Dictionary<string, Dictionary<string, int>>();
            var byValue = new Dictionary<int, string>();
            Type resource = Types(Host.AppAssembly).FirstOrDefault(t => t.Name == "Resource" && !t.IsNested);
            // Id first, so a value shared with another kind is named as a view id.
            foreach (Type nested in (resource?.GetNestedTypes() ?? new Type[0]).OrderBy(t => t.Name == "Id" ? 0 : 1))
            {
                var fields = new Dictionary<string, int>();
                foreach (FieldInfo f in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                {
                    int value = (int)f.GetValue(null);
                    fields[f.Name] = value;
                    byValue.TryAdd(value, f.Name);
                }
                kinds[nested.Name] = fields;
            }
            names = byValue;
            byKind = kinds;
            loadedAssembly = Host.AppAssembly;
        }

        internal static IEnumerable<Type> Types(Assembly assembly)
        {
            if (assembly == null) return new Type[0];
            try { return assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        static void LoadValues()
        {
            if (strings != null && loadedDir == Host.AppProjectDir) return;
            var texts = new Dictionary<string, string>();
            var lists = new Dictionary<string, string[]>();
            // Only the unqualified values folder is read; Android also picks values-qualifier
            // folders by the device's configuration.
            string dir = Host.AppProjectDir == null ? null : Path.Combine(Host.AppProjectDir, "Resources", "values");
            if (dir != null && Directory.Exists(dir))
            {
                foreach (string file in Directory.GetFiles(dir, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
                {
                    foreach (XElement e in XDocument.Load(file).Root.Elements())
                    {
                        string name = (string)e.Attribute("name");
                        if (name == null) continue;
                        if (e.Name.LocalName == "string") texts[name] = Unescape(e.Value);
                        else if (e.Name.LocalName.EndsWith("array")) lists[name] = e.Elements("item").Select(i => Unescape(i.Value)).ToArray();
                    }
                }
            }
            foreach (var list in lists.Values)
                for (int i = 0; i < list.Length; i++)
                    if (list[i].StartsWith("@string/") && texts.TryGetValue(list[i].Substring(8), out string text)) list[i] = text;
            arrays = lists;
            strings = texts;
            loadedDir = Host.AppProjectDir;
        }

        // Android's string rules: outer double quotes kept verbatim, backslash escapes.
        static string Unescape(string s)
        {
            s = s.Trim();
            if (s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"') s = s.Substring(1, s.Length - 2);
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                // Only backslash n and t become control characters and any other escaped character
                // is kept as is; Android also reads backslash-u escapes and collapses unquoted
                // runs of whitespace.
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 'n' ? '\n' : c == 't' ? '\t' : c);
            }
            return sb.ToString();
        }
    }
}
