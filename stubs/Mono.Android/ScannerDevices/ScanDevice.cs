// Stand-in for the Android host: the Java class android/device/ScanDevice. Every ScanDevice object talks to
// the one scanner, so its state (open, modes, beep, parameters, last barcode) is shared.
using System.Collections.Concurrent;
using System.Text;

namespace HostRuntime.ScannerDevices
{
    internal sealed class ScanDevice : JavaObject
    {
        static readonly ConcurrentDictionary<string, object> scanner = new ConcurrentDictionary<string, object>();

        internal ScanDevice() : base("android/device/ScanDevice", scanner) { }

        internal static bool IsOpen => scanner.TryGetValue("ScanOpened", out var open) && open is true;

        // A scan while open takes the barcode in view; returns whether one was decoded.
        internal static bool Scan()
        {
            byte[] barcode = IsOpen ? Scanner.Decode() : null;
            if (barcode != null)
                scanner["ScanCodeValue"] = Encoding.Latin1.GetString(barcode);
            return barcode != null;
        }

        internal override object Invoke(string name, object[] args)
        {
            switch (name) {
                case "openScan":
                case "closeScan":
                    scanner["ScanOpened"] = name == "openScan";
                    return true;
                case "startScan":
                    Scan();
                    return IsOpen;
                case "stopScan":
                    return IsOpen;
                case "resetScan":
                    foreach (string key in scanner.Keys)
                        if (key != "ScanOpened")
                            scanner.TryRemove(key, out _);
                    return true;
                case "setScanBeep":
                case "setScanUnBeep":
                    scanner["ScanBeepState"] = name == "setScanBeep";
                    return true;
                case "setScanVibrate":
                case "setScanUnVibrate":
                    scanner["ScanVibrateState"] = name == "setScanVibrate";
                    return true;
                case "SetParam":
                    scanner["Param" + args[0]] = args[1];
                    return true;
                default:
                    return base.Invoke(name, args);
            }
        }
    }
}
