/*
 * Handles the lead-capture survey, the background upload of queued rows, and the per-scan checks
 * of this activity. The two check methods work as a recursive chain that uploads and removes one
 * queued quantity row, then one queued questionnaire row, until both counters reach zero; the last
 * step closes the transfer window. LoadLeadCapture builds one prompt and input view per active
 * question and records them in questionDisplays, which SubmitSurvey's click handler later
 * validates and turns into stored and queued responses. The static helpers check age limits, a
 * fake-ID marker and local tag, ban and manual-entry lists through the shared thisActivity
 * instance and HomeActivity.dbConnection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using SQLite.Net;
using Android.Graphics;
using System.Threading;

namespace ElleZa
{
    public partial class ContactDetailsActivity : Activity, View.IOnTouchListener, View.IOnClickListener, ILocationListener
    {
        /// <summary>
        /// Sends one queued QuestionTracker row per call and then calls itself, so
        /// quantitiesToServerCount must match the number of rows in QuantityTrackerToServer. Once
        /// the count is zero it hands over to checkForQuestionnaireResponsesToSend, so quantities
        /// always finish before questionnaire responses start. If a send fails, the recursion
        /// stops, the row stays in the table, and no later row is tried in this run.
        /// </summary>
        public async Task checkForQuantityToSend(CancellationToken ct)
        {
            if (quantitiesToServerCount > 0)
            {
                try
                {
                    // Cancellation throws inside the outer try, so a cancelled run ends in the
                    // 1705 toast below and the chain stops with the counters left as they were.
                    if (ct.IsCancellationRequested)
                    {
                        ct.ThrowIfCancellationRequested();
                    }
                    // A new SendDataToServer is built on each step, so responseSuccess reflects
                    // only this row's send.
                    var sendData = new SendDataToServer(newDevice.NetAddress, newDevice.NetLog, newDevice.NetKey);
                    // The queue is read from its head on every call, and the row sent is the one
                    // removed below.
                    var pets = HomeActivity.dbConnection.Table<QuantityTrackerToServer>().First();
                    if (pets != null)
                        await sendData.InsertQuantity(new QuantityTracker(pets));
                    else quantitiesToServerCount = 0;
                    // The row is removed before the counter drops. If the removal throws, the
                    // counter keeps its value and the same row is sent again on the next run.
                    if (sendData.responseSuccess)
                    {
                        try
                        {
                            sendData.DbRemoveTempQuantityTrackerToServer(pets);
                            quantitiesToServerCount--;
                            currentTransferCount++;
                            // Progress updates run on the UI thread because this method can run
                            // from a background task, and the views may only be touched there.
                            RunOnUiThread(() =>
                            {
                                txtTransferCurrent.Text = currentTransferCount.ToString();
                                transferProgress.Progress = currentTransferCount;
                            });
                            // Recursion follows only a successful send. Ten queued rows mean ten
                            // nested calls, each awaiting the next.
                            await checkForQuantityToSend(ct);
                        }
                        catch (Exception ex)
                        {
                            RunOnUiThread(() =>
                            {
                                Toast.MakeText(this, "Not Connected to Network - Error: 237 - " + ex.Message, ToastLength.Short).Show();

                            });
                        }
                    }
                }
                catch (Exception ex)
                {
                    RunOnUiThread(() =>
                    {
                        Toast.MakeText(this, "Not Connected to Network - Error: 1705 - " + ex.Message, ToastLength.Short).Show();

                    });
                }
            }
            else
            {
                // With no quantities left, control moves to the response queue, which ends the
                // chain and closes the transfer window.
                await checkForQuestionnaireResponsesToSend(ct);
            }
        }
        /// <summary>
        /// Second half of the transfer chain, with the same pattern as checkForQuantityToSend: one
        /// QuestionnaireResponseToServer row per call, removed only after the server reports
        /// success. When questionnaireResponsesToServerCount is zero it clears transferTaskRunning
        /// and hides the transfer window. This branch is the only place in the chain that does so.
        /// </summary>
        public async Task checkForQuestionnaireResponsesToSend(CancellationToken ct)
        {
            if (questionnaireResponsesToServerCount > 0)
            {
                try
                {
                    if (ct.IsCancellationRequested)
                    {
                        ct.ThrowIfCancellationRequested();
                    }
                    var sendData = new SendDataToServer(newDevice.NetAddress, newDevice.NetLog, newDevice.NetKey);
                    var pets = HomeActivity.dbConnection.Table<QuestionnaireResponseToServer>().First();

                    if (pets != null)
                    {
                        // SendOnlineResponses takes a list, so the single queued row is wrapped in
                        // a one-item list as a SimpleQuestionResponse.
                        List<SimpleQuestionResponse> simpleQR = new List<SimpleQuestionResponse>();
                        simpleQR.Add(new SimpleQuestionResponse(pets));
                        await sendData.SendOnlineResponses(simpleQR);
                    }
                    else questionnaireResponsesToServerCount = 0;
                    // A failed send ends the chain here, with the row still queued for a later
                    // transfer.
                    if (sendData.responseSuccess)
                    {
                        try
                        {
                            // currentTransferCount covers both queues, so the progress bar keeps
                            // counting up across the switch from quantities to responses.
                            sendData.DbRemoveTempQuestionnaireResponsesToServer(pets);
                            questionnaireResponsesToServerCount--;
                            currentTransferCount++;
                            RunOnUiThread(() =>
                            {
                                txtTransferCurrent.Text = currentTransferCount.ToString();
                                transferProgress.Progress = currentTransferCount;
                            });
                            await checkForQuestionnaireResponsesToSend(ct);
                        }
                        catch (Exception ex)
                        {
                            RunOnUiThread(() =>
                            {
                                Toast.MakeText(this, "Not Connected to Network - Error: 237 - " + ex.Message, ToastLength.Short).Show();

                            });
                        }
                    }
                }
                catch (Exception ex)
                {
                    RunOnUiThread(() =>
                    {
                        Toast.MakeText(this, "Not Connected to Network - Error: 1705 - " + ex.Message, ToastLength.Short).Show();

                    });
                }
            }
            else
            {
                // The flag is cleared before the UI work so that a new transfer can be started
                // even if hiding the window throws below.
                transferTaskRunning = false;
                RunOnUiThread(() => 
                {
                    try
                    {
                        // The window is hidden before transferTask is disposed; a failure in
                        // either is only shown as a toast.
                        hideTransferWindow();
                        transferTask.Dispose();
                    }
                    catch (Exception ex)
                    { Toast.MakeText(this, ex.Message, ToastLength.Short).Show();}});
            }
        }
        /// <summary>
        /// Fetches or loads the questionnaire and adds a prompt plus input view for each active
        /// question to leadCaptureLayout, in list order. When online, GetOnlineQuestions already
        /// falls back to the QuestionnaireFromServer cache on failure, and the cache is then
        /// rebuilt from what came back. Offline, questions come from the Questionnaire table sorted
        /// by OrderNumber. Any exception ends the build silently, keeping the views added so far.
        /// </summary>
        private async void LoadLeadCapture()
        {
            try
            {
                // The spinner handlers capture this local, so selection events raised while the
                // loop is still building see false and keep prompts black.
                bool finishedLoadingQuestionnaire = false;
                List<Questionnaire> questionnaire = new List<Questionnaire>();
                // NetConnect is stored as text; Convert.ToBoolean accepts "True" or "False" in any
                // case, and other text throws into the empty catch.
                bool networkConnect = Convert.ToBoolean(thisActivity.newDevice.NetConnect);
                if (networkConnect)
                {
                    questionnaire = await GetOnlineQuestions();
                    // The cache is cleared completely and then refilled, so it always holds
                    // exactly the last list received, even when that list came from the cache
                    // itself.
                    HomeActivity.dbConnection.Table<QuestionnaireFromServer>().Delete(t => true);
                    for (int i = 0; i < questionnaire.Count; i++)
                    {
                        QuestionnaireFromServer qfs = new QuestionnaireFromServer(questionnaire[i]);
                        HomeActivity.dbConnection.Insert(qfs);
                    }
                }
                else questionnaire = HomeActivity.dbConnection.Query<Questionnaire>("SELECT * FROM Questionnaire ORDER BY OrderNumber ASC");
                LinearLayout leadCaptureLayout = FindViewById<LinearLayout>(Resource.Id.leadCaptureLayout);
                // Tapping the empty area of the form hides the soft keyboard.
                leadCaptureLayout.Click += (a, b) =>
                {
                    try
                    {
                        HideKeyboard();
                    }
                    catch (Exception ex)
                    { ShowMessage(ex.Message); }
                };

                // A new list replaces the old one on each load, so SubmitSurvey only sees the
                // views built by the latest call.
                questionDisplays = new List<QuestionDisplay>();

                foreach (Questionnaire qa in questionnaire)
                {
                    // Inactive questions get no view and no QuestionDisplay, so they are neither
                    // validated nor submitted.
                    if (qa.Active)
                    {
                        TextView newPrompt = new TextView(this);
                        newPrompt.Text = qa.Prompt;
                        newPrompt.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                        newPrompt.SetTextSize(Android.Util.ComplexUnitType.Dip, 20);
                        leadCaptureLayout.AddView(newPrompt);

                        // Only "Fill-in", "Multiple Choice" and "Multiselect" get an input widget;
                        // any other type shows just its prompt and is left out of
                        // questionDisplays.
                        if (qa.QuestionType == "Fill-in")
                        {
                            EditText newEditText = new EditText(this);
                            newEditText.LayoutParameters = new ViewGroup.LayoutParams(WindowManagerLayoutParams.MatchParent, WindowManagerLayoutParams.WrapContent);
                            // "Numeric" and "Date" pick the matching Android input class; any
                            // other value, including null, gives plain text.
                            if (qa.InputType == "Numeric") newEditText.InputType = InputTypes.ClassNumber;
                            else if (qa.InputType == "Date") newEditText.InputType = InputTypes.ClassDatetime;
                            else newEditText.InputType = InputTypes.ClassText;
                            // Pointing focus-up and focus-left at the field itself keeps
                            // directional navigation from leaving it.
                            newEditText.NextFocusUpId = newEditText.Id;
                            newEditText.NextFocusLeftId = newEditText.Id;
                            leadCaptureLayout.AddView(newEditText);

                            QuestionDisplay newQuestionDisplay = new QuestionDisplay();
                            newQuestionDisplay.questionPrompt = newPrompt;
                            newQuestionDisplay.questionResponse = newEditText;
                            newQuestionDisplay.questionType = qa.QuestionType;
                            newQuestionDisplay.QuestionnaireID = qa.ID;
                            newQuestionDisplay.required = qa.Required;
                            questionDisplays.Add(newQuestionDisplay);
                            // The asterisk is appended to the prompt view's text, so it also ends
                            // up in QuestionnairePrompt when the answer is saved.
                            if (qa.Required) newPrompt.Text = newPrompt.Text + "*";
                            newEditText.ClearFocus();
                        }
                        else if (qa.QuestionType == "Multiple Choice")
                        {
                            Spinner newSpinner = new Spinner(this);
                            newSpinner.LayoutParameters = new ViewGroup.LayoutParams(WindowManagerLayoutParams.MatchParent, WindowManagerLayoutParams.WrapContent);
                            // Choices are a comma-separated string with no trimming. "Red, Blue"
                            // yields "Red" and " Blue", with the leading space kept.
                            string[] ogParts = qa.QuestionChoices.Split(',');
                            ArrayAdapter newSpinnerAdapter;
                            // A required question gets an empty first entry, so nothing is chosen
                            // at first and SubmitSurvey's empty-selection check can catch it.
                            // "A,B" becomes "", "A", "B". Optional questions start on their first
                            // real choice.
                            if (qa.Required)
                            {
                                string[] newParts = new string[ogParts.Length + 1];
                                newParts[0] = "";
                                Array.Copy(ogParts, 0, newParts, 1, ogParts.Length);
                                newPrompt.Text = newPrompt.Text + "*";
                                newSpinnerAdapter = new ArrayAdapter(this, Resource.Layout.spinner_item, newParts);
                            }
                            else
                                newSpinnerAdapter = new ArrayAdapter(this, Resource.Layout.spinner_item, ogParts);
                            newSpinner.Adapter = newSpinnerAdapter;
                            // Selection 0 is the blank entry for required questions and the first
                            // choice for optional ones.
                            newSpinner.SetSelection(0);
                            leadCaptureLayout.AddView(newSpinner);
                            // The prompt turns dark green once a non-empty choice is picked after
                            // loading. Picking the blank entry returns it to black, which also
                            // clears the dark red set by a failed submit.
                            newSpinner.ItemSelected += (a, b) => 
                            {
                                if (!string.IsNullOrEmpty(newSpinner.SelectedItem.ToString()) && finishedLoadingQuestionnaire)
                                    newPrompt.SetTextColor(Color.DarkGreen);
                                else newPrompt.SetTextColor(Color.Black);
                            };
                            QuestionDisplay newQuestionDisplay = new QuestionDisplay();
                            newQuestionDisplay.questionPrompt = newPrompt;
                            newQuestionDisplay.questionOptions = newSpinner;
                            newQuestionDisplay.questionType = qa.QuestionType;
                            newQuestionDisplay.QuestionnaireID = qa.ID;
                            newQuestionDisplay.required = qa.Required;
                            questionDisplays.Add(newQuestionDisplay);
                        }
                        else if (qa.QuestionType == "Multiselect")
                        {
                            // Multiselect uses the custom MultiSpinner, with "Select all that
                            // apply" passed as its prompt text.
                            var newSpinner = new MultiSpinner(this);
                            newSpinner.LayoutParameters = new ViewGroup.LayoutParams(WindowManagerLayoutParams.MatchParent, WindowManagerLayoutParams.WrapContent);
                            string[] parts = qa.QuestionChoices.Split(',');
                            if (parts.Length > 0)
                            {
                                newSpinner.SetItems(parts.ToList(), "Select all that apply", null);
                                leadCaptureLayout.AddView(newSpinner);

                                QuestionDisplay newQuestionDisplay = new QuestionDisplay();
                                newQuestionDisplay.questionPrompt = newPrompt;
                                newQuestionDisplay.questionOptions = newSpinner;
                                newQuestionDisplay.questionType = qa.QuestionType;
                                newQuestionDisplay.QuestionnaireID = qa.ID;
                                newQuestionDisplay.required = qa.Required;
                                questionDisplays.Add(newQuestionDisplay);
                            }
                        }
                    }
                }
                // From here on the captured flag is true, so later spinner selections can color
                // prompts green.
                finishedLoadingQuestionnaire = true;

            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Attaches the submit button's click handler; it does not submit anything by itself.
        /// networkConnect is read once when this method runs, so the handler uses the
        /// online/offline state from that moment and not from the click.
        /// </summary>
        public void SubmitSurvey()
        {
            bool networkConnect = Convert.ToBoolean(thisActivity.newDevice.NetConnect);

            submitSurvey = FindViewById<Button>(Resource.Id.btnSubmitSurvey);
            submitSurvey.Click += (a, b) =>
            {
                // A scanned customer with a non-empty CustomerID is required, because every
                // response row is keyed to that customer.
                if (newCustomerScan == null || newCustomerScan.CustomerID == null || string.IsNullOrEmpty(newCustomerScan.CustomerID))
                    Toast.MakeText(this, "Please scan an ID before submitting questions.", ToastLength.Short).Show();
                else
                {
                    try
                    {
                        // One ID shared by all answers of this submission: the customer ID, an
                        // underscore, then the current time in dateTimeFormat.
                        string wholeResponseID = newCustomerScan.CustomerID + "_" + DateTime.Now.ToString(dateTimeFormat);

                        List<SimpleQuestionResponse> simpleQR = new List<SimpleQuestionResponse>();
                        List<QuestionnaireResponseToServer> listQR = new List<QuestionnaireResponseToServer>();
                        
                        // All questions are checked before anything is saved. Every empty required
                        // field is marked dark red in one pass, not just the first one.
                        bool disallowSubmission = false;
                        //CHECK REQUIRED FILLED IN
                        foreach (QuestionDisplay qd in questionDisplays)
                        {
                            // Only Fill-in and Multiple Choice are checked here; required
                            // Multiselect questions are never blocked.
                            if(qd.questionType == "Fill-in" && qd.required && string.IsNullOrEmpty(qd.questionResponse.Text))
                            {
                                qd.questionPrompt.SetTextColor(Color.DarkRed);
                                disallowSubmission = true;
                            }
                            else if(qd.questionType == "Multiple Choice" && qd.required && string.IsNullOrEmpty(qd.questionOptions.SelectedItem.ToString()))
                            {
                                qd.questionPrompt.SetTextColor(Color.DarkRed);
                                disallowSubmission = true;
                            }
                        }
                        // Nothing has been written yet at this point, so returning leaves the
                        // database unchanged.
                        if(disallowSubmission)
                        {
                            Toast.MakeText(this, "Please answer all required questions before submitting the survey. Required questions are marked with an astericks (*)", ToastLength.Short).Show();
                            return;
                        }

                        // Writes one row per question, copying the scanned customer's fields into
                        // each so that every row stands on its own.
                        foreach (QuestionDisplay qd in questionDisplays)
                        {
                            QuestionnaireResponse newResponse = new QuestionnaireResponse();
                            newResponse.WholeResponseID = wholeResponseID;
                            newResponse.CustomerID = newCustomerScan.CustomerID;
                            newResponse.IDNumber = newCustomerScan.DLNumber;
                            newResponse.FirstName = newCustomerScan.FirstName;
                            newResponse.LastName = newCustomerScan.LastName;
                            newResponse.Address = newCustomerScan.Address1;
                            newResponse.City = newCustomerScan.City;
                            newResponse.State = newCustomerScan.State;
                            newResponse.Zipcode = newCustomerScan.Zip;
                            newResponse.DOB = newCustomerScan.DOB;
                            newResponse.Expiration = newCustomerScan.DocExpDate;
                            newResponse.Sex = newCustomerScan.Sex;
                            newResponse.DeviceID = newDevice.NetLog;
                            newResponse.QuestionnaireID = qd.QuestionnaireID;
                            // The stored prompt is the on-screen text, including the asterisk
                            // added for required questions.
                            newResponse.QuestionnairePrompt = qd.questionPrompt.Text;
                            // Only Fill-in and Multiple Choice set an answer, so Multiselect rows
                            // keep QuestionnaireAnswer at its default.
                            if (qd.questionType == "Fill-in")
                            {
                                newResponse.QuestionnaireAnswer = qd.questionResponse.Text;
                            }
                            else if (qd.questionType == "Multiple Choice")
                            {
                                newResponse.QuestionnaireAnswer = qd.questionOptions.SelectedItem.ToString();
                            }
                            newResponse.TimeSubmitted = DateTime.Now;
                            simpleQR.Add(new SimpleQuestionResponse(newResponse));
                            // When online, a queue copy is also written. SendOnlineResponses
                            // deletes it on success; otherwise it waits for
                            // checkForQuestionnaireResponsesToSend.
                            if (networkConnect)
                            {
                                QuestionnaireResponseToServer qrts = new QuestionnaireResponseToServer(newResponse);
                                listQR.Add(qrts);
                                HomeActivity.dbConnection.Insert(qrts);
                            }
                            // The local QuestionnaireResponse is written in both modes, so the
                            // device keeps a copy whatever happens to the upload.
                            HomeActivity.dbConnection.Insert(newResponse);
                        }

                        // The upload starts without waiting, so the success toast and ClearScreen
                        // below come before the server answers.
                        if (networkConnect)
                            SendOnlineResponses(simpleQR, listQR);

                        Toast.MakeText(this, "Survey has been successfully submitted!", ToastLength.Short).Show();
                        ClearScreen();
                    }
                    catch (Exception ex)
                    {
                        Toast.MakeText(this, ex.Message + " - " + ex.Message, ToastLength.Short).Show();
                    }
                }
            };
        }
        /// <summary>
        /// Returns the server's questionnaire list when the request succeeds. On an unsuccessful
        /// response or any exception it rebuilds Questionnaire objects from the
        /// QuestionnaireFromServer cache, which gives an empty list if the cache is empty.
        /// </summary>
        public async Task<List<Questionnaire>> GetOnlineQuestions()
        {
            List<Questionnaire> questionnaire = new List<Questionnaire>();
            SendDataToServer sendData = new SendDataToServer(thisActivity.newDevice.NetAddress, thisActivity.newDevice.NetLog, thisActivity.newDevice.NetKey);
            try
            {
                await sendData.GetOnlineQuestions();
                // responseSuccess is set by sendData.GetOnlineQuestions, so it must be read only
                // after that await.
                if (sendData.responseSuccess)
                {
                    // The body is a RequestQuestionnaireReturnObject, and only its Questionnaires
                    // list is used.
                    var deserializedProduct = JsonConvert.DeserializeObject<RequestQuestionnaireReturnObject>(sendData.ResponseFromServer);
                    return deserializedProduct.Questionnaires;
                }
                else
                {
                    // Fallback to the last cached copy, in table order.
                    var questionnairesFromServer = HomeActivity.dbConnection.Table<QuestionnaireFromServer>().ToList();

                    for (int i = 0; i < questionnairesFromServer.Count; i++)
                    {
                        questionnaire.Add(new Questionnaire(questionnairesFromServer[i]));
                    }

                    return questionnaire;
                }
            }
            catch (Exception)
            {
                // Same cache fallback as above, used when the request or parsing throws.
                var questionnairesFromServer = HomeActivity.dbConnection.Table<QuestionnaireFromServer>().ToList();
                List<Questionnaire> questionnaires = new List<Questionnaire>();
                for (int i = 0; i < questionnairesFromServer.Count; i++)
                {
                    questionnaires.Add(new Questionnaire(questionnairesFromServer[i]));
                }

                return questionnaires;
            }
        }
        /// <summary>
        /// Uploads one survey's responses in a background task and returns right after starting it,
        /// so callers cannot await the upload itself. listQR must hold the queue rows made for
        /// these same responses, because they are deleted only when the server reports success.
        /// </summary>
        public async Task SendOnlineResponses(List<SimpleQuestionResponse> questionnaireResponses, List<QuestionnaireResponseToServer> listQR)
        {
            var sendData = new SendDataToServer(newDevice.NetAddress, newDevice.NetLog, newDevice.NetKey);
            // The async lambda runs on the thread pool; its own try blocks catch errors from the
            // send, which are then only logged.
            var custTask = new Task(async () =>
            {
                try
                {
                    await sendData.SendOnlineResponses(questionnaireResponses);
                    if (sendData.responseSuccess)
                    {
                        try
                        {
                            // The queued rows are deleted, and the toast shown, inside one
                            // UI-thread callback.
                            RunOnUiThread(() => {
                                for (int i = 0; i < listQR.Count; i++)
                                {
                                    sendData.DbRemoveTempQuestionnaireResponsesToServer(listQR[i]);
                                }
                                Toast.MakeText(this, "Responses successfully submitted", ToastLength.Short).Show();
                            });
                        }
                        catch (Exception ex)
                        {
                            Android.Util.Log.Error(ex.Message, ex.Message.ToString());
                        }
                    }
                    else
                    {
                        // On failure the server's response text is shown as is, and the queued
                        // rows remain for a later transfer run.
                        RunOnUiThread(() =>
                        {
                            Toast.MakeText(this, sendData.ResponseFromServer, ToastLength.Short).Show();

                        });
                    }
                }
                catch (Exception ex)
                {
                    Android.Util.Log.Error(ex.Message, ex.Message.ToString());
                }
            });
            // The task is created cold and runs only from this Start call.
            custTask.Start();
        }
        /// <summary>
        /// Hides the transfer panel and restores the scan and camera buttons. NetMode text that
        /// does not parse as a boolean counts as camera off.
        /// </summary>
        public void hideTransferWindow()
        {
            llTransferLayout.Visibility = ViewStates.Gone;
            bool cameraEnabled = false;
            // TryParse leaves cameraEnabled false on failure, so an unset NetMode falls into the
            // scan-only layout.
            Boolean.TryParse(newDevice.NetMode, out cameraEnabled);
            initializeScanAndCameraButtons(cameraEnabled);
        }
        /// <summary>
        /// Hides both scan buttons while the transfer panel is shown, so no scan can start during
        /// an upload; hideTransferWindow brings them back.
        /// </summary>
        public void showTransferWindow()
        {
            ImageButton btnScan = (ImageButton)FindViewById(Resource.Id.btnScan);
            btnScan.Visibility = ViewStates.Gone;
            ImageButton btnCamera = (ImageButton)FindViewById(Resource.Id.btnCamera);
            btnCamera.Visibility = ViewStates.Gone;
            llTransferLayout.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Chooses one of three button layouts by weight, each summing to 1.2. Camera off gives the
        /// scan button all the width and disables the camera button. Camera on outside the Play
        /// Store build splits 0.6/0.6. Camera on in the Play Store build hides the scan button and
        /// gives the camera 1.2.
        /// </summary>
        public void initializeScanAndCameraButtons(bool cameraEnabled)
        {
            // This branch sets btnCamera.Enabled to false; the other two branches leave Enabled as
            // it is.
            if (!cameraEnabled)
            {
                //Scan button is both
                ImageButton btnScan = (ImageButton)FindViewById(Resource.Id.btnScan);
                (btnScan.LayoutParameters as LinearLayout.LayoutParams).Weight = 1.2f;
                ImageButton btnCamera = (ImageButton)FindViewById(Resource.Id.btnCamera);
                (btnCamera.LayoutParameters as LinearLayout.LayoutParams).Weight = 0f;
                btnCamera.Enabled = false;
                btnScan.Visibility = ViewStates.Visible;
            }
            else if (!HomeActivity.isPlayStoreVersion)
            {
                // Both buttons are shown, and customDecoderInit is called whenever the camera is
                // in use.
                ImageButton btnScan = (ImageButton)FindViewById(Resource.Id.btnScan);
                (btnScan.LayoutParameters as LinearLayout.LayoutParams).Weight = 0.6f;
                ImageButton btnCamera = (ImageButton)FindViewById(Resource.Id.btnCamera);
                (btnCamera.LayoutParameters as LinearLayout.LayoutParams).Weight = 0.6f;
                btnScan.Visibility = ViewStates.Visible;
                btnCamera.Visibility = ViewStates.Visible;
                customDecoderInit();
            }
            else
            {
                // The Play Store build uses only the camera.
                ImageButton btnScan = (ImageButton)FindViewById(Resource.Id.btnScan);
                (btnScan.LayoutParameters as LinearLayout.LayoutParams).Weight = 0f;
                ImageButton btnCamera = (ImageButton)FindViewById(Resource.Id.btnCamera);
                (btnCamera.LayoutParameters as LinearLayout.LayoutParams).Weight = 1.2f;
                btnScan.Visibility = ViewStates.Gone;
                btnCamera.Visibility = ViewStates.Visible;
                customDecoderInit();
            }
        }

        /// <summary>
        /// Stores the current non-ID scan from the static currentReadableData and currentRawData,
        /// stamped with the current time. At 1001 stored rows, 100 are deleted before the insert,
        /// leaving 902; one call removes at most one batch. Errors are only logged, so a failed
        /// insert is lost.
        /// </summary>
        public static void insertOtherData()
        {
            try
            {
                //Limit otherScanData data to no more than 1000 records
                //Delete 100 entries at a time starting with the oldest

                var otherScanData = HomeActivity.dbConnection.Query<OtherData>("SELECT * FROM OtherData ORDER BY ScanTime ASC");
                // Count() runs over the full result list just loaded; the rows themselves are not
                // used.
                if (otherScanData.Count() > 1000)
                {
                    // Deletion follows ROWID order, so the first-inserted rows go, 100 per call.
                    HomeActivity.dbConnection.Execute("DELETE FROM OtherData WHERE ROWID IN (SELECT ROWID FROM OtherData ORDER BY ROWID ASC LIMIT 100)");
                }
                OtherData newOtherEntry = new OtherData(System.DateTime.Now, currentReadableData, currentRawData);
                HomeActivity.dbConnection.Insert(newOtherEntry);
            }
            catch (Exception ex)
            {
                Android.Util.Log.Error(ex.Message, ex.Message.ToString());
            }
        }

        //Age
        private static bool VerifyAAge(AgeClass ageVerifier)
        {
            // Decides the alcohol result and sets alcIcon to match. Returns true, without touching
            // the icon, when the alcohol check is off. Age_Year 0 is treated as an unreadable age
            // and fails. An underage customer passes only if grandfathering is on and
            // CheckGrandfatherClause holds, in which case the grandfather icon is shown. Any
            // exception returns false.
            bool flag = true;
            if (!thisActivity.alcoholEnabled)
            {
                return flag;
            }
            else
            {
                try
                {
                    if (ageVerifier.Age_Year == 0)
                    {
                        thisActivity.alcIcon.SetImageResource(thisActivity.alcoholNotDrawable);
                        flag = false;
                    }
                    else if (ageVerifier.UnderAAge())
                    {
                        if (thisActivity.newDevice.PrimaryAgeGrandfatherEnabled)
                        {
                            // The primary grandfather date and age from Device are passed with the
                            // ID's birth date.
                            if (CheckGrandfatherClause(ageVerifier.ID_DOB_Year, ageVerifier.ID_DOB_Month, ageVerifier.ID_DOB_Day, thisActivity.newDevice.PrimaryAgeGrandfatherDate, thisActivity.newDevice.PrimaryAgeGrandfatherAge))
                            {
                                thisActivity.alcIcon.SetImageResource(thisActivity.grandfatherClauseDrawable);
                            }
                            else
                            {
                                thisActivity.alcIcon.SetImageResource(thisActivity.alcoholNotDrawable);
                                flag = false;
                            }
                        }
                        else
                        {
                            thisActivity.alcIcon.SetImageResource(thisActivity.alcoholNotDrawable);
                            flag = false;
                        }
                    }
                    else
                    {
                        thisActivity.alcIcon.SetImageResource(thisActivity.alcoholOKDrawable);
                    }
                }
                catch (Exception exception)
                {
                    flag = false;
                    Android.Util.Log.Error(exception.Message, exception.Message.ToString());
                }
                finally
                {
                }
                return flag;
            }
        }
        /// <summary>
        /// Same logic as VerifyAAge, for tobacco: tobaccoEnabled, UnderTAge, the secondary
        /// grandfather settings and tobIcon. Returns true when the check is off, false on a zero
        /// age, underage without grandfathering, or any exception.
        /// </summary>
        private static bool VerifyTAge(AgeClass ageVerifier)
        {
            bool flag = true;
            if (!thisActivity.tobaccoEnabled)
            {
                return flag;
            }
            else
            {
                try
                {
                    // A zero age year means no usable birth date, which is a failure and not a
                    // pass.
                    if (ageVerifier.Age_Year == 0)
                    {
                        thisActivity.tobIcon.SetImageResource(thisActivity.tobaccoNotDrawable);
                        flag = false;
                    }
                    else if (ageVerifier.UnderTAge())
                    {
                        if (thisActivity.newDevice.SecondaryAgeGrandfatherEnabled)
                        {
                            if (CheckGrandfatherClause(ageVerifier.ID_DOB_Year, ageVerifier.ID_DOB_Month, ageVerifier.ID_DOB_Day, thisActivity.newDevice.SecondaryAgeGrandfatherDate, thisActivity.newDevice.SecondaryAgeGrandfatherAge))
                            {
                                thisActivity.tobIcon.SetImageResource(thisActivity.grandfatherClauseDrawable);
                            }
                            else
                            {
                                thisActivity.tobIcon.SetImageResource(thisActivity.tobaccoNotDrawable);
                                flag = false;
                            }
                        }
                        else
                        {
                            thisActivity.tobIcon.SetImageResource(thisActivity.tobaccoNotDrawable);
                            flag = false;
                        }
                    }
                    else
                    {
                        thisActivity.tobIcon.SetImageResource(thisActivity.tobaccoOKDrawable);
                    }
                }
                catch (Exception exception)
                {
                    // Any failure in the check, including an invalid date in
                    // CheckGrandfatherClause, shows no icon change here and returns false.
                    flag = false;
                    Android.Util.Log.Error(exception.Message, exception.Message.ToString());
                }
                finally
                {
                }
                return flag;
            }
        }
        /// <summary>
        /// True when the customer was born on or before the grandfather date moved back by
        /// grandfatherAge years. With date 2019-12-20 and age 18 the limit is 2001-12-20: a birth
        /// date of 2001-06-01 returns true, 2002-01-05 returns false. An invalid birth date, or a
        /// 29 February limit date moved into a non-leap year, makes the DateTime constructor throw.
        /// </summary>
        public static bool CheckGrandfatherClause(int ageYear, int ageMonth, int ageDay, DateTime grandfatherDate, int grandfatherAge)
        {
            DateTime? customerDate = new DateTime(ageYear, ageMonth, ageDay);
            DateTime? grandfatherComparison = new DateTime(grandfatherDate.Year - grandfatherAge, grandfatherDate.Month, grandfatherDate.Day);
            // Equal dates count as grandfathered, since only a strictly later birth date fails.
            if (grandfatherComparison < customerDate)
                return false;
            else return true;
        }

        /// <summary>
        /// Changes CardCount in SQL and then reloads the Device so that thisActivity.newDevice
        /// shows the new value. reset takes priority; otherwise increase true adds one and false
        /// subtracts one. The UPDATE has no WHERE clause, so every Device row changes, but only the
        /// first row is reloaded.
        /// </summary>
        public static void modifyCardCount(bool reset, bool increase)
        {
            if (reset)
            {
                //Insert into database, reset CardCount to 0. 
                HomeActivity.dbConnection.Execute("UPDATE Device SET CardCount = 0");
            }
            else if (increase)
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET CardCount = CardCount + 1");
            }
            else //Decrease CardCount
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET CardCount = CardCount - 1");
            }
            TableQuery<Device> devices = HomeActivity.dbConnection.Table<Device>();
            if (devices.Count() > 0)
            {
                // Reloading replaces newDevice, so any unsaved in-memory Device changes are
                // discarded here.
                thisActivity.newDevice = devices.ElementAt(0);

                // This is applied after every reload: with OnlyContinuousScanWhenFlipped set and
                // the screen not flipped, continuous scan is switched off in memory only.
                if (thisActivity.newDevice.OnlyContinuousScanWhenFlipped && thisActivity.newDevice.ScreenOrientation == false)
                    thisActivity.newDevice.ContinuousScanMode = false;

                // The on-screen count updates only offline. Boolean.Parse throws on text other
                // than "True" or "False" in any case.
                if (!Boolean.Parse(thisActivity.newDevice.NetConnect))
                    thisActivity.tvCount.Text = thisActivity.newDevice.CardCount.ToString();
            }
        }

        /// <summary>
        /// A scan (reset false) counts one card more; reset true sets the count back to 0.
        /// </summary>
        public static void modifyCardCount(bool reset)
        {
            modifyCardCount(reset, true);
        }

        /// <summary>
        /// The text a known fake-ID generator leaves in its PDF417 data. Its value is not in the
        /// tree, so a placeholder stands in for it.
        /// </summary>
        public static string partitek = "<FAKE_ID_GENERATOR_MARKER>";

        /// <summary>
        /// Sets the static FakeID flag and returns it, so callers can use either one. The check is
        /// an ordinal substring search for partitek in the text form of the raw scan.
        /// </summary>
        public static bool CheckPDF_Fake(byte[] buff)
        {
            FakeID = false;
            // The conversion changes buff in place, so the caller's buffer holds spaces instead of
            // zero bytes afterward.
            string str = To_ASCII_Str_Null2Space(buff);
            if (str.Contains(partitek))
            {
                FakeID = true;
            }
            return FakeID;
        }
        /// <summary>
        /// Maps each byte straight to the char with the same code, so no decoding is done. Zero
        /// bytes become spaces both in the result and in the input array: {0x41, 0x00, 0x42} gives
        /// "A B" and leaves the array as {0x41, 0x20, 0x42}.
        /// </summary>
        public static string To_ASCII_Str_Null2Space(byte[] bytes)
        {
            string str = "";
            for (int i = 0; i < bytes.Length; i++)
            {
                if (bytes[i] is 0x00) bytes[i] = 0x20;
                // Building the string by concatenation makes a new string per byte.
                str += ((char)bytes[i]).ToString();
            }
            return str;
        }

        /// <summary>
        /// Runs both cached tag-list searches every time and shows both lists when either finds
        /// anything. This differs from checkForMatchOnBanList, which looks for possible matches
        /// only when none are confirmed. A tag that meets both kinds of rule appears in both lists.
        /// </summary>
        public static bool checkForMatchOnCachedBanlist(string customerID, string lastName, string firstName, string IDNumber, string DOB)
        {

            List<TagListFromServer> confirmedMatches = new List<TagListFromServer>();
            confirmedMatches = checkForConfirmedMatchesOnCacheTagList(lastName, firstName, IDNumber, DOB);

            List<TagListFromServer> possibleMatches = new List<TagListFromServer>();
            possibleMatches = checkForPossibleMatchesOnCachedTagList(lastName, firstName, IDNumber, DOB);

            // Returns true exactly when something was shown.
            if (confirmedMatches.Count > 0 || possibleMatches.Count > 0)
            {
                showMatchesOnCacheTagList(customerID, confirmedMatches, possibleMatches);
                return true;
            }
            else return false;

        }

        /// <summary>
        /// Checks the scan against the imported ban list (BannedVIP) by the Device matching rules
        /// and shows the confirmed matches, or else the possible ones. True when any was found.
        /// </summary>
        public static bool checkForMatchOnBanList(string customerID, string lastName, string firstName, string IDNumber, string DOB)
        {
            List<BannedVIP> matches = checkForConfirmedMatches(lastName, firstName, IDNumber, DOB);
            bool confirmed = matches.Count > 0;
            // Possible matches are searched only when no confirmed match exists, so confirmed
            // tells showMatches which kind it received.
            if (!confirmed)
                matches = checkForPossibleMatches(lastName, firstName, IDNumber, DOB);
            if (matches.Count > 0)
                showMatches(customerID, matches, confirmed);
            return matches.Count > 0;
        }

        /// <summary>
        /// Confirmed matches on the cached server tag list, by the same Device rules as the import
        /// list: last name with ID number, or first and last name with DOB.
        /// </summary>
        public static List<TagListFromServer> checkForConfirmedMatchesOnCacheTagList(string lastName, string firstName, string IDNumber, string DOB)
        {
            // Loads the whole cached tag table into memory and filters it in C#, so each rule flag
            // on Device can switch its branch off.
            Device d = thisActivity.newDevice;
            return HomeActivity.dbConnection.Table<TagListFromServer>().ToList().Where(t =>
                (d.TagMatchIDLast && SameText(t.LastName, lastName) && SameText(t.IDNumber, IDNumber)) ||
                (d.TagMatchFirstLastDOB && SameText(t.LastName, lastName) && SameText(t.FirstName, firstName) && SameText(t.DOB, DOB))).ToList();
        }

        /// <summary>
        /// Possible matches: first and last name, last name with DOB, or the ID number alone.
        /// </summary>
        public static List<TagListFromServer> checkForPossibleMatchesOnCachedTagList(string lastName, string firstName, string IDNumber, string DOB)
        {
            // Same in-memory filter as the confirmed search, with the looser rules; a rule whose
            // Device flag is off never matches.
            Device d = thisActivity.newDevice;
            return HomeActivity.dbConnection.Table<TagListFromServer>().ToList().Where(t =>
                (d.TagMatchFirstLast && SameText(t.LastName, lastName) && SameText(t.FirstName, firstName)) ||
                (d.TagMatchLastDOB && SameText(t.LastName, lastName) && SameText(t.DOB, DOB)) ||
                (d.TagMatchID && SameText(t.IDNumber, IDNumber))).ToList();
        }

        // An empty value on the tag matches nothing; case is ignored.
        static bool SameText(string tagValue, string scanValue)
        {
            // A null scan value never equals a non-empty tag value, so missing scan fields cannot
            // create a match.
            return !string.IsNullOrEmpty(tagValue) && string.Equals(tagValue, scanValue, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The ReadStatus count adds the two list sizes, so a tag found by both searches is counted
        /// twice.
        /// </summary>
        public static void showMatchesOnCacheTagList(string customerID, List<TagListFromServer> confirmed, List<TagListFromServer> possible)
        {
            thisActivity.ReadStatus += "*Cached Tag List Matches: " + (confirmed.Count + possible.Count) + "*";
            // At least one of the two parts is non-empty, because callers only get here when some
            // list has entries.
            thisActivity.ShowNetworkTags(TagListText("Confirmed Tags: ", confirmed) + TagListText("Possible Tags: ", possible));
        }

        /// <summary>
        /// Formats one numbered block: for two tags it gives the title, "2", a blank line, then "1.
        /// First Last - Tag: …", a Note line and a Location line for each tag. An empty list gives
        /// "" so that its heading is left out.
        /// </summary>
        static string TagListText(string title, List<TagListFromServer> tags)
        {
            if (tags.Count == 0)
                return "";
            string text = title + tags.Count + "\n\n";
            // The Location line shows the tag's OwnerID.
            for (int i = 0; i < tags.Count; i++)
                text += (i + 1) + ". " + tags[i].FirstName + " " + tags[i].LastName + " - Tag: " + tags[i].TagMessage + "\nNote: " + tags[i].TagNote + "\nLocation: " + tags[i].OwnerID + "\n";
            return text + "\n";
        }

        /// <summary>
        /// After an ID is scanned, shows the customers entered by hand before with the same name
        /// and date of birth, as they are likely the same person.
        /// </summary>
        public static void CheckForManualMatch()
        {
            // Uses thisActivity.newCustStatus, so it must run after the scanned customer's status
            // has been set.
            CustStatus scanned = thisActivity.newCustStatus;
            // Names are compared case-insensitively and DOB as exact text, and the scanned
            // CustomerID is excluded so that the record never matches itself.
            List<CustStatus> manual = HomeActivity.dbConnection.Query<CustStatus>(
                "SELECT * FROM CustStatus WHERE ManualEntry = 1 AND UPPER(LastName) = UPPER(?) AND UPPER(FirstName) = UPPER(?) AND DOB = ? AND CustomerID <> ?",
                scanned.LastName, scanned.FirstName, scanned.DOB, scanned.CustomerID);
            // Without a match nothing is shown and ReadStatus is left as it is.
            if (manual.Count == 0)
                return;
            thisActivity.ReadStatus += "*Manual Entry Match Found*";
            // Each match is listed on one line as name, DOB and last visit.
            thisActivity.ShowMessage("Manual Entry Match", "This ID matches " + manual.Count + " customer(s) entered by hand:\n\n" +
                string.Join("\n", manual.Select(c => c.FirstName + " " + c.LastName + " " + c.DOB + ", last visit " + c.LastVisit)));
        }
    }

}
