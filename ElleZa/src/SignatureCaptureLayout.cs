/*
 * Full-screen portrait screen that captures a signature, stamps it with the device's signature
 * prompt and saves it. OnCreate reads the customer id and names from the Intent and wires a status
 * title bar refreshed every 10 seconds while visible. It also loads the first Device row. Saving
 * wraps the prompt into lines, renders each line as a bitmap and stacks them above the signature.
 * It then writes a PNG into a per-day folder, records a SignatureData row and closes the screen.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Xamarin.Controls;

namespace ElleZa
{
    [Activity(Label = "Signature Capture Layout", ScreenOrientation = ScreenOrientation.Portrait, Theme = "@android:style/Theme.Light.NoTitleBar")]
    public class SignatureCaptureLayout : Activity
    {
        private string customerID = "";
        private string LastName = "";
        private string FirstName = "";
        private TextView tvTime;
        private TextView tvBattery;
        private ImageView ivWifi;
        private ImageView ivBattery;
        private TokenTitleBar newTitleBar;
        private System.Drawing.PointF[] points;
        private Timer titleBarTimer;
        private Device newDevice = null;


        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // GetStringExtra gives null for a missing extra; string concatenation in
            // pictureFileNameFormat then treats it as empty.
            customerID = Intent.GetStringExtra("CustomerID");
            LastName = Intent.GetStringExtra("LastName");
            FirstName = Intent.GetStringExtra("FirstName");

            Window.AddFlags(WindowManagerFlags.Fullscreen);
            Window.ClearFlags(WindowManagerFlags.ForceNotFullscreen);

            SetContentView(Resource.Layout.SignatureCaptureLayout);

            tvTime = (TextView)FindViewById(Resource.Id.tvTime);
            tvBattery = (TextView)FindViewById(Resource.Id.tvBattery);
            ivWifi = (ImageView)FindViewById(Resource.Id.ivWifi);
            ivBattery = (ImageView)FindViewById(Resource.Id.ivBattery);

            newTitleBar = new TokenTitleBar(this, tvTime, tvBattery, ivWifi, ivBattery);
            titleBarTimer = new Timer();
            titleBarTimer.Interval = 10000;
            // The timer fires on a pool thread, so the title bar update is posted to the UI
            // thread; changing views from another thread would throw.
            titleBarTimer.Elapsed += (sender, e) =>
            {
                RunOnUiThread(() => { newTitleBar.updateTimeandBattery(); });
            };



            var signatureView = FindViewById<SignaturePadView>(Resource.Id.signatureView);

            var clearButton = FindViewById<Button>(Resource.Id.btnClearSignature);
            var saveButton = FindViewById<Button>(Resource.Id.btnSaveSignature);
            var signatureTextPrompt = FindViewById<TextView>(Resource.Id.tvSignaturePrompt);

            // Closes the screen without saving anything.
            clearButton.Click += async (a, b) =>
            {
                Finish();
            };

            saveButton.Click += async (a, b) =>
            {
                try
                {
                    string sdCard = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures).AbsolutePath;
                    // Files are grouped in one folder per local calendar day under App._dir,
                    // created on the first save of that day.
                    string folderName = DateTime.Now.ToString("yyyy-MM-dd");
                    if (!System.IO.Directory.Exists(App._dir + Java.IO.File.Separator + folderName))
                        System.IO.Directory.CreateDirectory(App._dir + Java.IO.File.Separator + folderName);

                    string path = System.IO.Path.Combine(App._dir + Java.IO.File.Separator + folderName,
                                                         string.Format("{0}.png", pictureFileNameFormat()
                                                        ));

                    // newDevice is set only when the Device table has a row; otherwise this throws
                    // and the catch below ends the save with a message.
                    string bitmapText = newDevice.SignaturePrompt;


                    // An empty prompt still yields one empty line; a null prompt throws inside
                    // linesOfText and is caught below.
                    List<string> linesText = linesOfText(bitmapText);


                    List<Bitmap> textBitmaps = new List<Bitmap>();
                    for (int i = 0; i < linesText.Count; i++)
                    {
                        // Each line is drawn at text size 20 in black on a white background.
                        Bitmap textBitmap = textAsBitmap(linesText[i], 20, Color.Black);
                        textBitmaps.Add(textBitmap);
                    }



                    // The pad is exported as a PNG stream and decoded back to a Bitmap so it can
                    // be composited with the text lines.
                    using (var stream = await signatureView.GetImageStreamAsync(SignatureImageFormat.Png, Color.Black, Color.White, 1f, true, true))
                    {
                        Bitmap signature = await BitmapFactory.DecodeStreamAsync(stream);

                        Bitmap canvasBitmap = mergeBitmap(textBitmaps, signature);

                        // ExportBitmapAsPNG returns the path it was given, so path still names the
                        // written file for the database row.
                        path = ExportBitmapAsPNG(canvasBitmap, path);


                        // Bitmaps hold native pixel memory, so they are disposed as soon as the
                        // PNG is written rather than left to the garbage collector.
                        signature.Dispose();
                        canvasBitmap.Dispose();

                        Toast.MakeText(this, "Signature saved to the photo gallery.", ToastLength.Short).Show();

                        signature = null;
                        canvasBitmap = null;
                    }


                    for (int i = 0; i < textBitmaps.Count; i++)
                    {
                        textBitmaps[i].Dispose();
                    }


                    SignatureData newSignature = new SignatureData();

                    newSignature.CustomerID = customerID;
                    newSignature.FileName = path;
                    newSignature.TimeSubmitted = DateTime.Now;

                    // The row is inserted only after the file is written, so a failed write leaves
                    // no row pointing at a missing file.
                    HomeActivity.dbConnection.Insert(newSignature);

                    Finish();


                }
                catch (Exception e)
                {
                    // On failure the screen stays open, so the user can try saving again.
                    Toast.MakeText(this, "Signature could not be saved: " + e.Message, ToastLength.Long).Show();
                }


            };



            var dbDevices = HomeActivity.dbConnection.Table<Device>();

            // With no Device row, newDevice stays null and the prompt keeps the layout's default
            // text.
            if (dbDevices.Count() > 0)
            {
                newDevice = dbDevices.ElementAt(0);
                signatureTextPrompt.Text = newDevice.SignaturePrompt;
            }

        }



        protected override void OnResume()
        {
            base.OnResume();
            // Refreshing at once keeps the bar current before the first 10-second tick.
            newTitleBar.updateTimeandBattery();
            titleBarTimer.Start();
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Stopping here keeps UI updates from being queued while the screen is hidden.
            titleBarTimer.Stop();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            titleBarTimer.Dispose();
        }

        public string pictureFileNameFormat()
        {
            // Produces LastName-FirstName-Sign- followed by date, hour and minute, then ffff, the
            // first four fractional-second digits; there is no seconds field.
            return LastName + "-" + FirstName + "-Sign-" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ffff");
        }

        public Bitmap textAsBitmap(string text, float textSize, Color textColor)
        {
            var paint = new Paint();
            paint.TextSize = textSize;
            paint.Color = textColor;
            paint.TextAlign = Paint.Align.Left;
            // Placing the baseline at minus the ascent puts the top of the text at y 0.
            float baseline = -paint.Ascent(); // ascent() is negative
            // Width is rounded to the nearest pixel and kept at least 1, since CreateBitmap
            // rejects a zero width, which empty text would give; a measured 123.6 becomes 124.
            int width = Math.Max(1, (int)(paint.MeasureText(text) + 0.5f));
            // Height spans ascent plus descent, rounded; an ascent of -18.4 and descent of 4.9
            // give (int)(23.8) = 23.
            int height = (int)(baseline + paint.Descent() + 0.5f);
            Bitmap image = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
            Canvas canvas = new Canvas(image);
            canvas.DrawColor(Color.White);
            canvas.DrawText(text, 0, baseline, paint);
            return image;
        }

        /// Method to export our bitmap as PNG and store it on our local device.
        private string ExportBitmapAsPNG(Bitmap bitmap, string filePath)
        {
            // FileMode.Create overwrites an existing file of the same name.
            var stream = new System.IO.FileStream(filePath, System.IO.FileMode.Create);

            //Convert the bitmap to PNG format and store it.
            bitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);

            //Flush and close the output stream.
            stream.Close();

            return filePath;
        }

        /// <summary>
        /// Stacks the text lines top to bottom at x 0, with the signature below them. The canvas is
        /// as wide as the widest piece and as tall as all pieces together. For a 600x300 signature
        /// with lines of 550x23 and 620x23, the result is 620x346: the lines sit at y 0 and 23 and
        /// the signature at 46.
        /// </summary>
        public Bitmap mergeBitmap(List<Bitmap> textBitmaps, Bitmap signatureBitmap)
        {
            int width = signatureBitmap.Width;
            int height = signatureBitmap.Height;

            for (int i = 0; i < textBitmaps.Count; i++)
            {
                if (textBitmaps[i].Width > width)
                    width = textBitmaps[i].Width;

                height += textBitmaps[i].Height;
            }

            Bitmap canvasBitmap = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);

            Canvas canvas = new Canvas(canvasBitmap);
            // Filled white so areas no piece covers, such as the right side of narrower pieces,
            // match the pieces' white backgrounds instead of staying transparent.
            canvas.DrawColor(Color.White);

            Paint paint = new Paint();

            int locationSave = 0;

            for (int i = 0; i < textBitmaps.Count; i++)
            {
                canvas.DrawBitmap(textBitmaps[i], 0, locationSave, paint);
                locationSave += textBitmaps[i].Height;
            }

            canvas.DrawBitmap(signatureBitmap, 0, locationSave, paint);

            return canvasBitmap;
        }

        /// <summary>
        /// Wraps text on single spaces. Each word adds its length plus one to a counter, and a line
        /// closes once the counter reaches 100 or the last word is taken. The word that crosses the
        /// limit stays on the line, so a line can exceed 100 characters; ten 9-letter words reach
        /// exactly 100 and form one 99-character line. Repeated spaces yield empty words that count
        /// 1 each, an empty string gives one empty line, and null throws.
        /// </summary>
        public List<string> linesOfText(string original)
        {
            List<string> wrapText = new List<string>();

            string[] words = original.Split(' ');
            int characterLimit = 100;
            int charactersCounter = 0;
            string stringTaken = "";
            for (int i = 0; i < words.Length; i++)
            {
                stringTaken += words[i];
                charactersCounter += words[i].Length + 1;
                if (characterLimit <= charactersCounter || i == words.Length - 1)
                {
                    wrapText.Add(stringTaken);
                    charactersCounter = 0;
                    stringTaken = "";
                }

                else
                {
                    stringTaken += " ";
                }
            }

            return wrapText;
        }
    }
}
