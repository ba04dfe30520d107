/*
 * Shows one submitted questionnaire, built from every QuestionnaireResponse row that shares the
 * WholeResponseID passed in the intent. refreshLeadCaptureQuestionList folds those rows into one
 * QuestionnaireFullResponse, copying the person's details from the first row and a question-answer
 * pair from each row. It then appends the details to the layout's labels and adds a question
 * TextView and an answer TextView for each pair. A ten-second timer keeps the clock and battery
 * bar current while the screen is in the foreground.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using SQLite.Net;
using Newtonsoft.Json;
using Java.IO;

namespace ElleZa
{
    [Activity(Label = "Lead Capture Single Response", Theme = "@android:style/Theme.Light.NoTitleBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class LeadCaptureViewSingleResponse : Activity
    {
        TextView tvTime;
        TextView tvBattery;
        ImageView ivWifi;
        ImageView ivBattery;
        TokenTitleBar newTitleBar;

        System.Timers.Timer titleBarTimer;

        /// <summary>
        /// Built from the first matching row and extended by each later one; stays null when no row
        /// matches.
        /// </summary>
        QuestionnaireFullResponse fullResponse = null;
        string WholeResponseID = "";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Window.AddFlags(WindowManagerFlags.Fullscreen);
            Window.ClearFlags(WindowManagerFlags.ForceNotFullscreen);

            SetContentView(Resource.Layout.LeadCaptureViewSingleResponse);

            this.tvTime = (TextView)FindViewById(Resource.Id.textViewClockTime);
            this.tvBattery = (TextView)FindViewById(Resource.Id.textViewBatteryTime);
            this.ivWifi = (ImageView)FindViewById(Resource.Id.imageViewWifi);
            this.ivBattery = (ImageView)FindViewById(Resource.Id.imageViewBattery);

            newTitleBar = new TokenTitleBar(this, tvTime, tvBattery, ivWifi, ivBattery);

            titleBarTimer = new System.Timers.Timer();
            titleBarTimer.Interval = 10000;
            titleBarTimer.Elapsed += delegate
            {
                RunOnUiThread(() => newTitleBar.updateTimeandBattery());
            };

            // Only an empty string keeps the empty default. A missing extra comes back as null,
            // passes the check and is stored.
            string strResponseID = Intent.GetStringExtra("WholeResponseID");

            if (strResponseID != "")
                WholeResponseID = strResponseID;

            // Called once from OnCreate, since each call appends to the label text and adds the
            // views again.
            refreshLeadCaptureQuestionList();

            //Setup Finish button
            Button btnFinish = (Button)FindViewById(Resource.Id.btnFinish);
            btnFinish.Click += delegate
            {
                try
                {
                    Finish();
                }
                catch (Exception ex)
                {
                    // Logs the message, using it as the log tag as well.
                    Log.Error(ex.Message, ex.Message.ToString());
                }
            };
        }

        protected override void OnResume()
        {
            base.OnResume();

            newTitleBar.updateTimeandBattery();
            titleBarTimer.Start();
        }

        protected override void OnPause()
        {
            base.OnPause();
            titleBarTimer.Stop();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            titleBarTimer.Dispose();
        }

        public void refreshLeadCaptureQuestionList()
        {
            try
            {

                // Rows come back in the database's order, which sets the order of the
                // question-answer pairs shown.
                List<QuestionnaireResponse> questionnaireResponse = HomeActivity.dbConnection.Query<QuestionnaireResponse>("SELECT * FROM QuestionnaireResponse WHERE WholeResponseID = ?", WholeResponseID);

                foreach (QuestionnaireResponse qResponse in questionnaireResponse)
                {
                    // The first row supplies the person's details and starts the count at 1, and
                    // later rows only add their pair. For three rows, NumberOfResponses ends at 3.
                    if (fullResponse == null)
                    {
                        fullResponse = new QuestionnaireFullResponse();

                        fullResponse.DateSubmitted = qResponse.TimeSubmitted;
                        fullResponse.FirstName = qResponse.FirstName;
                        fullResponse.LastName = qResponse.LastName;
                        fullResponse.IDNumber = qResponse.IDNumber;
                        fullResponse.Address = qResponse.Address;
                        fullResponse.City = qResponse.City;
                        fullResponse.State = qResponse.State;
                        fullResponse.Zipcode = qResponse.Zipcode;
                        fullResponse.DOB = qResponse.DOB;
                        fullResponse.Expiration = qResponse.Expiration;
                        fullResponse.Sex = qResponse.Sex;
                        fullResponse.NumberOfResponses = 1;
                        fullResponse.WholeResponseID = qResponse.WholeResponseID;
                        
                        fullResponse.QuestionAnswers.Add(new QuestionAnswer(qResponse.QuestionnairePrompt, qResponse.QuestionnaireAnswer));
                    }
                    else
                    {
                        fullResponse.NumberOfResponses++;
                        fullResponse.QuestionAnswers.Add(new QuestionAnswer(qResponse.QuestionnairePrompt, qResponse.QuestionnaireAnswer));
                    }
                }

                LinearLayout responseLinearLayoutQuestionAnswers = FindViewById<LinearLayout>(Resource.Id.lytResponseQuestionAnswers);

                TimeZoneInfo localZone = TimeZoneInfo.Local;
                // Treats the stored time as UTC and adds the local offset for that instant, so
                // with an offset of minus five hours 15:00 is shown as 10:00. With no matching
                // rows, fullResponse is null here and the exception goes to the catch.
                TimeSpan localOffset = localZone.GetUtcOffset(fullResponse.DateSubmitted);

                DateTime fixedDateSubmitedResponse = fullResponse.DateSubmitted + localOffset;

                TextView txtName = FindViewById<TextView>(Resource.Id.textViewNameResponse);
                // += appends to whatever label text the layout already defines.
                txtName.Text += fullResponse.FirstName + " " + fullResponse.LastName;

                TextView txtDOB = FindViewById<TextView>(Resource.Id.textViewDOBResponse);
                txtDOB.Text += fullResponse.DOB;

                TextView txtWhen = FindViewById<TextView>(Resource.Id.textViewWhenResponse);
                txtWhen.Text += fixedDateSubmitedResponse.ToString();

                TextView txtState = FindViewById<TextView>(Resource.Id.textViewStateResponse);
                txtState.Text += fullResponse.State;

                TextView txtZipcode = FindViewById<TextView>(Resource.Id.textViewZipcodeResponse);
                txtZipcode.Text += fullResponse.Zipcode;

                // Each pair adds two 20-dip TextViews, and the answer gets 5 pixels of bottom
                // padding to separate it from the next question.
                foreach (QuestionAnswer QA in fullResponse.QuestionAnswers)
                {
                    TextView txtQ = new TextView(this);
                    txtQ.Text = "Q: " + QA.Question;
                    txtQ.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                    txtQ.SetTextSize(Android.Util.ComplexUnitType.Dip, 20f);
                    responseLinearLayoutQuestionAnswers.AddView(txtQ);

                    TextView txtA = new TextView(this);
                    txtA.Text = "A: " + QA.Answer;
                    txtA.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                    txtA.SetPadding(0, 0, 0, 5);
                    txtA.SetTextSize(Android.Util.ComplexUnitType.Dip, 20f);
                    responseLinearLayoutQuestionAnswers.AddView(txtA);
                }
                
            }
            catch (Exception ex)
            {
                // Errors are logged rather than shown in a dialog.
                Log.Error(ex.Message, ex.Message.ToString());
                Toast.MakeText(this, "", ToastLength.Short).Show();
            }
        }
    }
}
