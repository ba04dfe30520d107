// Stand-in for the Manatee Works camera barcode SDK (MWBarcodeScanner): Scan() answers with the barcode the host's camera holds.
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using Android.App;

namespace MWBarcodeScanner
{
    public class Scanner
    {
        public bool closeScannerOnDecode;
        public bool useHiRes;

        public Scanner(Activity activity) { }

        public void initDecoder() { }

        // The barcode in view (the Launcher's camera/scan) is decoded and taken; with none in view there is no result.
        public Task<ScannerResult> Scan()
        {
            byte[] barcode = Interlocked.Exchange(ref HostRuntime.Scanner.Pending, null);
            return Task.FromResult(barcode == null ? null : new ScannerResult { bytes = barcode });
        }
    }

    public class ScannerResult
    {
        public byte[] bytes;
    }

    public class CameraManager
    {
        static readonly CameraManager instance = new CameraManager();

        public static CameraManager get() => instance;
    }

    public static class MWOverlay
    {
        public static int blinkingLineColor;
        public static int blinkingLineWidth;
    }

    // The decoder's settings are kept by no one: the stand-in reads every barcode it is shown.
    public static class BarcodeConfig
    {
        public const int MWB_CODE_MASK_25 = 0x1;
        public const int MWB_CODE_MASK_39 = 0x2;
        public const int MWB_CODE_MASK_93 = 0x4;
        public const int MWB_CODE_MASK_128 = 0x8;
        public const int MWB_CODE_MASK_AZTEC = 0x10;
        public const int MWB_CODE_MASK_DM = 0x20;
        public const int MWB_CODE_MASK_EANUPC = 0x40;
        public const int MWB_CODE_MASK_PDF = 0x80;
        public const int MWB_CODE_MASK_QR = 0x100;
        public const int MWB_CODE_MASK_RSS = 0x200;
        public const int MWB_CODE_MASK_CODABAR = 0x400;
        public const int MWB_SCANDIRECTION_HORIZONTAL = 0x1;

        public static int MWB_registerCode(int codeMask, string userName, string key) => 0;
        public static int MWB_setActiveCodes(int codeMask) => 0;
        public static int MWB_setDirection(int direction) => 0;
        public static int MWBsetScanningRect(int codeMask, RectangleF rect) => 0;
        public static int MWB_setLevel(int level) => 0;
        // 0x030000: version 3.0.0.
        public static int MWB_getLibVersion() => 0x030000;
    }
}
