// Stand-in for the Android host (Mono.Android): the attribute that names a bound type's or member's Java side.
using System;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public RegisterAttribute(string name, string signature, string connector) { Name = name; }

        public string Name { get; }
        public bool DoNotGenerateAcw { get; set; }
    }
}
