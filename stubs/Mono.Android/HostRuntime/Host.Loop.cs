// Stand-in for the Android host: the one UI thread (its queue, its SynchronizationContext) and the start.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace HostRuntime
{
    public static partial class Host
    {
        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        static readonly object idleLock = new object();
        static Thread uiThread;
        static int pending;
        static int asyncOps;

        /// <summary>Exceptions that reached the UI thread's loop (the app would have crashed).</summary>
        public static readonly List<Exception> Crashes = new List<Exception>();

        /// <summary>The picture the camera "takes" (a file on this machine); null: the camera is cancelled.</summary>
        public static string CameraImage;

        /// <summary>Actions that other apps installed on the phone answer (for QueryIntentActivities); none unless a test adds one.</summary>
        public static readonly HashSet<string> OtherApps = new HashSet<string>();

        public static bool IsUiThread => Thread.CurrentThread == uiThread;

        public static string SdcardDir => Path.Combine(DeviceDir, "sdcard");
        public static string DataDir => Path.Combine(DeviceDir, "data");

        /// <summary>Sets up the host for the app and creates its Application, on the UI thread.</summary>
        public static void Start(Assembly appAssembly, string appProjectDir, string deviceDir, TextWriter output)
        {
            AppAssembly = appAssembly;
            AppProjectDir = appProjectDir == null ? null : Path.GetFullPath(appProjectDir);
            DeviceDir = Path.GetFullPath(deviceDir);
            Output = output ?? TextWriter.Null;
            Directory.CreateDirectory(SdcardDir);
            Directory.CreateDirectory(DataDir);
            if (uiThread == null)
            {
                uiThread = new Thread(Loop) { IsBackground = true, Name = "main" };
                uiThread.Start();
            }
            RunOnUi(() =>
            {
                Reset();
                Android.App.Application.Create();
            });
            ConnectScanner();
        }

        /// <summary>Queues work for the UI thread.</summary>
        public static void Post(Action action)
        {
            lock (idleLock) pending++;
            queue.Add(action);
        }

        /// <summary>Runs the action on the UI thread and waits for it; its exception is rethrown here.</summary>
        public static void RunOnUi(Action action)
        {
            if (IsUiThread) { action(); return; }
            ExceptionDispatchInfo error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() =>
                {
                    try { action(); }
                    catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            error?.Throw();
        }

        /// <summary>Waits until the UI thread has no queued work and no async void method is running,
        /// or until the timeout; true when idle.</summary>
        public static bool WaitIdle(int timeoutMs = 3000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            int quiet = 0;
            while (DateTime.UtcNow < end)
            {
                bool idle;
                lock (idleLock) idle = pending == 0 && Volatile.Read(ref asyncOps) <= 0;
                quiet = idle ? quiet + 1 : 0;
                if (quiet >= 3) return true;
                Thread.Sleep(20);
            }
            return false;
        }

        static void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new UiContext());
            foreach (var action in queue.GetConsumingEnumerable())
            {
                try { action(); }
                catch (Exception e) { Crash(e); }
                finally { lock (idleLock) pending--; }
            }
        }

        static void Crash(Exception e)
        {
            lock (Crashes) Crashes.Add(e);
            Output.WriteLine("FATAL EXCEPTION (main): " + e);
        }

        /// <summary>Writes a line to Output the way the phone would show it (toast, intent, sound).</summary>
        public static void Print(string line)
        {
            lock (Output) Output.WriteLine(line);
        }

        sealed class UiContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => Host.Post(() => d(state));
            public override void Send(SendOrPostCallback d, object state) => RunOnUi(() => d(state));
            public override void OperationStarted() => Interlocked.Increment(ref asyncOps);
            public override void OperationCompleted() => Interlocked.Decrement(ref asyncOps);
            public override SynchronizationContext CreateCopy() => this;
        }
    }
}
