/*
 * Shows the name and birth date received as extras in editable boxes and collects seven more
 * details. Save returns all seven under fixed keys with Result.Ok. Back finishes without a result.
 * As in the other screens, a timer refreshes the title bar every ten seconds while resumed.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using System;
using System.Timers;
using Xamarin.Essentials;

namespace ElleZa
{
    /// <summary>
    /// No orientation is set here; OnResume applies the device setting.
    /// </summary>
    [Activity(Theme = "@android:style/Theme.Light.NoTitleBar", Label = "Manual Entry Edit")]
    public class ManualEntryEditActivity : Activity
    {

        #region Private Fields

        private TextView tvTime = null;
        private TextView tvBattery = null;
        private ImageView ivWifi = null;
        private ImageView ivBattery = null;
        private TokenTitleBar newTitleBar;

        /// <summary>
        /// Only the Save handler reads these fields.
        /// </summary>
        private EditText dlNumber;
        private EditText state;
        private EditText middleName; 
        private EditText sex;
        private EditText address;
        private EditText city;
        private EditText zip;

        private Timer titleBarTimer;
        #endregion

        #region Protected Methods
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Hide the status bar
            this.Window.AddFlags(Android.Views.WindowManagerFlags.Fullscreen);
            this.Window.ClearFlags(Android.Views.WindowManagerFlags.ForceNotFullscreen);

            // Create your application here
            SetContentView(Resource.Layout.manual_entry_edit);


            #region Title Bar
            tvTime = FindViewById<TextView>(Resource.Id.tv_time);
            tvBattery = FindViewById<TextView>(Resource.Id.tv_battery);
            ivWifi = FindViewById<ImageView>(Resource.Id.iv_wifi);
            ivBattery = FindViewById<ImageView>(Resource.Id.iv_battery);
            newTitleBar = new TokenTitleBar(this, tvTime, tvBattery, ivWifi, ivBattery);
            titleBarTimer = new Timer();
            titleBarTimer.Interval = 10000; //10 seconds
            titleBarTimer.Elapsed += (sender, e) => {
                RunOnUiThread(() => newTitleBar.updateTimeandBattery()); //dispatch to UI thread
            };
            #endregion

            Button saveButton = FindViewById<Button>(Resource.Id.saveButton);
            // Empty boxes return "" under their keys. If anything throws, the message is shown in
            // a dialog and the screen stays open.
            saveButton.Click += delegate
            {
                try
                {
                    Intent returnIntent = new Intent();
                    returnIntent.PutExtra("DLNumber", dlNumber.Text);
                    returnIntent.PutExtra("State", state.Text);
                    returnIntent.PutExtra("MiddleName", middleName.Text);
                    returnIntent.PutExtra("Sex", sex.Text);
                    returnIntent.PutExtra("Address", address.Text);
                    returnIntent.PutExtra("City", city.Text);
                    returnIntent.PutExtra("Zip", zip.Text);
                    SetResult(Result.Ok, returnIntent);
                    Finish();
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            };

            Button buttonBackEdit = FindViewById<Button>(Resource.Id.buttonBackManualEntry);

            // Finishing without SetResult gives the caller Result.Canceled.
            buttonBackEdit.Click += delegate
            {
                try
                {
                    Finish();
                }
                catch(Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            };

            // GetStringExtra returns null for a missing key. String concatenation treats null as
            // empty, so if both names are missing the box shows " ".
            string firstName = Intent.GetStringExtra("FirstName");
            string lastName = Intent.GetStringExtra("LastName");
            string DOB = Intent.GetStringExtra("DOB");
            var dobTextView = FindViewById<EditText>(Resource.Id.editTextDOB);
            var nameTextView = FindViewById<EditText>(Resource.Id.editTextName);
            dobTextView.Text = DOB;
            nameTextView.Text = firstName + " " + lastName;

            // These lookups come after the Save handler is attached. That works because the
            // handler reads them only on a click, after OnCreate has returned.
            dlNumber = FindViewById<EditText>(Resource.Id.editTextDLNumber);
            state = FindViewById<EditText>(Resource.Id.editTextState);
            middleName = FindViewById<EditText>(Resource.Id.editTextMiddleName);
            sex = FindViewById<EditText>(Resource.Id.editTextSex);
            address = FindViewById<EditText>(Resource.Id.editTextAddress);
            city = FindViewById<EditText>(Resource.Id.editTextCity);
            zip = FindViewById<EditText>(Resource.Id.editTextZip);
        }

        protected override void OnResume()
        {
            base.OnResume();

            // false sets portrait and true sets sensor landscape, applied again on every resume.
            if (!HomeActivity.device.ScreenOrientation)
            {
                this.RequestedOrientation = ScreenOrientation.Portrait;
            }
            else
            {
                this.RequestedOrientation = ScreenOrientation.SensorLandscape;
            }
            newTitleBar.updateTimeandBattery();
            titleBarTimer.Start();
        }

        protected override void OnPause()
        {
            base.OnPause();

            // Stop update title
            titleBarTimer.Stop();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            titleBarTimer.Dispose();
        }
        #endregion

        /// <summary>
        /// The OK button has an empty handler, so it only dismisses the dialog.
        /// </summary>
        private void ShowMessage(string message)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            builder.SetMessage(message);
            builder.SetPositiveButton("OK", delegate
            {
            });
            builder.Show();
        }


    }
}
