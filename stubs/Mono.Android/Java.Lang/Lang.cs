// Stand-in for the Android host (Mono.Android): Java.Lang classes the app uses (Class, exceptions, numbers, Runnable, StringBuffer).
using System;
using System.Text;
using Android.Runtime;

namespace Java.Lang
{
    public sealed class Class : Object
    {
        Class(Type type) { Type = type; }
        internal Type Type { get; }
        /// <summary>
        /// This gives the managed type's full name, not the Java class name that Java's getName
        /// gives.
        /// </summary>
        public string Name => Type.FullName;
        public static Class FromType(Type type) => new Class(type);
    }

    public class Throwable : System.Exception
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }

    public class SecurityException : Exception { }

    public class IllegalArgumentException : Exception
    {
        public IllegalArgumentException(string message) : base(message) { }
    }

    public static class JavaSystem
    {
        public static long CurrentTimeMillis() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }

    public abstract class Number : Object { }

    public sealed class Float : Number { }

    public sealed class Long : Number
    {
        public static int Signum(long i) => Math.Sign(i);
    }

    public interface IRunnable : IJavaObject
    {
        void Run();
    }

    public class Runnable : Object, IRunnable
    {
        readonly Action handler;
        public Runnable(Action handler) { this.handler = handler; }
        public void Run() => handler();
    }

    public sealed class StringBuffer : Object
    {
        readonly StringBuilder text = new StringBuilder();
        public StringBuffer Append(string s) { text.Append(s); return this; }
        public override string ToString() => text.ToString();
    }
}
