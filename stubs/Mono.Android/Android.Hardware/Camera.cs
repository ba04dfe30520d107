// Stand-in for the Android host (Mono.Android): Android.Hardware.Camera (old API), a camera with no device behind it.
using System.Collections.Generic;
using Android.Views;

namespace Android.Hardware
{
    public sealed class Camera : Java.Lang.Object
    {
        Parameters parameters = new Parameters();

        Camera() { }

        public static Camera Open() => new Camera();

        public Parameters GetParameters() => parameters;
        public void SetParameters(Parameters parameters) => this.parameters = parameters;

        /// <summary>
        /// Calls back at once, on the caller's thread and always with success true; Android calls
        /// back later, when focusing ends.
        /// </summary>
        public void AutoFocus(IAutoFocusCallback cb) => cb?.OnAutoFocus(true, this);

        // No frames come: there is no sensor.
        public void SetPreviewCallback(IPreviewCallback cb) { }
        public void SetPreviewDisplay(ISurfaceHolder holder) { }
        public void StartPreview() { }
        public void StopPreview() { }
        public void Release() { }

        public class Parameters : Java.Lang.Object
        {
            internal Parameters() { }

            // 17 = NV21; the app reads it as an int.
            public int PreviewFormat { get; set; } = 17;
            /// <summary>
            /// Fixed at 1280 by 720, and this stub has no SetPreviewSize to change it.
            /// </summary>
            public Size PreviewSize { get; } = new Size(1280, 720);
            public IList<string> SupportedColorEffects { get; } = new List<string> { "none", "mono" };
            public bool IsVideoStabilizationSupported => false;
            public bool VideoStabilization { get; set; }
            public string FlashMode { get; set; } = "off";
            public string FocusMode { get; set; } = "auto";
        }

        public class Size : Java.Lang.Object
        {
            internal Size(int width, int height) { Width = width; Height = height; }

            public int Width { get; set; }
            public int Height { get; set; }
        }

        public interface IAutoFocusCallback
        {
            void OnAutoFocus(bool success, Camera camera);
        }

        public interface IPictureCallback
        {
            void OnPictureTaken(byte[] data, Camera camera);
        }

        public interface IPreviewCallback
        {
            void OnPreviewFrame(byte[] data, Camera camera);
        }

        public interface IShutterCallback
        {
            void OnShutter();
        }
    }
}
