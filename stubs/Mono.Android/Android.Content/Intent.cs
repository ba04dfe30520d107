// Stand-in for the Android host (Mono.Android): Intent (action, component, data, type, flags, categories, extras).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.OS;

namespace Android.Content
{
    /// <summary>
    /// Intent keeps its extras in a plain dictionary and its explicit target as a .NET type, and
    /// its typed getters convert or parse stored values rather than needing the exact type.
    /// </summary>
    public class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionBatteryChanged = "android.intent.action.BATTERY_CHANGED";
        public const string ActionBootCompleted = "android.intent.action.BOOT_COMPLETED";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionMediaScannerScanFile = "android.intent.action.MEDIA_SCANNER_SCAN_FILE";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionView = "android.intent.action.VIEW";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryHome = "android.intent.category.HOME";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        internal readonly Dictionary<string, object> Extras = new Dictionary<string, object>();
        internal readonly List<string> Categories = new List<string>();

        public Intent() { }
        public Intent(Context packageContext, Type type) { Component = type; }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; private set; }
        public string DataString => Data?.ToString();
        public string Type { get; private set; }
        public ActivityFlags Flags { get; private set; }
        // The class named by an explicit intent, else null.
        internal Type Component;

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.Extras[ExtraIntent] = target;
            chooser.Extras[ExtraTitle] = title;
            return chooser;
        }

        public Intent AddCategory(string category) { Categories.Add(category); return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent SetAction(string action) { Action = action; return this; }
        /// <summary>
        /// Any type set before is kept here; on Android setData clears the type and setType clears
        /// the data, so there only SetDataAndType keeps both.
        /// </summary>
        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }

        public Intent PutExtra(string name, IParcelable value) => Put(name, value);
        public Intent PutExtra(string name, bool value) => Put(name, value);
        public Intent PutExtra(string name, int value) => Put(name, value);
        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, byte[] value) => Put(name, value);
        public Intent PutExtra(string name, sbyte value) => Put(name, value);

        Intent Put(string name, object value) { Extras[name] = value; return this; }

        /// <summary>
        /// Any stored value is turned into text here, while Android's getStringExtra gives null
        /// when the extra is not a string.
        /// </summary>
        public string GetStringExtra(string name) => Extras.TryGetValue(name, out var v) && v != null ? Convert.ToString(v, CultureInfo.InvariantCulture) : null;
        public byte[] GetByteArrayExtra(string name) => Extras.TryGetValue(name, out var v) ? v as byte[] : null;
        public bool GetBooleanExtra(string name, bool defaultValue) => Get(name, defaultValue, bool.TryParse);
        public int GetIntExtra(string name, int defaultValue) => Get(name, defaultValue, (string s, out int r) => int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out r));
        public sbyte GetByteExtra(string name, sbyte defaultValue) => Get(name, defaultValue, (string s, out sbyte r) => sbyte.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out r));

        delegate bool Parser<T>(string s, out T result);

        // A value typed in as text (the Launcher's key=value) is read as the type asked for.
        T Get<T>(string name, T defaultValue, Parser<T> parse)
        {
            if (!Extras.TryGetValue(name, out var v)) return defaultValue;
            if (v is T t) return t;
            // Android gives the default for a value of another type; here a string is parsed, so
            // "5" read by GetIntExtra yields 5.
            return v is string s && parse(s, out var parsed) ? parsed : defaultValue;
        }

        internal object GetExtra(string name) => Extras.TryGetValue(name, out var v) ? v : null;

        public override string ToString()
        {
            var parts = new List<string>();
            if (Action != null) parts.Add("act=" + Action);
            if (Categories.Count > 0) parts.Add("cat=[" + string.Join(",", Categories) + "]");
            if (Data != null) parts.Add("dat=" + Data);
            if (Type != null) parts.Add("typ=" + Type);
            if (Component != null) parts.Add("cmp=" + Component.Name);
            if (Extras.Count > 0)
                parts.Add("extras={" + string.Join(", ", Extras.Select(e => e.Key + "=" + Show(e.Value))) + "}");
            return "Intent { " + string.Join(" ", parts) + " }";
        }

        static string Show(object v) => v is byte[] b ? "byte[" + b.Length + "]" : Convert.ToString(v, CultureInfo.InvariantCulture);
    }

    public class IntentFilter : Java.Lang.Object
    {
        internal readonly List<string> Actions = new List<string>();
        public IntentFilter() { }
        public IntentFilter(string action) { Actions.Add(action); }
        public void AddAction(string action) { Actions.Add(action); }
    }

    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 0x1,
        NewTask = 0x10000000,
    }

    public enum FileCreationMode
    {
        Private = 0,
        Append = 0x8000,
    }

    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(Context context, Java.Lang.Class cls) { ClassName = cls.Name; }
        public string PackageName => HostRuntime.Host.PackageName;
        public string ClassName { get; }
    }

    public class ContentResolver : Java.Lang.Object
    {
        // No content provider answers in the stand-in.
        public Android.Database.ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder) =>
            Android.Provider.MediaStore.Images.Media.Query(uri, projection, selection, selectionArgs, sortOrder);
    }
}
