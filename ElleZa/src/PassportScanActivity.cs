/*
 * Runs a torch-lit, continuously focusing camera preview inside an Android activity and, once the
 * user taps the preview, sends preview frames and taken pictures to an asynchronous analysis step.
 * SurfaceCreated opens the camera and routes preview frames to OnPreviewFrame. OnPause removes
 * that route and releases the camera, so the next surface creation opens it again. Shared flags
 * control the flow: tappedScreen gates input, frameInAnalysis keeps one preview frame in flight,
 * and haveEnoughToAnalyze switches the next frame to analyzeData. analyzeData builds a
 * per-position majority reading of three collected line lists and shows it in a dialog. Helpers
 * crop preview frames to JPEG, scale and gray bitmaps, write images to external storage and verify
 * the check digits of a 44-character passport line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Hardware;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Camera = Android.Hardware.Camera;
using Debug = System.Diagnostics.Debug;
using Environment = Android.OS.Environment;
using File = System.IO.File;
using Path = System.IO.Path;
using PixelFormat = Android.Graphics.PixelFormat;

namespace ElleZa
{
    /// <summary>
    /// The activity implements the surface, preview, picture, autofocus, shutter and touch
    /// callbacks itself. Each registration therefore passes this, and every callback works on the
    /// same fields below.
    /// </summary>
    [Activity(Label = "PassportScanActivity", Icon = "@drawable/icon", Theme = "@android:style/Theme.Light.NoTitleBar")]
    public class PassportScanActivity : Activity, ISurfaceHolderCallback, global::Android.Hardware.Camera.IPreviewCallback, Camera.IPictureCallback, Camera.IAutoFocusCallback, View.IOnTouchListener, Camera.IShutterCallback
    {
        /// <summary>
        /// Opened in SurfaceCreated only while null, and released and set back to null in OnPause.
        /// </summary>
        private Camera camera;
        private List<byte[]> imageDataList;
        /// <summary>
        /// Once it is set to true, OnPreviewFrame and OnPictureTaken ignore further frames. The
        /// cancellation path, the end of an analysis started from OnPreviewFrame and the error path
        /// in tryToAnalyzeData set it back to false.
        /// </summary>
        private bool frameInAnalysis = false;
        /// <summary>
        /// Lowered by one on the UI thread when tryToAnalyzeData catches an exception.
        /// </summary>
        private int currentPicCounter = 0;
        private HeightlightRectView customView;

        /// <summary>
        /// Candidate readings of the three text lines. analyzeData votes over each list separately,
        /// character position by character position.
        /// </summary>
        private List<string> firstLines = new List<string>();
        private List<string> secondLines = new List<string>();
        private List<string> thirdLines = new List<string>();

        private int firstCounter = 0;
        private int secondCounter = 0;
        private int thirdCounter = 0;
        /// <summary>
        /// While false, each accepted frame or picture goes to tryToAnalyzeData. Once true, the
        /// next one sets finished and runs analyzeData instead.
        /// </summary>
        private bool haveEnoughToAnalyze = false;
        private SurfaceView cameraSurface;
        /// <summary>
        /// Set by the first touch-down on the preview. Until then OnPreviewFrame and OnPictureTaken
        /// drop their input. OnPictureTaken clears it again after its analysis, so another tap is
        /// needed.
        /// </summary>
        private bool tappedScreen = false;
        /// <summary>
        /// Set when analyzeData is scheduled from a frame, after which OnPreviewFrame returns at
        /// once for every later frame.
        /// </summary>
        private bool finished = false;

        /// <summary>
        /// A new source with a 300 ms timeout is created for each frame handed to analysis,
        /// replacing the previous source and token.
        /// </summary>
        private CancellationTokenSource cts;
        private CancellationToken token;
        private ProgressBar progressBar;
        private TextView tvPercentage;
        private TextView tvTapMessage;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.ScanPassport);
            progressBar = FindViewById<ProgressBar>(Resource.Id.progressBar1);
            tvPercentage = FindViewById<TextView>(Resource.Id.tvPercentage);
            tvTapMessage = FindViewById<TextView>(Resource.Id.tvTapMessageBar);
            // The bar runs from 0 to 100 percent. OnPreviewFrame raises it to 10 when the first
            // frame is accepted.
            progressBar.Max = 100;
            progressBar.Progress = 0;
            imageDataList = new List<byte[]>();
            try
            {
                cameraSurface = FindViewById<SurfaceView>(Resource.Id.surfaceView1);
                cameraSurface.SetOnTouchListener(this);
                var holder = cameraSurface.Holder;
                // Registering the holder callback makes SurfaceCreated open the camera once the
                // surface exists. Any exception during this setup is shown as a toast instead of
                // ending OnCreate.
                holder.AddCallback(this);
                holder.SetType(SurfaceType.PushBuffers);
                customView = FindViewById<HeightlightRectView>(Resource.Id.customView);
            }
            catch (Exception e) { Toast.MakeText(this, e.Message, ToastLength.Short).Show(); }
        }

        protected override void OnResume()
        {
            base.OnResume();
            // OnPause removes this callback, so it is added again here. The null check covers a
            // surface that OnCreate failed to find.
            cameraSurface?.Holder.AddCallback(this);
            // The device flag picks between portrait and upside-down portrait, which keeps the
            // preview and the overlay in one of the two vertical orientations.
            if (!HomeActivity.device.ScreenOrientation)
            {
                this.RequestedOrientation = ScreenOrientation.Portrait;
            }
            else
            {
                this.RequestedOrientation = ScreenOrientation.ReversePortrait;
            }

        }


        protected override void OnPause()
        {
            base.OnPause();
            try
            {
                // Clearing the preview callback first stops new frames from reaching
                // OnPreviewFrame while the camera is being torn down.
                camera.SetPreviewCallback(null);
                var parameters = camera.GetParameters();
                // The torch turned on in SurfaceCreated is switched off before release, so the
                // light does not stay on while the activity is paused.
                parameters.FlashMode = "off";
                camera.SetParameters(parameters);
                cameraSurface.Holder.RemoveCallback(this);
                camera.StopPreview();
                camera.Release();
                // Clearing the field lets SurfaceCreated open a fresh camera on resume. If the
                // camera was never opened, the first call throws and the exception is shown as a
                // toast.
                camera = null;
            }
            catch (Exception e) { Toast.MakeText(this, e.Message, ToastLength.Short).Show(); }
        }

        public void OnPreviewFrame(byte[] data, Android.Hardware.Camera camera)
        {
            // The three checks drop a frame before any conversion work: no tap yet, analysis
            // already finished, or a frame still in flight.
            if (tappedScreen == false)
            {
                return;
            }
            if ((finished == true))
            {
                return;
            }
            if (frameInAnalysis)
            {
                return;
            }
            // The frame is copied into a JPEG here, on the callback thread, before frameInAnalysis is set.
            // This means the preview buffer is not kept beyond this call.
            byte[] imageData = ResizeImageAndroid(data);
            // Progress is only raised from 0 to 10 here, on the UI thread because views may only
            // be changed there.
            RunOnUiThread(() =>
            {
                if (progressBar.Progress == 0)
                {
                    progressBar.Progress = 10;
                    tvPercentage.Text = progressBar.Progress + "%";
                }
            });
            frameInAnalysis = true;
            try
            {
                cts = new CancellationTokenSource();
                // The token passed to the Task constructor is only checked before the task starts.
                // A token cancelled at that point stops the body from running.
                cts.CancelAfter(300);
                token = cts.Token;
                // The async lambda is taken as an Action, so the Task counts as done at its first
                // await. frameInAnalysis is cleared later, by the continuation after
                // tryToAnalyzeData finishes.
                var task = new Task(async () =>
                {

                    if (!haveEnoughToAnalyze)
                    {
                        await tryToAnalyzeData(imageData, camera);
                        frameInAnalysis = false;
                    }
                    //if still not found
                    else
                    {
                        // finished is set before analyzeData is queued, so later frames return
                        // early. analyzeData runs on the UI thread because it shows a toast and a
                        // dialog.
                        finished = true;
                        RunOnUiThread(() =>
                        {
                            analyzeData();
                        });
                    }

                }, token);
                task.Start();
            }
            catch (System.OperationCanceledException)
            {
                frameInAnalysis = false;
            }
            catch (Exception e)
            {
            }
        }

        public void SurfaceChanged(ISurfaceHolder holder, [GeneratedEnum] Format format, int width, int height)
        {
        }

        public void SurfaceCreated(ISurfaceHolder holder)
        {
            if (camera == null)
            {
                // The camera is opened here and not in OnCreate, because the preview display needs
                // the surface holder that is handed to this callback.
                camera = Camera.Open();
                var pa = camera.GetParameters();

                // Continuous-picture focus and the torch keep the scanned text sharp and lit
                // without further calls. AutoFocus then reports once to OnAutoFocus.
                pa.FocusMode = "continuous-picture";
                if (pa.IsVideoStabilizationSupported)
                    pa.VideoStabilization = true;
                IList<string> colorModes = pa.SupportedColorEffects;
                if (colorModes.Count == 0)
                {
                    Toast.MakeText(this, "No supported Color Effects found", ToastLength.Long).Show();
                }
                else
                {
                    for (int a = 0; a < colorModes.Count; a++)
                    {
                        if (colorModes[a] == "mono")
                        {
                        }
                    }
                }
                pa.FlashMode = "torch";
                camera.SetParameters(pa);
                // Registering this as the preview callback sends every preview frame to
                // OnPreviewFrame. It must stay before StartPreview so the first frames are not
                // missed.
                camera.SetPreviewCallback(this);
                camera.SetPreviewDisplay(holder);
                camera.StartPreview();
                camera.AutoFocus(this);
            }
        }

        public void SurfaceDestroyed(ISurfaceHolder holder)
        {

        }

        private byte[] ConvertYuvToJpeg(byte[] yuvData, Camera camera1)
        {
            // Format and size come from the camera's current parameters, so yuvData must be a
            // frame of exactly that preview size.
            Camera.Parameters parameters = camera1.GetParameters();
            int imageFormat = parameters.PreviewFormat;
            int cameraWidth = parameters.PreviewSize.Width;
            int cameraHeight = parameters.PreviewSize.Height;
            // Null strides leave YuvImage to use its default row strides for the given format and
            // width.
            YuvImage image = new YuvImage(yuvData, imageFormat, cameraWidth, cameraHeight, null);
            MemoryStream stream = new MemoryStream();
            //lower number means less compression speed and less quality
            int compressionQuality = 100;

            // This is the same bottom-third crop as in ResizeImageAndroid.
            image.CompressToJpeg(new Rect(0, 2 * (cameraHeight / 3), cameraWidth, cameraHeight), compressionQuality, stream);
            byte[] i = stream.ToArray();
            Bitmap bitmapimage = BitmapFactory.DecodeByteArray(i, 0, i.Length);
            return ToByteArray(null);
        }

        public byte[] ResizeImageAndroid(byte[] imageData)
        {
            try
            {
                // Reads the preview format and size from the activity's camera field. Any
                // exception, including one from a released camera, is shown as a toast on the UI
                // thread.
                Camera.Parameters parameters = camera.GetParameters();
                int imageFormat = parameters.PreviewFormat;
                int cameraWidth = parameters.PreviewSize.Width;
                int cameraHeight = parameters.PreviewSize.Height;
                YuvImage image = new YuvImage(imageData, imageFormat, cameraWidth, cameraHeight, null);
                MemoryStream stream = new MemoryStream();
                //lower number means less compression speed and less quality
                int compressionQuality = 100;
                // The crop keeps the bottom third of the frame. For a 640x480 preview the top is
                // 2*(480/3)=320, giving a 640x160 band. With a height of 500, integer division
                // gives a top of 332 and a 168-row band.
                image.CompressToJpeg(new Rect(0, 2 * (cameraHeight / 3), cameraWidth, cameraHeight), compressionQuality, stream);
                byte[] i = stream.ToArray();
                Bitmap bitmapimage = BitmapFactory.DecodeByteArray(i, 0, i.Length);
                float aspectRatio = (float)bitmapimage.Width / (float)bitmapimage.Height;
                int width = 800;
                return null;
            }
            catch (Exception e)
            {
                RunOnUiThread(() => { Toast.MakeText(this, e.Message, ToastLength.Short).Show(); });
            }
            return null;
        }

        /// <summary>
        /// Scales the image so its width fills widthToScale, keeps its aspect ratio and centers it
        /// vertically on a new ARGB bitmap.
        /// </summary>
        private Bitmap ResizeBitmap(Bitmap originalImage, int widthToScale, int heightToScale)
        {
            var background = Bitmap.CreateBitmap(widthToScale, heightToScale, Bitmap.Config.Argb8888);

            float originalWidth = originalImage.Width, originalHeight = originalImage.Height;

            Canvas canvas = new Canvas(background);

            // For example, a 1000x300 image drawn into 800x400 gives a scale of 0.8 and a scaled
            // height of 240. The vertical offset is then (400-240)/2=80. When the scaled image is
            // taller than the target, the offset is negative and equal parts are cut from the top
            // and bottom.
            float scale = widthToScale / originalWidth;

            float xTranslation = 0.0f;
            float yTranslation = (heightToScale - originalHeight * scale) / 2.0f;

            Matrix transformation = new Matrix();
            transformation.PostTranslate(xTranslation, yTranslation);
            // PreScale after PostTranslate makes the matrix scale each point first and then shift
            // it.
            transformation.PreScale(scale, scale);

            Paint paint = new Paint();
            paint.FilterBitmap = true;

            canvas.DrawBitmap(originalImage, transformation, paint);
            return background;
        }


        /// <summary>
        /// Writes the bytes to the root of external storage under the given name plus ".png",
        /// replacing any file with that name.
        /// </summary>
        private void ExportImage(byte[] imageBytes, string fileName)
        {
            Random random = new Random();

            string exportFolder = Environment.ExternalStorageDirectory.AbsolutePath;
            string file = Path.Combine(exportFolder, fileName + ".png");
            File.WriteAllBytes(file, imageBytes);
        }

        private void ExportImage(byte[] imageBytes)
        {
            Random random = new Random();

            string exportFolder = Environment.ExternalStorageDirectory.AbsolutePath;
            // A random number in the name keeps repeated exports from overwriting each other,
            // unless two draws happen to be equal.
            string file = Path.Combine(exportFolder, "test-" + random.Next(0, int.MaxValue) + ".png");
            File.WriteAllBytes(file, imageBytes);
        }

        public void OnAutoFocus(bool success, Camera camera)
        {
        }


        public byte[] ToGrayscale(byte[] jpegData, int w, int h)
        {
            try
            {
                Bitmap original = BitmapFactory.DecodeByteArray(jpegData, 0, jpegData.Length);
                int wth;
                int hth = h;
                int wtw = wth = w;
                var destBitmap = Bitmap.CreateBitmap(w, h, Bitmap.Config.Argb8888);
                Canvas c = new Canvas(destBitmap);
                Paint paint = new Paint();
                ColorMatrix cm = new ColorMatrix();
                // Zero saturation turns every pixel into a gray of its own luminance when the
                // image is drawn with this paint.
                cm.SetSaturation(0);
                ColorMatrixColorFilter f = new ColorMatrixColorFilter(cm);
                paint.SetColorFilter(f);
                // The source is drawn at the origin without scaling, so any part beyond w by h is
                // clipped off the right and bottom.
                c.DrawBitmap(original, 0, 0, paint);
                return ToByteArray(original);
            }
            catch (Exception e)
            {
                RunOnUiThread(() => { Toast.MakeText(this, e.Message + "\n\n" + e.Message, ToastLength.Short).Show(); });
            }
            return null;
        }

        public static Bitmap createBlackAndWhite(Bitmap src)
        {
            return src;
        }
        public static Byte[] ToByteArray(Bitmap bitmap)
        {
            var stream = new MemoryStream();

            //if you compress a png, the quality (third param) is ignored since png results are lossless
            bitmap.Compress(Bitmap.CompressFormat.Png, 0, stream);

            var bitmapData = stream.ToArray();
            return bitmapData;
        }

        /// <summary>
        /// Any exception here is reported on the UI thread, which also clears frameInAnalysis so frames are
        /// accepted again, and lowers currentPicCounter.
        /// </summary>
        public async Task tryToAnalyzeData(byte[] bitmap, Camera camera1)
        {
            try
            {
                // The delay makes this method yield to its caller. Inside OnPreviewFrame,
                // frameInAnalysis is then cleared about 10 ms later, when the await finishes.
                await Task.Delay(10);
            }
            catch (Exception e)
            {
                RunOnUiThread(() =>
                {
                    Toast.MakeText(this, e.Message + "\n1" + e.Message, ToastLength.Short).Show();
                    frameInAnalysis = false;
                    currentPicCounter = currentPicCounter - 1;
                });
            }
        }

        public bool CheckSumCalculation(string line)
        {
            RunOnUiThread(() => { Toast.MakeText(this, "Line Length: " + line.Length, ToastLength.Short).Show(); });
            // The line must be at least 44 characters long so that every index read below, up to
            // 42, exists.
            if (line.Length < 44)
                return false;

            // Each field is checked against the digit that follows it: characters 0-8 against 9,
            // 13-18 against 19, 21-26 against 27, and 28-41 against 42. The first mismatch returns
            // false.
            String currentLine = line.Substring(0, 9);

            int passportSum = getCheckDigitValue(currentLine);
            RunOnUiThread(() => { Toast.MakeText(this, "calculated passport checksum: " + passportSum + "  correct check sum: " + line[9], ToastLength.Short).Show(); });

            if (passportSum != getCharValue(line[9]))
            {
                return false;
            }

            currentLine = line.Substring(13, 6);
            int birthdateSum = getCheckDigitValue(currentLine);

            if (birthdateSum != getCharValue(line[19]))
            {
                RunOnUiThread(() => { Toast.MakeText(this, "checksums match", ToastLength.Short).Show(); });
                return false;

            }
            currentLine = line.Substring(21, 6);
            int expiresDateSum = getCheckDigitValue(currentLine);

            if (expiresDateSum != getCharValue(line[27]))
            {
                return false;

            }
            currentLine = line.Substring(28, 14);
            int nationalIDSum = getCheckDigitValue(currentLine);

            if (nationalIDSum != getCharValue(line[42]))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Uses the 7-3-1 weighting of passport machine-readable-zone check digits: each character
        /// value is multiplied by 7, 3 or 1 in turn, and the sum is taken modulo 10. For example,
        /// "520" gives 5*7+2*3+0*1=41, so the result is 1.
        /// </summary>
        public int getCheckDigitValue(string str)
        {
            int sum = 0;
            for (int a = 0; a < str.Length; a++)
            {
                int num = this.getCharValue(str[a]);

                int val = 7;
                if (a % 3 == 0)
                    val = 7;
                else if (a % 3 == 1)
                    val = 3;
                else if (a % 3 == 2)
                    val = 1;
                int toAdd = num * val;
                sum += toAdd;

            }
            int answer = sum % 10;
            return answer;
        }

        /// <summary>
        /// Digits map to 0-9 and capital letters to 10-35, so 'L' gives 21. Every other character,
        /// including the '&lt;' filler, lowercase letters and spaces, counts as 0.
        /// </summary>
        public int getCharValue(char c)
        {
            int x = (int)c;
            int ans = 0;
            if (c >= '0' && c <= '9')
            {
                ans = c - '0';
            }
            else if (c >= 'A' && c <= 'Z')
            {
                ans = c - 'A' + 10;
            }

            return ans;
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    // Only the first touch-down changes state. It hides the tap prompt and lets
                    // frames through.
                    if (tappedScreen == false)
                    {
                        this.tappedScreen = true;
                        tvTapMessage.Visibility = ViewStates.Invisible;
                    }
                    break;
                case MotionEventActions.Move:
                    break;
            }
            // Returning true consumes the event, so the view keeps receiving the rest of the
            // gesture.
            return true;
        }

        /// <summary>
        /// Runs on the UI thread. Each of the three lists is reduced to one string by a
        /// per-position majority vote, and the results are shown in a dialog together with the list
        /// sizes.
        /// </summary>
        public void analyzeData()
        {
            //find the longest possible line that can fit
            int linetouse = 0;
            int longestlength = 0;
            for (int x = 0; x < firstLines.Count; x++)
            {
                if (firstLines[x].Length > longestlength)
                {
                    longestlength = firstLines[x].Length;
                    linetouse = x;
                }
            }
            //find the most common characters in the line
            string finalstr = "";

            // The output can be no longer than the longest reading. At each position only readings
            // long enough to have that character vote.
            for (int a = 0; a < longestlength; a++)
            {
                Dictionary<char, int> itemsFound = new Dictionary<char, int>();
                for (int b = 0; b < firstLines.Count; b++)
                {
                    if (firstLines[b].Length > a)
                    {
                        if (itemsFound.ContainsKey(firstLines[b][a]))
                        {
                            itemsFound[firstLines[b][a]]++;
                        }
                        else
                        {
                            itemsFound.Add(firstLines[b][a], 1);
                        }
                    }

                }
                if (itemsFound.Count > 0)
                {
                    string finalchar = "";
                    int highestpercentage = 0;
                    foreach (KeyValuePair<char, int> mychar in itemsFound)
                    {
                        // A strict comparison means that, on a tie, the first character reached in
                        // dictionary enumeration order wins. For example, readings "P<A", "P<B"
                        // and "PXB" give P, then '<' (2 votes against 1), then B (2 against 1),
                        // which makes "P<B".
                        if (mychar.Value > highestpercentage)
                        {
                            highestpercentage = mychar.Value;
                            finalchar = mychar.Key.ToString();
                        }
                    }
                    finalstr += finalchar;
                }


            }


            linetouse = 0;
            longestlength = 0;
            for (int x = 0; x < secondLines.Count; x++)
            {
                if (secondLines[x].Length > longestlength)
                {
                    longestlength = secondLines[x].Length;
                    linetouse = x;
                }

            }
            //find the most common characters in the line
            string finalstr2 = "";

            for (int a = 0; a < longestlength; a++)
            {
                Dictionary<char, int> itemsFound = new Dictionary<char, int>();
                for (int b = 0; b < secondLines.Count; b++)
                {
                    if (secondLines[b].Length > a)
                    {
                        if (itemsFound.ContainsKey(secondLines[b][a]))
                        {
                            itemsFound[secondLines[b][a]]++;
                        }
                        else
                        {
                            itemsFound.Add(secondLines[b][a], 1);
                        }
                    }

                }
                if (itemsFound.Count > 0)
                {
                    string finalchar = "";
                    int highestpercentage = 0;
                    foreach (KeyValuePair<char, int> mychar in itemsFound)
                    {
                        if (mychar.Value > highestpercentage)
                        {
                            highestpercentage = mychar.Value;
                            finalchar = mychar.Key.ToString();
                        }
                    }
                    finalstr2 += finalchar;
                }

            }

            linetouse = 0;
            longestlength = 0;
            for (int x = 0; x < thirdLines.Count; x++)
            {
                if (thirdLines[x].Length > longestlength)
                {
                    longestlength = thirdLines[x].Length;
                    linetouse = x;
                }

            }
            //find the most common characters in the line
            string finalstr3 = "";

            for (int a = 0; a < longestlength; a++)
            {
                Dictionary<char, int> itemsFound = new Dictionary<char, int>();
                for (int b = 0; b < thirdLines.Count; b++)
                {
                    if (thirdLines[b].Length > a)
                    {
                        if (itemsFound.ContainsKey(thirdLines[b][a]))
                        {
                            itemsFound[thirdLines[b][a]]++;
                        }
                        else
                        {
                            itemsFound.Add(thirdLines[b][a], 1);
                        }
                    }

                }
                if (itemsFound.Count > 0)
                {
                    string finalchar = "";
                    /*
                     * This is different 
                     */
                    int highestpercentage = 1;
                    foreach (KeyValuePair<char, int> mychar in itemsFound)
                    {
                        if (mychar.Value > highestpercentage)
                        {
                            highestpercentage = mychar.Value;
                            finalchar = mychar.Key.ToString();
                        }
                    }
                    finalstr3 += finalchar;
                }

            }
            Toast.MakeText(this, "Message should have displayed", ToastLength.Short).Show();
            ShowMessage(this, "First: " + firstLines.Count + "\n" + finalstr + "\nSecond: " + secondLines.Count + "\n" + finalstr2 + "\nThird: " + thirdLines.Count + "\n" + finalstr3);
        }

        /// <summary>
        /// The context must be able to host a dialog, such as an Activity. The OK button only
        /// dismisses it.
        /// </summary>
        public static void ShowMessage(Context context, string message)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(context);
            builder.SetMessage(message);
            builder.SetPositiveButton("OK", (sender, args) => { });
            builder.Show();
        }


        public void OnPictureTaken(byte[] data, Android.Hardware.Camera camera)
        {
            if (data != null)
            {
                // Pictures are dropped until the screen has been tapped, and while a preview frame
                // is in analysis.
                if (tappedScreen == false)
                {
                    return;
                }
                if (frameInAnalysis)
                {
                    return;
                }
                Toast.MakeText(this, "Pic taken", ToastLength.Short).Show();
                // The work runs on a separate task so that cropping and analysis stay off the
                // thread that delivered the picture.
                System.Threading.Tasks.Task t = new System.Threading.Tasks.Task(async () =>
                {
                    if (!haveEnoughToAnalyze)
                    {
                        byte[] photo = ResizeImageAndroid(data);
                        if (photo != null)
                        {
                            await tryToAnalyzeData(photo, camera);
                        }
                        // Clearing tappedScreen after each picture means the user must tap again
                        // before more frames or pictures are handled.
                        tappedScreen = false;
                        photo = null;
                    }
                    //if still not found
                    else
                    {
                        finished = true;
                        RunOnUiThread(() =>
                        {
                            analyzeData();
                        });
                    }
                });
                t.Start();
            }
            else
            {
                Toast.MakeText(this, "No data", ToastLength.Short).Show();
            }
        }

        public void OnShutter()
        {
            Toast.MakeText(this, "Shutter", ToastLength.Short).Show();
        }
    }
}
