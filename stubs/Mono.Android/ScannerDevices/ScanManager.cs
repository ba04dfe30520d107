// Stand-in for the Android host: the Java class android/talrilor/ScanManager, one per device
// (getDefaultInstance). Symbologies and their parameters share one table keyed by id: a value of 0 is off.
using System.Collections.Concurrent;
using System.Linq;

namespace HostRuntime.ScannerDevices
{
    internal sealed class ScanManager : JavaObject
    {
        internal static readonly ScanManager Default = new ScanManager();

        readonly ConcurrentDictionary<int, int> sym = new ConcurrentDictionary<int, int>();
        int allSym = 1;

        ScanManager() : base("android/talrilor/ScanManager") { }

        internal bool IsOpen => Fields.TryGetValue("ScannerOpen", out var open) && open is true;

        internal bool Scan() => IsOpen && Scanner.Decode() != null;

        int Value(int id) => sym.TryGetValue(id, out int v) ? v : allSym;

        internal override object Invoke(string name, object[] args)
        {
            switch (name) {
                case "openScanner":
                case "closeScanner":
                    Fields["ScannerOpen"] = name == "openScanner";
                    return true;
                case "startDecode":
                    Scan();
                    return IsOpen;
                case "stopDecode":
                    return IsOpen;
                case "DecoderConnect":
                case "DecoderDisconnect":
                    Fields["DecoderConnected"] = name == "DecoderConnect";
                    return null;
                case "resetScan":
                case "enableAllSYM":
                    allSym = args.Length == 0 || (bool)args[0] ? 1 : 0;
                    sym.Clear();
                    return null;
                case "enableSYM":
                    sym[(int)args[1]] = (bool)args[0] ? 1 : 0;
                    return null;
                case "enableSYM1D":
                case "enableSYM2D":
                    Fields[name.Substring(6)] = args[0];
                    return null;
                case "isSYMEnabled":
                    return Value((int)args[0]) != 0;
                case "isSYMSupported":
                    return true;
                case "setSYMValueInts":
                    int[] ids = (int[])args[0], values = (int[])args[1];
                    for (int i = 0; i < ids.Length; i++)
                        sym[ids[i]] = values[i];
                    return null;
                case "getSYMValueInts":
                    return ((int[])args[0]).Select(Value).ToArray();
                case "getSymbologyList":
                    return sym.Where(s => s.Value != 0).Select(s => (object)s.Key).ToList();
                case "initSymbologySettings":
                    return null;
                default:
                    return base.Invoke(name, args);
            }
        }
    }
}
