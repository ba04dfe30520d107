/*
 * Registers an empty set of Java package mappings with TypeManager, and resolves mapped Java type
 * names to managed types.
 */
using System;

namespace Java.Interop {
	class __TypeRegistrations {

		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (new string []{
			}, new Converter<string, Type> [] {
			});
		}

		static Type Lookup (string [] mappings, string javaType)
		{
			string t = TypeManager.LookupTypeMapping (mappings, javaType);
			// Returns null when no mapping exists, rather than passing null to Type.GetType.
			return t == null ? null : Type.GetType (t);
		}
	}
}
