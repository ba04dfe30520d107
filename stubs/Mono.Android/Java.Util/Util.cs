// Stand-in for the Android host (Mono.Android): Java.Util's Collections, IComparator, IEnumeration, and Jar.Attributes.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;

namespace Java.Util
{
    public interface IEnumeration : IJavaObject
    {
        bool HasMoreElements { get; }
        Java.Lang.Object NextElement();
    }

    public interface IComparator : IJavaObject
    {
        int Compare(Java.Lang.Object lhs, Java.Lang.Object rhs);
    }

    public static class Collections
    {
        public static IList List(IEnumeration e)
        {
            var list = new ArrayList();
            while (e.HasMoreElements) list.Add(e.NextElement());
            return list;
        }
    }

    sealed class Enumeration : Java.Lang.Object, IEnumeration
    {
        readonly Queue<Java.Lang.Object> items;
        public Enumeration(IEnumerable<Java.Lang.Object> items) { this.items = new Queue<Java.Lang.Object>(items); }
        public bool HasMoreElements => items.Count > 0;
        /// <summary>
        /// Past the end, Dequeue throws InvalidOperationException, where Java's nextElement throws
        /// NoSuchElementException.
        /// </summary>
        public Java.Lang.Object NextElement() => items.Dequeue();
    }
}

namespace Java.Util.Jar
{
    public class Attributes : Java.Lang.Object { }
}
