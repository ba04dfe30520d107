// Stand-in for the Android host (Mono.Android): Android.Icu.Text, named only in `using static` lines.
namespace Android.Icu.Text
{
    public class CaseMap : Java.Lang.Object { }

    public class ListFormatter : Java.Lang.Object { }

    public class Transliterator : Java.Lang.Object { }
}
