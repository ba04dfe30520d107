// Stand-in for the Android host (Mono.Android): Java.Interop.TypeManager, as generated bindings call it.
using System;

namespace Java.Interop
{
    public static class TypeManager
    {
        // The stand-in finds a bound type from its own class; package mappings are not needed.
        public static void RegisterPackages(string[] packages, Converter<string, Type>[] lookups) { }

        public static string LookupTypeMapping(string[] mappings, string javaType)
        {
            foreach (string m in mappings)
                if (m.StartsWith(javaType + ":", StringComparison.Ordinal))
                    return m.Substring(javaType.Length + 1);
            return null;
        }
    }
}
