/*
 * Configures the MWBarcodeScanner library's global settings and starts a scan as soon as the
 * activity is created. glassDecoderInit, which is static and touches only library-wide
 * configuration, registers credentials for the PDF mask, enables DM and QR codes, and sets
 * horizontal scanning. It also assigns a scanning rectangle to each code type, sets effort level 2
 * and logs the library version. OnCreate calls it after constructing the Scanner and before Scan,
 * so the settings are in place when scanning begins.
 */
using Android.App;
using Android.OS;
using System;
using System.Drawing;
using Table = Android.Widget.TableLayout;
using EditText = Android.Widget.Button;
using Android.Content;
using System.Threading.Tasks;
using Android.Widget;
using RectF = System.Drawing.RectangleF;

namespace ElleZa
{
    [Activity(Label = "NewTestAppAndroid")]
    public class MainActivity : Activity
    {
        /// <summary>
        /// RectangleF takes x, y, width, height, so RECT_LANDSCAPE_1D spans x 6 to 94 and y 20 to
        /// 80.
        /// </summary>
        public static RectF RECT_LANDSCAPE_1D = new RectF(6, 20, 88, 60);
        public static RectF RECT_LANDSCAPE_2D = new RectF(20, 6, 60, 88);
        public static RectF RECT_PORTRAIT_1D = new RectF(20, 6, 60, 88);
        public static RectF RECT_PORTRAIT_2D = new RectF(20, 6, 60, 88);
        public static RectF RECT_FULL_1D = new RectF(6, 6, 88, 88);
        public static RectF RECT_FULL_2D = new RectF(20, 6, 60, 88);
        public static RectF RECT_DOTCODE = new RectF(30, 20, 40, 60);

        private MWBarcodeScanner.Scanner scanner;


        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.Android_MainLayout);
            
            scanner = new MWBarcodeScanner.Scanner(this);
            glassDecoderInit();

            // Scan returns a task that is not awaited, so OnCreate returns while scanning runs and
            // the result is not read here.
            Task<MWBarcodeScanner.ScannerResult> scanningTask = scanner.Scan();
        }

        public static void glassDecoderInit()
        {
            Console.WriteLine("Decoder initialization");

            //license config
            MWBarcodeScanner.BarcodeConfig.MWB_registerCode(
                    MWBarcodeScanner.BarcodeConfig.MWB_CODE_MASK_PDF,
                    "YOUR_BARCODE_SDK_USERNAME",
                    "YOUR_BARCODE_SDK_LICENSE_KEY");

            //set active codes
            MWBarcodeScanner.BarcodeConfig.MWB_setActiveCodes(MWBarcodeScanner.BarcodeConfig.MWB_CODE_MASK_DM | MWBarcodeScanner.BarcodeConfig.MWB_CODE_MASK_QR);

            //set scan direction
            MWBarcodeScanner.BarcodeConfig.MWB_setDirection(MWBarcodeScanner.BarcodeConfig.MWB_SCANDIRECTION_HORIZONTAL);

            //besides active codes, scanning rectangels also should be defined for each scanner type, different values increase performance: speed, accuracy

            MWBarcodeScanner.BarcodeConfig.MWBsetScanningRect(MWBarcodeScanner.BarcodeConfig.MWB_CODE_MASK_25, RECT_LANDSCAPE_1D);
            // One-dimensional types get the wide landscape rectangle, while Aztec, DM and QR get
            // the tall 2D rectangle.
            MWBarcodeScanner.BarcodeConfig.MWBsetScanningRect(MWBarcodeScanner.BarcodeConfig.MWB_CODE_MASK_39, RECT_LANDSCAPE_1D);
            MWBarcodeScanner.BarcodeConfig.MWBsetScanningRect(MWBarcodeScanner.BarcodeConfig.MWB_CODE_MASK_93, RECT_LANDSCAPE_1D);
            MWBarcodeScanner.BarcodeConfig.MWBsetScanningRect(MWBarcodeScanner.BarcodeConfig.MWB_CODE_MASK_128, RECT_LANDSCAPE_1D);
            MWBarcodeScanner.BarcodeConfig.MWBsetScanningRect(MWBarcodeScanner.BarcodeConfig.MWB_CODE_MASK_AZTEC, RECT_LANDSCAPE_2D);
            MWBarcodeScanner.BarcodeConfig.MWBsetScanningRect(MWBarcodeScanner.BarcodeConfig.MWB_CODE_MASK_DM, RECT_LANDSCAPE_2D);
            MWBarcodeScanner.BarcodeConfig.MWBsetScanningRect(MWBarcodeScanner.BarcodeConfig.MWB_CODE_MASK_EANUPC, RECT_LANDSCAPE_1D);
            MWBarcodeScanner.BarcodeConfig.MWBsetScanningRect(MWBarcodeScanner.BarcodeConfig.MWB_CODE_MASK_PDF, RECT_LANDSCAPE_1D);
            MWBarcodeScanner.BarcodeConfig.MWBsetScanningRect(MWBarcodeScanner.BarcodeConfig.MWB_CODE_MASK_QR, RECT_LANDSCAPE_2D);
            MWBarcodeScanner.BarcodeConfig.MWBsetScanningRect(MWBarcodeScanner.BarcodeConfig.MWB_CODE_MASK_RSS, RECT_LANDSCAPE_1D);
            MWBarcodeScanner.BarcodeConfig.MWBsetScanningRect(MWBarcodeScanner.BarcodeConfig.MWB_CODE_MASK_CODABAR, RECT_LANDSCAPE_1D);

            //set decoding effort level
            /*
             Low		1
             Medium 	2
             High		3
             */
            MWBarcodeScanner.BarcodeConfig.MWB_setLevel(2);

            // get lib version
            int ver = MWBarcodeScanner.BarcodeConfig.MWB_getLibVersion();
            // The version is packed as major, minor and patch bytes. For example 0x020A03 gives r
            // = 2, s = 10 and u = 3, logged as "2.10.3"; r keeps every bit above the low 16.
            int r = ver >> 16;
            int s = (ver >> 8) & 0xFF;
            int u = ver & 0xFF;
            String libver = r + "." + s + "." + u;
            Console.WriteLine($"Lib version: {libver}");
        }

    }

}
