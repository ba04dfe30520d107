// Stand-in for the Android host (Mono.Android): SharedPreferences, kept as Android-style XML files in
// <device>/data/shared_prefs, so that they persist between runs.
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Linq;
using Android.Runtime;
using HostRuntime;

namespace Android.Content
{
    /// <summary>
    /// Preferences are cached per file until CloseAll and read from their XML file on first open.
    /// Only boolean and string entries are loaded, and each commit or apply rewrites the whole
    /// file.
    /// </summary>
    public interface ISharedPreferences : IJavaObject
    {
        ISharedPreferencesEditor Edit();
        bool GetBoolean(string key, bool defValue);
        string GetString(string key, string defValue);
    }

    public interface ISharedPreferencesEditor : IJavaObject
    {
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutString(string key, string value);
        bool Commit();
        void Apply();
    }

    sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        static readonly Dictionary<string, SharedPreferences> open = new Dictionary<string, SharedPreferences>();
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        readonly string path;

        internal static void CloseAll() { lock (open) open.Clear(); }

        internal static SharedPreferences Open(string name)
        {
            lock (open)
            {
                var path = Path.Combine(Host.DataDir, "shared_prefs", name + ".xml");
                if (!open.TryGetValue(path, out var prefs)) open[path] = prefs = new SharedPreferences(path);
                return prefs;
            }
        }

        SharedPreferences(string path)
        {
            this.path = path;
            if (!File.Exists(path)) return;
            foreach (var e in XDocument.Load(path).Root.Elements())
            {
                var key = (string)e.Attribute("name");
                if (e.Name == "boolean") values[key] = (bool)e.Attribute("value");
                else if (e.Name == "string") values[key] = e.Value;
            }
        }

        public ISharedPreferencesEditor Edit() => new Editor(this);

        public bool GetBoolean(string key, bool defValue)
        {
            lock (values) return values.TryGetValue(key, out var v) && v is bool b ? b : defValue;
        }

        public string GetString(string key, string defValue)
        {
            lock (values) return values.TryGetValue(key, out var v) && v is string s ? s : defValue;
        }

        void Save(Dictionary<string, object> changes)
        {
            lock (values)
            {
                foreach (var c in changes)
                    if (c.Value == null) values.Remove(c.Key); else values[c.Key] = c.Value;
                var map = new XElement("map");
                foreach (var v in values)
                    map.Add(v.Value is bool b
                        ? new XElement("boolean", new XAttribute("name", v.Key), new XAttribute("value", b ? "true" : "false"))
                        : new XElement("string", new XAttribute("name", v.Key), v.Value));
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (var w = new StreamWriter(path, false, new UTF8Encoding(false)))
                    new XDocument(new XDeclaration("1.0", "utf-8", "yes"), map).Save(w);
            }
        }

        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferences prefs;
            readonly Dictionary<string, object> changes = new Dictionary<string, object>();
            public Editor(SharedPreferences prefs) { this.prefs = prefs; }
            public ISharedPreferencesEditor PutBoolean(string key, bool value) { changes[key] = value; return this; }
            public ISharedPreferencesEditor PutString(string key, string value) { changes[key] = value; return this; }
            public bool Commit() { prefs.Save(changes); return true; }
            /// <summary>
            /// Writes to disk before returning, just as Commit does, while Android's apply updates
            /// memory at once and writes in the background.
            /// </summary>
            public void Apply() { prefs.Save(changes); }
        }
    }
}
