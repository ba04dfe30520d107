/*
 * Builds a dialog whose layout depends on IDSentryTestValidity, which must be set before the
 * dialog is created. The values 0, -1 and 1 each inflate a variant with the same three actions:
 * open ChallengeQuestionsActivity and dismiss, open MethodToSpotFake, and send a problem report on
 * long press. Any other value, including the default -2, builds a first-time setup view from the
 * first Device row, an asset text file and the current wifi signal level. In that view, Continue
 * starts IDSentryEULA for a result, and an Ok result closes this dialog. SendProblemReport uploads
 * ContactDetailsActivity.currentRawData on a background task while a spinner shows.
 */
using Android.App;
using Android.Net;
using Android.Net.Wifi;
using Android.OS;
using Android.Provider;
using Android.Content;
using Android.Widget;
using System;
using Android.Views;
using System.Threading.Tasks;
using SQLite.Net;
using System.Linq;
using System.IO;
using Debug = System.Diagnostics.Debug;
using static ElleZa.IDSentryFragment;
using AndroidCrossPlatform;

namespace ElleZa
{
    public class IDSentryFragment : DialogFragment
    {
        /// <summary>
        /// The two-argument constructor supplies this. It stays null with the parameterless
        /// constructor, which is why every call uses ?.Invoke.
        /// </summary>
        Action<bool> DialogResultAction;

        public event EventHandler<DialogEventArgs> dialogResult;
        /// <summary>
        /// OnCreateDialog reads this to pick the layout: 0, -1 and 1 select fixed variants, and -2
        /// or any other value falls to the first-time setup branch.
        /// </summary>
        public int IDSentryTestValidity = -2;
        private Context context = null;
        public LinearLayout wifiLayout;
        public LinearLayout llIDSentryIntro;

        /// <summary>
        /// The request code passed to StartActivityForResult for IDSentryEULA and matched again in
        /// OnActivityResult.
        /// </summary>
        public const int EULA_CALLBACK_ID = 5399;

        /// <summary>
        /// The platform uses a public no-argument constructor when it recreates a fragment. This
        /// one leaves context and the callback null.
        /// </summary>
        public IDSentryFragment()
        {
        }

        public IDSentryFragment(Context cont, Action<bool> dialogResultAction)
        {
            context = cont;
            DialogResultAction = dialogResultAction;
        }//AuthFragment

        public override void OnResume()
        {
            base.OnResume();
        }//end OnResume

       


        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Falls back to the hosting Activity when no context was passed in, so the toasts and
            // intents below always have one.
            if (context == null)
                context = Activity;

            AlertDialog.Builder builder = new AlertDialog.Builder(Activity, Android.Resource.Style.ThemeDeviceDefault);
            LayoutInflater inflater = Activity.LayoutInflater;
            View layout = null;

            // Variant 0 uses the IDSentryDialog layout, and its long-press image is ivSentryTest.
            // The -1 and 1 branches repeat the same wiring with their own layouts and image ids.
            if (IDSentryTestValidity == 0)
            {
                layout = inflater.Inflate(Resource.Layout.IDSentryDialog, null);


                llIDSentryIntro = layout.FindViewById<LinearLayout>(Resource.Id.llIDSentryIntro);

                Button btnGoPrivateMode = layout.FindViewById<Button>(Resource.Id.btnIDSentryPrivateMode);
                btnGoPrivateMode.Click += (a, b) =>
                {
                    // Passes the four *_DL static values to ChallengeQuestionsActivity and shows
                    // it as a new fragment. It then dismisses this one, which also invokes the
                    // callback through OnDismiss.
                    ChallengeQuestionsActivity newFragment2 = ChallengeQuestionsActivity.NewInstance(AndroidCrossPlatform.AndroidCrossPlatform.Addr_DL, AndroidCrossPlatform.AndroidCrossPlatform.Zip_DL, AndroidCrossPlatform.AndroidCrossPlatform.State_DL, AndroidCrossPlatform.AndroidCrossPlatform.DobMMDD_DL);
                    newFragment2.Show(FragmentManager, "ChallengeQuestionsActivity");
                    Dismiss();
                };

                Button btnSpot = layout.FindViewById<Button>(Resource.Id.btnIDSentryMainSpot);
                btnSpot.Click += (a, b) =>
                {
                    Intent fIn = new Intent(context, typeof(MethodToSpotFake));
                    this.StartActivity(fIn);
                };

                ImageView ivSentryTest = layout.FindViewById<ImageView>(Resource.Id.ivSentryTest);

                ivSentryTest.LongClickable = true;
                // Long press is the only trigger for SendProblemReport. The short toast appears
                // before the upload task starts.
                ivSentryTest.LongClick += (a, b) =>
                {
                    Toast.MakeText(context, "Sending data to IDSentry", ToastLength.Short).Show();


                    SendProblemReport();
                };
            }//end 0
            else if (IDSentryTestValidity == -1)
            {
                layout = inflater.Inflate(Resource.Layout.IDSentryDialogBadWifiClone, null);
                llIDSentryIntro = layout.FindViewById<LinearLayout>(Resource.Id.llIDSentryIntro);

                Button btnGoPrivateMode = layout.FindViewById<Button>(Resource.Id.btnIDSentryPrivateMode);
                btnGoPrivateMode.Click += (a, b) =>
                {
                    ChallengeQuestionsActivity newFragment2 = ChallengeQuestionsActivity.NewInstance(AndroidCrossPlatform.AndroidCrossPlatform.Addr_DL, AndroidCrossPlatform.AndroidCrossPlatform.Zip_DL, AndroidCrossPlatform.AndroidCrossPlatform.State_DL, AndroidCrossPlatform.AndroidCrossPlatform.DobMMDD_DL);
                    newFragment2.Show(FragmentManager, "ChallengeQuestionsActivity");
                    Dismiss();
                };

                Button btnSpot = layout.FindViewById<Button>(Resource.Id.btnIDSentryMainSpot);
                btnSpot.Click += (a, b) =>
                {
                    Intent fIn = new Intent(context, typeof(MethodToSpotFake));
                    this.StartActivity(fIn);
                };

                ImageView ivSentryTest = layout.FindViewById<ImageView>(Resource.Id.ivSentryTestBadWifi);

                ivSentryTest.LongClickable = true;
                ivSentryTest.LongClick += (a, b) =>
                {
                    Toast.MakeText(context, "Sending data to IDSentry", ToastLength.Short).Show();


                    SendProblemReport();
                };
            }//end -1
            else if (IDSentryTestValidity == 1)
            {
                layout = inflater.Inflate(Resource.Layout.IDSentryDialogNoWifi, null);
                llIDSentryIntro = layout.FindViewById<LinearLayout>(Resource.Id.llIDSentryIntro);


                Button btnGoPrivateMode = layout.FindViewById<Button>(Resource.Id.btnIDSentryPrivateMode);
                btnGoPrivateMode.Click += (a, b) =>
                {
                    ChallengeQuestionsActivity newFragment2 = ChallengeQuestionsActivity.NewInstance(AndroidCrossPlatform.AndroidCrossPlatform.Addr_DL, AndroidCrossPlatform.AndroidCrossPlatform.Zip_DL, AndroidCrossPlatform.AndroidCrossPlatform.State_DL, AndroidCrossPlatform.AndroidCrossPlatform.DobMMDD_DL);
                    newFragment2.Show(FragmentManager, "ChallengeQuestionsActivity");
                    Dismiss();
                };

                Button btnSpot = layout.FindViewById<Button>(Resource.Id.btnIDSentryMainSpot);
                btnSpot.Click += (a, b) =>
                {
                    Intent fIn = new Intent(context, typeof(MethodToSpotFake));

                    this.StartActivity(fIn);
                };

                ImageView ivSentryTest = layout.FindViewById<ImageView>(Resource.Id.ivSentryTestNoWifi);

                ivSentryTest.LongClickable = true;
                ivSentryTest.LongClick += (a, b) =>
                {
                    Toast.MakeText(context, "Sending data to IDSentry", ToastLength.Short).Show();

                    SendProblemReport();
                };
            }//end 1
            else
            {
                //get info from db
                Device dev = new Device();

                // This branch needs at least one Device row; only the first row is read.
                SQLite.Net.TableQuery<Device> query = HomeActivity.dbConnection.Table<Device>();
                dev = query.ElementAt(0);

                layout = inflater.Inflate(Resource.Layout.IDSentryDialogFirstTime, null);
                llIDSentryIntro = layout.FindViewById<LinearLayout>(Resource.Id.llIDSentryIntro);
                Button btnIDSNetRetest = layout.FindViewById<Button>(Resource.Id.btnIDDeviceSettings);
                btnIDSNetRetest.Click += (a, b) =>
                {
                };


                wifiLayout = layout.FindViewById<LinearLayout>(Resource.Id.llIDSentryWifi);

                //read file text
                string strA = "";
                try
                {
                    string strPath = "idsentrygetstarted.txt";

                    // Initialize asset manager
                    Android.Content.Res.AssetManager assetManager = context.Assets;


                    using (StreamReader sr = new StreamReader(assetManager.Open(strPath)))
                    {
                        strA = sr.ReadToEnd();
                    }
                }
                catch (Exception e)
                {
                    Toast.MakeText(context, e.Message, ToastLength.Short).Show();
                }


                TextView txtIDSentryInfo = layout.FindViewById<TextView>(Resource.Id.tvIDSentryInfo);
                txtIDSentryInfo.Text = strA;

                bool dataBool = false;
                // DoNotSaveData is stored as text. Any value TryParse cannot read as true, such as
                // null or "yes", leaves dataBool false.
                Boolean.TryParse(dev.DoNotSaveData, out dataBool);


                TextView txtIDSentryDoNotShow = layout.FindViewById<TextView>(Resource.Id.tvIDSentryDoNotShow);

                TextView txtIDSentryWifi = layout.FindViewById<TextView>(Resource.Id.tvIDSentryWifi);

                // Whenever either notice below is shown, the info text is hidden. Invisible still
                // keeps its space in the layout.
                if (dataBool)
                {
                    txtIDSentryDoNotShow.Visibility = ViewStates.Visible;
                    txtIDSentryInfo.Visibility = ViewStates.Invisible;
                } else
                {
                    txtIDSentryDoNotShow.Visibility = ViewStates.Gone;
                }

                // With OnlineCheck false, the wifi notice is shown in place of the info text.
                if (!dev.OnlineCheck)
                {
                    txtIDSentryWifi.Visibility = ViewStates.Visible;
                    txtIDSentryInfo.Visibility = ViewStates.Invisible;
                } else
                {
                    txtIDSentryWifi.Visibility = ViewStates.Gone;
                }

                Button btnContinue = layout.FindViewById<Button>(Resource.Id.btnIDSentryNetworkContinue);
                btnContinue.Click += (a, b) =>
                {
                    Intent newIntent = new Intent(context, typeof(IDSentryEULA));
                    // Because this is started from the fragment, the agreement result returns to
                    // this fragment's OnActivityResult under EULA_CALLBACK_ID.
                    this.StartActivityForResult(newIntent, EULA_CALLBACK_ID);
                };

                // This uses the database row. The signal check below sets visibility again from
                // HomeActivity.device when the level is above 0.
                if (dev.IDSentryEnabled)
                    btnContinue.Visibility = ViewStates.Gone;




                Button btnDeviceSettings = layout.FindViewById<Button>(Resource.Id.btnIDDeviceSettings);
                btnDeviceSettings.Click += (a, b) =>
                {
                    try
                    {
                        // Opens the system wifi settings, then closes this dialog. If
                        // StartActivity throws, Dismiss is skipped and the dialog stays open.
                        StartActivity(new Intent(Android.Provider.Settings.ActionWifiSettings));
                        Dismiss();
                    }
                    catch (Exception ex)
                    {

                    }
                };//end btnDeviceSettings

                //check wifi strength here (if wifi rating is Zero, card will be visible.
                WifiManager wifiMgr = (WifiManager)context.GetSystemService(Context.WifiService);
                int numberOfLevels = 5;
                WifiInfo wifiInfo = wifiMgr.ConnectionInfo;

                // The RSSI is mapped onto 5 levels, 0 to 4. For example, a reading at or below
                // about -100 dBm gives 0.
                int level = WifiManager.CalculateSignalLevel(wifiInfo.Rssi, numberOfLevels);

                // The level is read once, when the dialog is created. At 0, Continue stays
                // disabled and the settings button is shown.
                if (level == 0)
                {
                    btnDeviceSettings.Visibility = ViewStates.Visible;
                    btnContinue.Enabled = false;
                } else
                {
                    btnDeviceSettings.Visibility = ViewStates.Invisible;

                    if (HomeActivity.device.IDSentryEnabled)
                        btnContinue.Visibility = ViewStates.Invisible;
                    else
                        btnContinue.Visibility = ViewStates.Visible;
                }
                //end check

                Button btnHowtoSpot = layout.FindViewById<Button>(Resource.Id.btnIDHowToSpot);
                btnHowtoSpot.Click += (a, b) =>
                {
                    Intent newIntent = new Intent(context, typeof(IDSentryIntro));
                    this.StartActivity(newIntent);
                };
            }//end else


            // This lookup sits outside the branches and is used without a null check, so every
            // layout variant needs a btnIDSentryOk button.
            Button btnPerm = layout.FindViewById<Button>(Resource.Id.btnIDSentryOk);
            btnPerm.Click += (a, b) =>
            {
                // The callback gets false here, and Dismiss then triggers OnDismiss, which invokes
                // it with false again.
                DialogResultAction?.Invoke(false);
                Dismiss();
            };


            if (layout != null)
            {
                builder.SetView(layout);
            }
            var dialog = builder.Create();

            return dialog;
        }//end onCreateDialog


        /// <summary>
        /// Activity is copied into a local so the background code keeps using the same instance.
        /// The spinner is created here but set up and shown on the UI thread from inside the task.
        /// </summary>
        public void SendProblemReport()
        {
            //show spinner
            ProgressDialog progressdialog = new ProgressDialog(Activity, Android.Resource.Style.ThemeDeviceDefault);


            var activity = Activity;
            // new Task takes the async lambda as a plain Action, so the task counts as finished at
            // the first await, not when the upload ends. Start is needed because the constructor
            // leaves the task unstarted.
            Task taskkfirst = new Task(async () =>
            {
                activity.RunOnUiThread(() =>
                {
                    progressdialog.SetCancelable(false);
                    progressdialog.Indeterminate = true;
                    progressdialog.SetMessage("Sending report to IDSentry...");
                    progressdialog.SetProgressStyle(ProgressDialogStyle.Spinner);
                    progressdialog.Show();
                });

                SendDataToServer sendData1 = new SendDataToServer();
                try
                {
                    // Upload exceptions only go to debug output. Every outcome below ends the same
                    // way, hiding and dismissing the spinner on the UI thread.
                    await sendData1.SubmitProblemIdToIDSentry(ContactDetailsActivity.currentRawData);
                }
                catch (Exception ex)
                {
                    Debug.WriteLine(ex.Message);
                }

                if (sendData1.responseSuccess == true)
                {
                    try
                    {
                        activity.RunOnUiThread(() =>
                        {
                            //close spinner
                            progressdialog.Hide();
                            progressdialog.Dismiss();
                        });

                    }
                    catch (Exception exx)
                    {
                        //close spinner
                        activity.RunOnUiThread(() =>
                        {
                        progressdialog.Hide();
                        progressdialog.Dismiss();
                    });
                    }
                }
                else
                {
                    activity.RunOnUiThread(() =>
                    {
                        //close spinner
                        progressdialog.Hide();
                        progressdialog.Dismiss();
                    });
                }
            });
            taskkfirst.Start();
        }

        void HandleNegativeButtonClick(object sender, DialogClickEventArgs e)
        {
            AlertDialog dialog = (AlertDialog)sender;
            dialog.Dismiss();
        }//end HandleNegativeButtonClick

        /// <summary>
        /// Runs on every dismissal, including the buttons' Dismiss calls and an accepted agreement,
        /// and always passes false.
        /// </summary>
        public override void OnDismiss(IDialogInterface dialog)
        {
            DialogResultAction?.Invoke(false);
            base.OnDismiss(dialog);
        }

        /// <summary>
        /// Only a Result.Ok from the agreement screen closes the dialog. Decline returns Canceled
        /// and leaves it open, and other request codes are ignored.
        /// </summary>
        public override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            switch (requestCode)
            {
                case (EULA_CALLBACK_ID):
                    if (resultCode == Result.Ok)
                    {
                        Dismiss();
                    }
                    break;
                default:
                    break;
            }
        }

        public class DialogEventArgs
        {
            public int ReturnValue { get; set; }
        }

    }//end FragmentClass
}
