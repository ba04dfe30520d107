// Test helper: runs the app on the host stand-in as the Launcher does, and drives it with the Launcher's commands.
using System;
using System.IO;
using ElleZa;
using HostRuntime;

namespace ElleZa.Tests
{
    public static class AppHost
    {
        static ServiceProxy.ProxyServer proxy;

        public static StringWriter Output;

        /// <summary>Starts the host on a new device folder: with the outside servers' replacement as the device's
        /// proxy (network), or with no network; opendb: behind the database gate, as the Launcher's opendb.</summary>
        public static void Start(bool network = true, bool opendb = false)
        {
            if (network && proxy == null) proxy = ServiceProxy.ProxyServer.Start("--port", "0");
            Host.SetDeviceProxy(network ? proxy.Url : null, network ? proxy.CaPemPath : null);
            Output = new StringWriter();
            HomeActivity.Feature_Passback = HomeActivity.Feature_Tagging = HomeActivity.Feature_Photos = HomeActivity.Feature_Passports = false;
            var device = Path.Combine(Path.GetTempPath(), "elleza-test", Guid.NewGuid().ToString("N"));
            Host.Start(typeof(HomeActivity).Assembly, Launcher.Program.AppProjectDir, device, Output);
            if (opendb) Launcher.Gates.OpenDatabase();
        }

        /// <summary>Starts the activity marked MainLauncher, as the phone's launcher does.</summary>
        public static void LaunchMain()
        {
            Host.RunOnUi(Host.StartMain);
            Host.WaitIdle();
        }

        /// <summary>Runs Launcher commands in-process; returns what they printed, toasts and intents included.</summary>
        public static string Run(params string[] commands)
        {
            int start = Output.GetStringBuilder().Length;
            Launcher.CommandLoop.Run(new StringReader(string.Join("\n", commands)), Output);
            return Output.ToString().Substring(start);
        }

        /// <summary>Prints the screen until the text shows (in all that was printed, or on the screen itself), as
        /// work off the UI thread answers; up to 30 s. Returns the last screen.</summary>
        public static string Until(string text, bool onScreen = false)
        {
            string screen = Run("screen");
            for (int i = 0; i < 300 && !(onScreen ? screen : Output.ToString()).Contains(text); i++)
            {
                System.Threading.Thread.Sleep(100);
                screen = Run("screen");
            }
            Xunit.Assert.Contains(text, onScreen ? screen : Output.ToString());
            return screen;
        }

        /// <summary>The current activity, as the stand-in's back stack holds it.</summary>
        public static T Current<T>() where T : Android.App.Activity => Host.CurrentActivity as T;
    }
}
