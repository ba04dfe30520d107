// Stand-in for the Android host (Mono.Android): Java.Lang.Object as the app uses it (a string wrapped as a Java object).
namespace Java.Lang
{
    public partial class Object
    {
        string text;

        public static implicit operator Object(string value) => value == null ? null : new Object { text = value };

        public static explicit operator string(Object value) => value?.ToString();

        public override string ToString() => text ?? GetType().FullName + "@" + GetHashCode().ToString("x");
    }
}
