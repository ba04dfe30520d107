// The Launcher's commands, one a line, each followed by the screen; callable in-process by tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using HostRuntime;

namespace Launcher
{
    public static class CommandLoop
    {
        /// <summary>Runs the commands read from input (until "quit" or the end), printing the screen after each.</summary>
        public static void Run(TextReader input, TextWriter output)
        {
            string line;
            while ((line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                output.WriteLine("> " + line);
                if (line == "quit") break;
                try { Execute(line, output); }
                catch (Exception e) when (e is ArgumentException || e is InvalidOperationException) { output.WriteLine("error: " + e.Message); }
                catch (Exception e) { output.WriteLine("error (the app threw): " + e); }
                Host.WaitIdle();
                PrintScreen(output);
            }
        }

        /// <summary>Carries out one command (without printing the screen).</summary>
        public static void Execute(string line, TextWriter output)
        {
            var words = Split(line);
            string command = words[0], arg = words.Count > 1 ? words[1] : null;
            switch (command)
            {
                case "screen": break;
                case "tap": OnView(arg, Screen.Tap); break;
                case "longtap": OnView(arg, Screen.LongTap); break;
                case "type": OnView(arg, v => Screen.Type(v, Rest(line, 2).Replace("\\n", "\n"))); break;
                case "check": OnView(arg, Screen.Tap); break;
                case "draw":
                    var points = words.Skip(2).Select(Point).ToList();
                    if (points.Count == 0) throw new ArgumentException("draw ID X,Y X,Y ...");
                    OnView(arg, v => Screen.Draw(v, points));
                    break;
                case "select": OnView(arg, v => Screen.Select(v, Number(words, 2))); break;
                case "item": OnView(arg, v => Screen.Item(v, Number(words, 2))); break;
                case "dialog": PressDialog(words); break;
                case "back": Host.RunOnUi(Host.Back); break;
                case "scan":
                    var barcode = arg != null && arg.StartsWith("@") ? File.ReadAllBytes(arg.Substring(1)) : Unescape(Rest(line, 1));
                    bool decoded = false;
                    Host.RunOnUi(() => decoded = Scanner.Trigger(barcode));
                    if (!decoded) output.WriteLine("(no scanner is open: the barcode waits for the next scan)");
                    break;
                case "camera":
                    Host.CameraImage = arg == null ? null : Path.GetFullPath(arg);
                    break;
                case "start":
                    var type = Host.FindActivity(arg ?? "") ?? throw new ArgumentException("no activity " + arg);
                    Host.RunOnUi(() => Application.Context.StartActivity(Extras(new Intent(Application.Context, type), words)));
                    break;
                case "broadcast":
                    Host.RunOnUi(() => Application.Context.SendBroadcast(Extras(new Intent(arg), words)));
                    break;
                case "alarm": output.WriteLine("(alarms fired: " + Host.FireAlarms() + ")"); break;
                case "wait": System.Threading.Thread.Sleep((int)(double.Parse(arg ?? "1", System.Globalization.CultureInfo.InvariantCulture) * 1000)); break;
                case "boot": Host.Boot(); break;
                case "push":
                    // A push message (title, then body) handed to the app's messaging service, off the UI thread as the phone does.
                    var service = (Firebase.Messaging.FirebaseMessagingService)Activator.CreateInstance(Host.AppAssembly.GetTypes()
                        .First(t => typeof(Firebase.Messaging.FirebaseMessagingService).IsAssignableFrom(t)));
                    System.Threading.Tasks.Task.Run(() => service.OnMessageReceived(new Firebase.Messaging.RemoteMessage("push", arg, string.Join(" ", words.Skip(2))))).Wait();
                    break;
                case "opendb": Gates.OpenDatabase(); break;
                default: throw new ArgumentException("unknown command " + command);
            }
        }

        /// <summary>Prints the current activity's views, then the dialog on top, if any.</summary>
        public static void PrintScreen(TextWriter output)
        {
            Host.RunOnUi(() =>
            {
                var activity = Host.CurrentActivity;
                output.WriteLine(activity == null ? "== (no activity) ==" : "== " + activity.GetType().Name + " ==");
                Write(output, Screen.Describe(Host.ContentView(activity)));
                var dialog = Host.CurrentDialog;
                if (dialog == null) return;
                output.WriteLine("-- dialog" + (dialog.Title != null ? ": " + dialog.Title : "") + " --");
                if (dialog is AlertDialog alert)
                {
                    if (alert.Message != null) output.WriteLine(alert.Message);
                    for (int i = 0; alert.Items != null && i < alert.Items.Length; i++)
                        output.WriteLine("  item " + i + ": " + (alert.CheckedItems != null ? (alert.CheckedItems[i] ? "[x] " : "[ ] ") : "") + alert.Items[i]);
                }
                Write(output, Screen.Describe(dialog.View));
                if (dialog is AlertDialog a && a.Buttons.Count > 0)
                    output.WriteLine("  buttons: " + string.Join("  ", a.Buttons.Select(b => ButtonName(b.Key) + " [" + b.Value + "]")));
            });
        }

        static void Write(TextWriter output, List<string> lines)
        {
            foreach (var l in lines) output.WriteLine(l);
        }

        // The view of that id name in the open dialog, else on the activity.
        static void OnView(string id, Action<View> action)
        {
            Host.RunOnUi(() =>
            {
                var view = Screen.Find(Host.CurrentDialog?.View, id) ?? Screen.Find(Host.ContentView(Host.CurrentActivity), id)
                    ?? throw new ArgumentException("no view " + id + " on the screen");
                action(view);
            });
        }

        static void PressDialog(List<string> words)
        {
            Host.RunOnUi(() =>
            {
                var dialog = Host.CurrentDialog as AlertDialog ?? throw new ArgumentException("no dialog with buttons or items is open");
                switch (words.Count > 1 ? words[1] : "")
                {
                    case "positive": dialog.PressButton(AlertDialog.ButtonPositive); break;
                    case "negative": dialog.PressButton(AlertDialog.ButtonNegative); break;
                    case "neutral": dialog.PressButton(AlertDialog.ButtonNeutral); break;
                    case "item": dialog.PressItem(Number(words, 2)); break;
                    default: throw new ArgumentException("dialog positive|negative|neutral|item N");
                }
            });
        }

        static string ButtonName(int which) =>
            which == AlertDialog.ButtonPositive ? "positive" : which == AlertDialog.ButtonNegative ? "negative" : "neutral";

        static int Number(List<string> words, int index) =>
            words.Count > index && int.TryParse(words[index], out int n) ? n : throw new ArgumentException("a number is needed");

        static (float X, float Y) Point(string word)
        {
            var xy = word.Split(',');
            var invariant = System.Globalization.CultureInfo.InvariantCulture;
            return xy.Length == 2 && float.TryParse(xy[0], System.Globalization.NumberStyles.Float, invariant, out float x)
                && float.TryParse(xy[1], System.Globalization.NumberStyles.Float, invariant, out float y) ? (x, y) : throw new ArgumentException("a point is X,Y");
        }

        // key=value words after the first two become string extras (the intent reads them as the type asked for).
        static Intent Extras(Intent intent, List<string> words)
        {
            foreach (var word in words.Skip(2))
            {
                int eq = word.IndexOf('=');
                if (eq <= 0) throw new ArgumentException("extras are key=value");
                intent.PutExtra(word.Substring(0, eq), word.Substring(eq + 1));
            }
            return intent;
        }

        // Words split on spaces; "double quotes" keep spaces in a word.
        static List<string> Split(string line)
        {
            var words = new List<string>();
            var word = new StringBuilder();
            bool quoted = false, any = false;
            foreach (char c in line)
            {
                if (c == '"') { quoted = !quoted; any = true; }
                else if (c == ' ' && !quoted) { if (any) words.Add(word.ToString()); word.Clear(); any = false; }
                else { word.Append(c); any = true; }
            }
            if (any) words.Add(word.ToString());
            return words;
        }

        // The text after the first n words, as typed.
        static string Rest(string line, int n)
        {
            int i = 0;
            for (int w = 0; w < n; w++)
            {
                while (i < line.Length && line[i] == ' ') i++;
                while (i < line.Length && line[i] != ' ') i++;
            }
            return i < line.Length ? line.Substring(i + 1) : "";
        }

        // \n, \r, \t, \\ and \xNN; other characters are taken as Latin-1 bytes.
        static byte[] Unescape(string text)
        {
            var bytes = new List<byte>();
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '\\' && i + 1 < text.Length)
                {
                    char e = text[++i];
                    if (e == 'x' && i + 2 < text.Length)
                    {
                        bytes.Add(Convert.ToByte(text.Substring(i + 1, 2), 16));
                        i += 2;
                        continue;
                    }
                    bytes.Add((byte)(e == 'n' ? '\n' : e == 'r' ? '\r' : e == 't' ? '\t' : e));
                    continue;
                }
                bytes.Add((byte)c);
            }
            return bytes.ToArray();
        }
    }
}
