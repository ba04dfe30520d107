/*
 * Shows a screen of toggle buttons that switch collection of individual customer fields on or off,
 * and stores those choices in the LimitCollection table through the shared
 * HomeActivity.dbConnection. OnCreate loads the first stored row, or inserts a new default object
 * when the table is empty, sets each toggle's checked state from it and wires a Click handler to
 * each toggle. Each handler first copies the new checked state into the in-memory limitCollection
 * and then calls a matching update method, which writes that one column to the database. A title
 * bar helper is refreshed on resume and every ten seconds by a timer that runs only between
 * OnResume and OnPause and is disposed in OnDestroy.
 */
using System;
using System.Linq;
using System.Timers;
using Android;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using SQLite.Net;

namespace ElleZa
{
    [Activity(Label = "Limit Collection", Theme = "@android:style/Theme.Light.NoTitleBar")]
    public class LimitCollectionActivity : Activity
    {
        /// <summary>
        /// These four views are only handed to TokenTitleBar, which the activity refreshes by
        /// calling updateTimeandBattery.
        /// </summary>
        TextView tvTime;
        TextView tvBattery;
        ImageView ivWifi;
        ImageView ivBattery;
        /// <summary>
        /// Built in OnCreate from the four views above, then refreshed on each resume and on each
        /// timer tick.
        /// </summary>
        TokenTitleBar newTitleBar;
        /// <summary>
        /// In-memory copy of the settings row. Click handlers change its fields before calling the
        /// update methods, so if an update method finds the table empty and inserts this object,
        /// the inserted row already carries the new value.
        /// </summary>
        LimitCollection limitCollection;
        /// <summary>
        /// A System.Timers.Timer raises Elapsed on a thread pool thread, not the UI thread; the
        /// handler in OnCreate accounts for that.
        /// </summary>
        System.Timers.Timer titleBarTimer;


        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // KeepScreenOn keeps the display awake while this window is visible; TurnScreenOn is
            // cleared on the next line so showing this window does not itself wake the screen.
            Window.AddFlags(WindowManagerFlags.KeepScreenOn);
            this.Window.ClearFlags(WindowManagerFlags.TurnScreenOn);
            // The layout must be set before the FindViewById calls below, or they find no views.
            SetContentView(Resource.Layout.LimitCollection);

            tvTime = FindViewById<TextView>(Resource.Id.tvTime);
            tvBattery = FindViewById<TextView>(Resource.Id.tvBattery);
            ivWifi = FindViewById<ImageView>(Resource.Id.ivWifi);
            ivBattery = FindViewById<ImageView>(Resource.Id.ivBattery);

            this.newTitleBar = new TokenTitleBar(this, tvTime, tvBattery, ivWifi, ivBattery);
            // Created but not started here; OnResume starts it and OnPause stops it, so the title
            // bar is only refreshed while the screen is in the foreground.
            this.titleBarTimer = new System.Timers.Timer();
            // The interval is in milliseconds, so 10000 gives one refresh every 10 seconds,
            // repeating because AutoReset is left at its default.
            this.titleBarTimer.Interval = 10000;
            this.titleBarTimer.Elapsed += (sender, e) =>
            {
                // Elapsed runs off the UI thread, so the view update is posted back with
                // RunOnUiThread; Android views must only be touched from the UI thread.
                RunOnUiThread(() => newTitleBar.updateTimeandBattery());
            };

            // Default object used when the table holds no row; its field values come from the
            // LimitCollection defaults.
            this.limitCollection = new LimitCollection();

            // Everything from loading the row to showing the warning sits in one try block: an
            // exception at any step is only logged, and the toggles after that point are left
            // without their initial state or handlers.
            try
            {
                // Table<T>() builds a query; the Count and ElementAt calls below run it against
                // the database.
                TableQuery<LimitCollection> dbLimitCollection = HomeActivity.dbConnection.Table<LimitCollection>();
                if (dbLimitCollection.Count() > 0)
                {
                    // Only the first row is read; if the table ever held several rows, the rest
                    // are not shown here, while the UPDATE statements in the update methods write
                    // all of them.
                    limitCollection = dbLimitCollection.ElementAt(0);
                }
                else
                {
                    // Seeds the table so that the later UPDATE statements have a row to change.
                    HomeActivity.dbConnection.Insert(limitCollection);
                }

                // Every toggle below follows one pattern: initial state from the loaded row, then
                // a Click handler that copies Checked into limitCollection before calling that
                // field's update method. A ToggleButton flips before Click fires, so Checked is
                // already the new state; turning Address1 off sets limitCollection.Address1 to
                // false and then runs updateAddressEnable(false).
                ToggleButton address1Toggle = FindViewById<ToggleButton>(Resource.Id.toggle_address);
                address1Toggle.Checked = limitCollection.Address1;
                address1Toggle.Click += delegate
                {
                    try
                    {
                        limitCollection.Address1 = address1Toggle.Checked;
                        updateAddressEnable(address1Toggle.Checked);
                    }
                    catch (Exception ex)
                    {
                        // A save error is shown as a short toast; the toggle stays as clicked and
                        // limitCollection keeps the new value.
                        Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                    }
                };

                ToggleButton address2Toggle = FindViewById<ToggleButton>(Resource.Id.toggle_address2);
                address2Toggle.Checked = limitCollection.Address2;
                address2Toggle.Click += delegate
                {
                    try
                    {
                        limitCollection.Address2 = address2Toggle.Checked;
                        updateAddress2Enable(address2Toggle.Checked);
                    }
                    catch (Exception ex)
                    {
                        Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                    }
                };

                ToggleButton cityToggle = FindViewById<ToggleButton>(Resource.Id.toggle_city);
                // City is read from the row loaded above, so this toggle opens in whatever state
                // was last saved.
                cityToggle.Checked = limitCollection.City;
                cityToggle.Click += delegate
                {
                    try
                    {
                        limitCollection.City = cityToggle.Checked;
                        updateCityEnable(cityToggle.Checked);
                    }
                    catch (Exception ex)
                    {
                        Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                    }
                };

                ToggleButton stateToggle = FindViewById<ToggleButton>(Resource.Id.toggle_state);
                // State is one of the fields named in the warning dialog shown at the end of
                // OnCreate.
                stateToggle.Checked = limitCollection.State;
                stateToggle.Click += delegate
                {
                    try
                    {
                        limitCollection.State = stateToggle.Checked;
                        updateStateEnable(stateToggle.Checked);
                    }
                    catch (Exception ex)
                    {
                        Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                    }
                };

                ToggleButton zipToggle = FindViewById<ToggleButton>(Resource.Id.toggle_zip);
                zipToggle.Checked = limitCollection.Zip;
                zipToggle.Click += delegate
                {
                    try
                    {
                        limitCollection.Zip = zipToggle.Checked;
                        updateZipEnable(zipToggle.Checked);
                    }
                    catch (Exception ex)
                    {
                        Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                    }
                };

                ToggleButton idNumberToggle = FindViewById<ToggleButton>(Resource.Id.toggle_id);
                // The toggle with the id resource is bound to the DLNumber field and column, which
                // the warning dialog calls ID Number.
                idNumberToggle.Checked = limitCollection.DLNumber;
                idNumberToggle.Click += delegate
                {
                    try
                    {
                        limitCollection.DLNumber = idNumberToggle.Checked;
                        updateDLNumberEnable(idNumberToggle.Checked);
                    }
                    catch (Exception ex)
                    {
                        Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                    }
                };

                ToggleButton dobToggle = FindViewById<ToggleButton>(Resource.Id.toggle_dob);
                // DOB is the field the warning dialog ties to age verification.
                dobToggle.Checked = limitCollection.DOB;
                dobToggle.Click += delegate
                {
                    try
                    {
                        limitCollection.DOB = dobToggle.Checked;
                        updateDOBEnable(dobToggle.Checked);
                    }
                    catch (Exception ex)
                    {
                        Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                    }
                };

                ToggleButton expirationToggle = FindViewById<ToggleButton>(Resource.Id.toggle_expiration);
                // The expiration toggle maps to the DocExpDate field and column.
                expirationToggle.Checked = limitCollection.DocExpDate;
                expirationToggle.Click += delegate
                {
                    try
                    {
                        limitCollection.DocExpDate = expirationToggle.Checked;
                        updateExpirationEnable(expirationToggle.Checked);
                    }
                    catch (Exception ex)
                    {
                        Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                    }
                };

                ToggleButton dlClassToggle = FindViewById<ToggleButton>(Resource.Id.toggle_dl_class);
                dlClassToggle.Checked = limitCollection.DLClass;
                dlClassToggle.Click += delegate
                {
                    try
                    {
                        limitCollection.DLClass = dlClassToggle.Checked;
                        updateDLClassEnable(dlClassToggle.Checked);
                    }
                    catch (Exception ex)
                    {
                        Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                    }
                };

                ToggleButton dlRestrictionsToggle = FindViewById<ToggleButton>(Resource.Id.toggle_dl_restrict);
                // The restrictions toggle maps to DLRestriction, singular, in both the object and
                // the SQL.
                dlRestrictionsToggle.Checked = limitCollection.DLRestriction;
                dlRestrictionsToggle.Click += delegate
                {
                    try
                    {
                        limitCollection.DLRestriction = dlRestrictionsToggle.Checked;
                        updateDLRestrictionsEnable(dlRestrictionsToggle.Checked);
                    }
                    catch (Exception ex)
                    {
                        Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                    }
                };

                ToggleButton dlEndorsementsToggle = FindViewById<ToggleButton>(Resource.Id.toggle_dl_endorse);
                // The endorsements toggle maps to DLEndorsement, saved by
                // updateDLEndorsementEnable.
                dlEndorsementsToggle.Checked = limitCollection.DLEndorsement;
                dlEndorsementsToggle.Click += delegate
                {
                    try
                    {
                        limitCollection.DLEndorsement = dlEndorsementsToggle.Checked;
                        updateDLEndorsementEnable(dlEndorsementsToggle.Checked);
                    }
                    catch (Exception ex)
                    {
                        Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                    }
                };

                ToggleButton sexToggle = FindViewById<ToggleButton>(Resource.Id.toggle_sex);
                sexToggle.Checked = limitCollection.Sex;
                sexToggle.Click += delegate
                {
                    try
                    {
                        limitCollection.Sex = sexToggle.Checked;
                        updateSexEnable(sexToggle.Checked);
                    }
                    catch (Exception ex)
                    {
                        Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                    }
                };

                ToggleButton heightToggle = FindViewById<ToggleButton>(Resource.Id.toggle_height);
                heightToggle.Checked = limitCollection.Height;
                heightToggle.Click += delegate
                {
                    try
                    {
                        limitCollection.Height = heightToggle.Checked;
                        updateHeightEnable(heightToggle.Checked);
                    }
                    catch (Exception ex)
                    {
                        Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                    }
                };

                ToggleButton hairColorToggle = FindViewById<ToggleButton>(Resource.Id.toggle_hair);
                hairColorToggle.Checked = limitCollection.HairColor;
                hairColorToggle.Click += delegate
                {
                    try
                    {
                        limitCollection.HairColor = hairColorToggle.Checked;
                        updateHairColorEnable(hairColorToggle.Checked);
                    }
                    catch (Exception ex)
                    {
                        Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                    }
                };

                ToggleButton eyeColorToggle = FindViewById<ToggleButton>(Resource.Id.toggle_eye);
                eyeColorToggle.Checked = limitCollection.EyeColor;
                eyeColorToggle.Click += delegate
                {
                    try
                    {
                        limitCollection.EyeColor = eyeColorToggle.Checked;
                        updateEyeColorEnable(eyeColorToggle.Checked);
                    }
                    catch(Exception ex)
                    {
                        Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                    }
                };

                ToggleButton weightToggle = FindViewById<ToggleButton>(Resource.Id.toggle_weight);
                weightToggle.Checked = limitCollection.Weight;
                weightToggle.Click += delegate
                {
                    try
                    {
                        limitCollection.Weight = weightToggle.Checked;
                        updateWeightEnable(weightToggle.Checked);
                    }
                    catch(Exception ex)
                    {
                        Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                    }
                };

                ToggleButton rankToggle = FindViewById<ToggleButton>(Resource.Id.toggle_rank);
                // Rank uses the same load, click and save sequence as the toggles above.
                rankToggle.Checked = limitCollection.Rank;
                rankToggle.Click += delegate
                {
                    try
                    {
                        limitCollection.Rank = rankToggle.Checked;
                        updateRankEnable(rankToggle.Checked);
                    }
                    catch (Exception ex)
                    {
                        Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                    }
                };

                ToggleButton issueDateToggle = FindViewById<ToggleButton>(Resource.Id.toggle_dl_issue);
                // The dl_issue toggle maps to the DocIssueDate field and column.
                issueDateToggle.Checked = limitCollection.DocIssueDate;
                issueDateToggle.Click += delegate
                {
                    try
                    {
                        limitCollection.DocIssueDate = issueDateToggle.Checked;
                        updateDocIssueDateEnable(issueDateToggle.Checked);
                    }
                    catch (Exception ex)
                    {
                        Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                    }
                };

                Button backButton = FindViewById<Button>(Resource.Id.back_button);
                backButton.Click += delegate
                {
                    try
                    {
                        // Finish closes this activity with no save step, since every toggle has
                        // already written its own change when clicked.
                        Finish();
                    }
                    catch (Exception ex)
                    {
                        Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                    }
                };

                // Shown each time OnCreate reaches this point, after all handlers are wired; Show
                // returns at once, so the toggles behind the dialog are already live.
                ShowMessage(this,"Changing collection settings for ID Number or State will stop ElleZa from matching previously tagged customers.\n\nTurning Off Date of Birth collection will disable age verification.\n\nThe Passback and photo features will also not identify previously scanned customers.\n\nOnly disable these options if you understand and accept these consequences.", "WARNING!");
            }
            catch (Exception ex)
            {
                // The exception message serves as both the log tag and the log text.
                Log.Error(ex.Message, ex.Message.ToString());
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            // The shared device setting chooses the orientation on every resume: false requests
            // portrait, true requests landscape.
            if (!HomeActivity.device.ScreenOrientation)
            {
                this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            }
            else
            {
                this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Landscape;
            }

            // Refreshes at once so the title bar is current without waiting up to 10 seconds for
            // the first tick.
            newTitleBar.updateTimeandBattery();
            // Started after the immediate refresh; OnPause stops it again, so start and stop stay
            // paired across each resume and pause.
            this.titleBarTimer.Start();
        }
        protected override void OnPause()
        {
            base.OnPause();
            // Stopping here means no refreshes are posted to the UI thread while the activity is
            // in the background.
            this.titleBarTimer.Stop();
        }

        //Need to dispose of timer on destroy
        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Releases the timer; no later OnResume can start it again, because the activity
            // lifecycle ends with OnDestroy.
            this.titleBarTimer.Dispose();
        }

        /// <summary>
        /// Static helper that builds a dialog with the given message and title and an OK button
        /// whose handler is empty, so pressing OK only dismisses the dialog. The context has to be
        /// one that can host a dialog, such as this activity.
        /// </summary>
        public static void ShowMessage(Context context, String message, String title)
        {
            AlertDialog.Builder builder;
            builder = new AlertDialog.Builder(context);
            builder.SetMessage(message);
            builder.SetTitle(title);
            builder.SetPositiveButton("OK", delegate { });
            builder.Show();
        }

        /// <summary>
        /// Writes one setting to the database. If the table is empty, the whole in-memory
        /// limitCollection is inserted instead, and that object already holds the new value because
        /// the click handler set it first. Otherwise the UPDATE has no WHERE clause and sets the
        /// column on every row, with the bool bound through the ? placeholder.
        /// </summary>
        void updateDLEndorsementEnable(bool set)
        {
            // Counted again on every save rather than relying on the check in OnCreate, so a table
            // emptied since then is seeded again.
            TableQuery<LimitCollection> limitCollection = HomeActivity.dbConnection.Table<LimitCollection>();
            if (limitCollection.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(this.limitCollection);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE LimitCollection SET DLEndorsement = ?", set);
            }
        }

        /// <summary>
        /// Same insert-or-update steps for the Weight column, called from the weight toggle.
        /// </summary>
        void updateWeightEnable(bool set)
        {
            TableQuery<LimitCollection> limitCollection = HomeActivity.dbConnection.Table<LimitCollection>();
            if (limitCollection.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(this.limitCollection);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE LimitCollection SET Weight = ?", set);
            }
        }

        /// <summary>
        /// Same steps for the Rank column; on the insert branch every other column also comes from
        /// limitCollection.
        /// </summary>
        void updateRankEnable(bool set)
        {
            TableQuery<LimitCollection> limitCollection = HomeActivity.dbConnection.Table<LimitCollection>();
            if (limitCollection.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(this.limitCollection);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE LimitCollection SET Rank = ?", set);
            }
        }

        /// <summary>
        /// Saves DocIssueDate, reached from the dl_issue toggle.
        /// </summary>
        void updateDocIssueDateEnable(bool set)
        {
            TableQuery<LimitCollection> limitCollection = HomeActivity.dbConnection.Table<LimitCollection>();
            if (limitCollection.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(this.limitCollection);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE LimitCollection SET DocIssueDate = ?", set);
            }
        }

        /// <summary>
        /// Saves the EyeColor column in the same insert-or-update way.
        /// </summary>
        void updateEyeColorEnable(bool set)
        {
            TableQuery<LimitCollection> limitCollection = HomeActivity.dbConnection.Table<LimitCollection>();
            if (limitCollection.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(this.limitCollection);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE LimitCollection SET EyeColor = ?", set);
            }
        }

        /// <summary>
        /// Saves HairColor; the query variable here shadows the field of the same name, which is
        /// why the insert uses this.limitCollection.
        /// </summary>
        void updateHairColorEnable(bool set)
        {
            TableQuery<LimitCollection> limitCollection = HomeActivity.dbConnection.Table<LimitCollection>();
            if (limitCollection.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(this.limitCollection);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE LimitCollection SET HairColor = ?", set);
            }
        }

        /// <summary>
        /// Saves the Height column in the same insert-or-update way.
        /// </summary>
        void updateHeightEnable(bool set)
        {
            TableQuery<LimitCollection> limitCollection = HomeActivity.dbConnection.Table<LimitCollection>();
            if (limitCollection.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(this.limitCollection);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE LimitCollection SET Height = ?", set);
            }
        }

        /// <summary>
        /// Saves the Sex column; with several rows present, all of them receive the same value.
        /// </summary>
        void updateSexEnable(bool set)
        {
            TableQuery<LimitCollection> limitCollection = HomeActivity.dbConnection.Table<LimitCollection>();
            if (limitCollection.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(this.limitCollection);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE LimitCollection SET Sex = ?", set);
            }
        }

        /// <summary>
        /// Saves DLRestriction, reached from the restrictions toggle.
        /// </summary>
        void updateDLRestrictionsEnable(bool set)
        {
            TableQuery<LimitCollection> limitCollection = HomeActivity.dbConnection.Table<LimitCollection>();
            if (limitCollection.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(this.limitCollection);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE LimitCollection SET DLRestriction = ?", set);
            }
        }

        /// <summary>
        /// Saves the DLClass column in the same insert-or-update way.
        /// </summary>
        void updateDLClassEnable(bool set)
        {
            TableQuery<LimitCollection> limitCollection = HomeActivity.dbConnection.Table<LimitCollection>();
            if (limitCollection.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(this.limitCollection);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE LimitCollection SET DLClass = ?", set);
            }
        }

        /// <summary>
        /// Saves DocExpDate, reached from the expiration toggle.
        /// </summary>
        void updateExpirationEnable(bool set)
        {
            TableQuery<LimitCollection> limitCollection = HomeActivity.dbConnection.Table<LimitCollection>();
            if (limitCollection.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(this.limitCollection);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE LimitCollection SET DocExpDate = ?", set);
            }
        }

        /// <summary>
        /// Saves DOB; turning it off writes false here, which the warning dialog links to age
        /// verification.
        /// </summary>
        void updateDOBEnable(bool set)
        {
            TableQuery<LimitCollection> limitCollection = HomeActivity.dbConnection.Table<LimitCollection>();
            if (limitCollection.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(this.limitCollection);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE LimitCollection SET DOB = ?", set);
            }
        }

        /// <summary>
        /// Saves DLNumber, reached from the toggle with the id resource.
        /// </summary>
        void updateDLNumberEnable(bool set)
        {
            TableQuery<LimitCollection> limitCollection = HomeActivity.dbConnection.Table<LimitCollection>();
            if (limitCollection.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(this.limitCollection);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE LimitCollection SET DLNumber = ?", set);
            }
        }

        /// <summary>
        /// Saves the Zip column in the same insert-or-update way.
        /// </summary>
        void updateZipEnable(bool set)
        {
            TableQuery<LimitCollection> limitCollection = HomeActivity.dbConnection.Table<LimitCollection>();
            if (limitCollection.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(this.limitCollection);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE LimitCollection SET Zip = ?", set);
            }
        }

        /// <summary>
        /// Saves State, one of the fields named in the warning dialog.
        /// </summary>
        void updateStateEnable(bool set)
        {
            TableQuery<LimitCollection> limitCollection = HomeActivity.dbConnection.Table<LimitCollection>();
            if (limitCollection.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(this.limitCollection);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE LimitCollection SET State = ?", set);
            }
        }

        /// <summary>
        /// Saves the City column in the same insert-or-update way.
        /// </summary>
        void updateCityEnable(bool set)
        {
            TableQuery<LimitCollection> limitCollection = HomeActivity.dbConnection.Table<LimitCollection>();
            if (limitCollection.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(this.limitCollection);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE LimitCollection SET City = ?", set);
            }
        }

        /// <summary>
        /// Public, unlike most of the other update methods, yet it still relies on
        /// this.limitCollection, which OnCreate assigns, for its insert branch.
        /// </summary>
        public void updateAddressEnable(bool set)
        {
            TableQuery<LimitCollection> limitCollection = HomeActivity.dbConnection.Table<LimitCollection>();
            if (limitCollection.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(this.limitCollection);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE LimitCollection SET Address1 = ?", set);
            }
        }

        /// <summary>
        /// Saves Address2, reached from the address2 toggle, with the same steps as
        /// updateAddressEnable.
        /// </summary>
        public void updateAddress2Enable(bool set)
        {
            TableQuery<LimitCollection> limitCollection = HomeActivity.dbConnection.Table<LimitCollection>();
            if (limitCollection.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(this.limitCollection);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE LimitCollection SET Address2 = ?", set);
            }
        }
    }
}
