// Stand-in for the Android host (Mono.Android): Android.Views.LayoutInflater, building view trees from the app's Resources/layout/*.xml.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Util;
using Android.Widget;
using HostRuntime;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        static readonly XNamespace A = "http://schemas.android.com/apk/res/android";
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        readonly Context context;

        LayoutInflater(Context context) { this.context = context; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            View view;
            string name = AppResources.NameOf("Layout", resource);
            if (name == null && (resource >> 24) == 0x01)
                view = new TextView(context) { Id = Android.Resource.Id.Text1 }; // a framework row layout (simple_spinner_item...)
            else
                view = Build(Load(name, resource).Root, root);
            if (root == null || !attachToRoot) return view;
            root.AddView(view);
            return root;
        }

        static XDocument Load(string name, int resource)
        {
            string dir = Path.Combine(Host.AppProjectDir ?? ".", "Resources", "layout");
            string file = name == null || !Directory.Exists(dir) ? null
                : Directory.GetFiles(dir, "*.xml").FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase));
            if (file == null)
                throw new InvalidOperationException("Resources$NotFoundException: layout " + (name ?? "#0x" + resource.ToString("x")));
            return XDocument.Load(file);
        }

        View Build(XElement e, ViewGroup parent)
        {
            var attrs = new XmlAttributeSet(e);
            View view = e.Name.LocalName == "fragment" ? FragmentView(attrs["name"] ?? attrs["class"], parent)
                : Create(e.Name.LocalName == "view" ? attrs["class"] : e.Name.LocalName, attrs);
            Apply(view, attrs, parent);
            foreach (XElement child in e.Elements())
            {
                if (view is not ViewGroup group || view is AdapterView)
                    throw new InvalidOperationException("InflateException: " + e.Name.LocalName + " cannot hold child views");
                group.AddView(Build(child, group));
            }
            return view;
        }

        View Create(string name, XmlAttributeSet attrs)
        {
            Type type = Resolve(name) ?? throw new InvalidOperationException("InflateException: Error inflating class " + name);
            ConstructorInfo withAttrs = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
            try
            {
                return (View)(withAttrs != null ? withAttrs.Invoke(new object[] { context, attrs })
                    : Activator.CreateInstance(type, context));
            }
            catch (TargetInvocationException ex) { throw new InvalidOperationException("InflateException: Error inflating class " + name, ex.InnerException); }
        }

        // <fragment android:name="..."/>: the app's fragment, made for the activity as its fragment manager would; its view stands here.
        View FragmentView(string name, ViewGroup parent)
        {
            Type type = Host.AppAssembly == null ? null : AppResources.Types(Host.AppAssembly).FirstOrDefault(t => string.Equals(t.FullName, name, StringComparison.OrdinalIgnoreCase));
            if (type == null || !typeof(Android.App.Fragment).IsAssignableFrom(type))
                throw new InvalidOperationException("InflateException: Error inflating class fragment " + name);
            var fragment = (Android.App.Fragment)Activator.CreateInstance(type);
            fragment.Activity = context as Android.App.Activity;
            fragment.FragmentManager = fragment.Activity?.FragmentManager;
            fragment.OnCreate(null);
            return fragment.OnCreateView(this, parent, null);
        }

        // A plain name is a class of android.widget, android.view or android.webkit; a dotted one is the app's or a library's.
        static Type Resolve(string name)
        {
            lock (types)
            {
                if (types.TryGetValue(name, out Type known)) return known;
                Assembly host = typeof(View).Assembly;
                IEnumerable<Type> found = name.Contains('.')
                    ? new[] { Host.AppAssembly }.Concat(AppDomain.CurrentDomain.GetAssemblies()).Concat(Referenced()).Where(a => a != null)
                        .Select(a => AppResources.Types(a).FirstOrDefault(t => string.Equals(t.FullName, name, StringComparison.OrdinalIgnoreCase)))
                    : new[] { "Android.Widget.", "Android.Views.", "Android.Webkit." }.Select(ns => host.GetType(ns + name));
                Type type = found.FirstOrDefault(t => t != null && typeof(View).IsAssignableFrom(t) && !t.IsAbstract);
                if (type != null) types[name] = type;
                return type;
            }
        }

        // The app's libraries, which may not be loaded yet.
        static IEnumerable<Assembly> Referenced()
        {
            foreach (AssemblyName name in Host.AppAssembly?.GetReferencedAssemblies() ?? new AssemblyName[0])
            {
                Assembly assembly = null;
                try { assembly = Assembly.Load(name); } catch (Exception) { }
                yield return assembly;
            }
        }

        static void Apply(View view, XmlAttributeSet a, ViewGroup parent)
        {
            if (a["id"] is string id)
            {
                int value = id.StartsWith("@android:id/") ? Android.Resource.Id.Text1 : AppResources.Value("Id", id.Substring(id.IndexOf('/') + 1));
                view.Id = value == 0 ? -1 : value;
            }
            if (parent != null)
                view.LayoutParameters = parent.NewLayoutParams(Size(a["layout_width"]), Size(a["layout_height"]),
                    float.TryParse(a["layout_weight"], NumberStyles.Float, CultureInfo.InvariantCulture, out float w) ? w : 0);
            if (a["visibility"] is string visibility)
                view.Visibility = visibility == "gone" ? ViewStates.Gone : visibility == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            if (a["enabled"] is string enabled) view.Enabled = enabled != "false";
            if (view is TextView text)
            {
                if (a["text"] is string s) text.Text = AppResources.Text(s);
                if (a["hint"] is string hint) text.Hint = AppResources.Text(hint);
            }
            if (view is CompoundButton button && a["checked"] is string check) button.Checked = check == "true";
            if (a["entries"] is string entries && view is AdapterView list)
                list.RawAdapter = new ArrayAdapter(view.Context, Android.Resource.Layout.SimpleSpinnerItem, AppResources.Array(entries));
        }

        static int Size(string value)
        {
            if (value == null || value == "wrap_content") return ViewGroup.LayoutParams.WrapContent;
            if (value == "match_parent" || value == "fill_parent") return ViewGroup.LayoutParams.MatchParent;
            string digits = new string(value.TakeWhile(c => char.IsDigit(c) || c == '.').ToArray());
            float n = float.TryParse(digits, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0;
            return (int)(value.EndsWith("px") ? n : n * 3); // dp and sp at density 3 (1080x1920)
        }

        // The attributes of one XML element, keyed by local name; handed to custom views' constructors.
        sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
        {
            readonly Dictionary<string, string> values = new Dictionary<string, string>();

            public XmlAttributeSet(XElement e)
            {
                foreach (XAttribute attr in e.Attributes())
                    if (attr.Name.Namespace == A || attr.Name.Namespace == XNamespace.None) values[attr.Name.LocalName] = attr.Value;
            }

            public string this[string name] => values.TryGetValue(name, out string value) ? value : null;
        }
    }
}
