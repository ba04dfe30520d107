// Stand-in for the Android host: broadcasts (receivers registered at run time and the app's
// [BroadcastReceiver]/[IntentFilter] classes), alarms, boot, the scanner's broadcast and the system services.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;

namespace HostRuntime
{
    public static partial class Host
    {
        public const string ScanAction = "scan.rcv.message";

        static readonly List<(Context context, BroadcastReceiver receiver, IntentFilter filter)> receivers =
            new List<(Context, BroadcastReceiver, IntentFilter)>();
        static readonly List<PendingIntent> alarms = new List<PendingIntent>();
        static bool scannerConnected;

        internal static Intent RegisterReceiver(Context context, BroadcastReceiver receiver, IntentFilter filter)
        {
            if (receiver != null) lock (receivers) receivers.Add((context, receiver, filter));
            // The battery state returned is fixed: level 80 of 100, plugged into AC. Any other
            // action gives null, whereas Android returns the latest sticky broadcast that matches
            // the filter.
            if (!filter.Actions.Contains(Intent.ActionBatteryChanged)) return null;
            // The sticky battery broadcast: 80 % on a charger.
            return new Intent(Intent.ActionBatteryChanged)
                .PutExtra(BatteryManager.ExtraLevel, 80).PutExtra(BatteryManager.ExtraScale, 100).PutExtra(BatteryManager.ExtraPlugged, 1);
        }

        internal static void UnregisterReceiver(BroadcastReceiver receiver)
        {
            lock (receivers)
                if (receivers.RemoveAll(r => r.receiver == receiver) == 0)
                    throw new Java.Lang.IllegalArgumentException("Receiver not registered: " + receiver);
        }

        /// <summary>Sends a broadcast; the receivers get it on the UI thread.</summary>
        public static void SendBroadcast(Intent intent) => Post(() => Deliver(intent));

        static void Deliver(Intent intent)
        {
            if (intent.Component != null)
            {
                if (typeof(BroadcastReceiver).IsAssignableFrom(intent.Component))
                    ((BroadcastReceiver)Activator.CreateInstance(intent.Component)).OnReceive(Application.Context, intent);
                return;
            }
            List<(Context context, BroadcastReceiver receiver, IntentFilter filter)> registered;
            // Receivers match on the action alone, while Android's filter matching also checks
            // categories and data.
            lock (receivers) registered = receivers.Where(r => r.filter.Actions.Contains(intent.Action)).ToList();
            foreach (var r in registered) r.receiver.OnReceive(r.context, intent);
            foreach (var type in AppAssembly.GetTypes())
                if (typeof(BroadcastReceiver).IsAssignableFrom(type) && type.GetCustomAttribute<BroadcastReceiverAttribute>() != null
                    && type.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action)))
                    ((BroadcastReceiver)Activator.CreateInstance(type)).OnReceive(Application.Context, intent);
        }

        internal static void SetAlarm(PendingIntent operation)
        {
            lock (alarms)
            {
                // An alarm is replaced only when both its request code and its component match,
                // whereas Android also compares action, data, type and categories.
                alarms.RemoveAll(a => a.RequestCode == operation.RequestCode && a.Intent.Component == operation.Intent.Component);
                alarms.Add(operation);
            }
        }

        /// <summary>Fires every alarm set (each sends its broadcast); returns how many.</summary>
        public static int FireAlarms()
        {
            List<PendingIntent> due;
            lock (alarms) due = alarms.ToList();
            foreach (var a in due) SendBroadcast(a.Intent);
            return due.Count;
        }

        /// <summary>The phone has started: BOOT_COMPLETED.</summary>
        public static void Boot() => SendBroadcast(new Intent(Intent.ActionBootCompleted));

        // A scan on the scanner device is broadcast as the device's scan service does.
        static void ConnectScanner()
        {
            if (scannerConnected) return;
            scannerConnected = true;
            Scanner.Decoded += (barcode, type) => SendBroadcast(new Intent(ScanAction)
                .PutExtra("barocode", barcode).PutExtra("length", barcode.Length).PutExtra("barcodeType", unchecked((sbyte)type)));
        }

        internal static Java.Lang.Object GetSystemService(Context context, string name)
        {
            switch (name)
            {
                case Context.ActivityService: return new ActivityManager();
                case Context.AlarmService: return new AlarmManager();
                case Context.VibratorService: return new Vibrator();
                case "power": return new PowerManager();
                case Context.InputMethodService: return new Android.Views.InputMethods.InputMethodManager();
                case "layout_inflater": return Android.Views.LayoutInflater.From(context);
                case Context.WifiService: return new Android.Net.Wifi.WifiManager();
                case Context.TelephonyService: return new Android.Telephony.TelephonyManager();
                case Context.LocationService: return new Android.Locations.LocationManager();
                default: return null;
            }
        }
    }
}
