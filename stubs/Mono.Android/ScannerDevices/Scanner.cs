// Stand-in for the Android host: the scanner hardware's view and trigger, set by the Launcher or a test.
// It is not part of the Android API; the app never calls it.
using System;
using HostRuntime.ScannerDevices;

namespace HostRuntime
{
    public static class Scanner
    {
        /// <summary>The barcode in view of the scanner; a decode takes it.</summary>
        public static byte[] Pending;

        /// <summary>Raised, on the thread that started the scan, with the barcode and its type
        /// (0: the stand-in does not tell symbologies apart).</summary>
        public static event Action<byte[], byte> Decoded;

        /// <summary>The hardware trigger with this barcode in view: decodes it if a scanner is open,
        /// else leaves it waiting. Returns whether it was decoded.</summary>
        public static bool Trigger(byte[] barcode)
        {
            Pending = barcode;
            return ScanDevice.Scan() || ScanManager.Default.Scan();
        }

        internal static byte[] Decode()
        {
            byte[] barcode = System.Threading.Interlocked.Exchange(ref Pending, null);
            if (barcode != null)
                Decoded?.Invoke(barcode, 0);
            return barcode;
        }
    }
}
