/*
 * Lets the user edit one stored Questionnaire question. OnCreate reads the row whose ID comes in
 * the QuestionnaireID extra and wires up the views. OnResume fills the prompt, required flag, both
 * spinners and the options text once, and SaveValues writes them back and finishes with Result.Ok.
 * Answer options are kept as one comma-separated string in QuestionChoices, grown through a chain
 * of GenericFragment dialogs handled by OnDialogClosed. A timer refreshes the title bar every ten
 * seconds while the activity is resumed; it is started in OnResume, stopped in OnPause and
 * disposed in OnDestroy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content.Res;
using System.Timers;
using Plugin.Permissions;
using Android.Runtime;

namespace ElleZa
{
    [Activity(Label = "Add Question", Theme = "@android:style/Theme.Light.NoTitleBar", WindowSoftInputMode = Android.Views.SoftInput.StateVisible)]
    public class EditQuestionnaire : Activity
    {
        EditText valueEditText;
        CheckBox requiredCheckbox;
        String questionText = "";
        string questionType = "";
        string keyboardType = "";
        Spinner typeOfQuestionSpinner;
        Spinner typeOfKeyboard;
        Boolean required = false;
        public const int MATCHING_PAIR_CALLBACK_ID = 5741;
        int counter = 0;
        public List<string> questionOptions = new List<string>();
        TextView optionsTextView;
        ImageView ivWifi;
        ImageView ivBattery;
        private ArrayAdapter keyboardTypeAdapter;
        private ArrayAdapter questionTypeAdapter;
        /// <summary>
        /// Starts as an empty Questionnaire and is replaced by the loaded row in OnResume; if no
        /// row matches ID, this default stays, and its QuestionChoices is what the options dialog
        /// and SaveValues work on.
        /// </summary>
        public Questionnaire selectedQuestionnaire = new Questionnaire();
        List<Questionnaire> questionnaires = new List<Questionnaire>();
        TextView tvTime;
        TextView tvBattery;
        private TokenTitleBar newTitleBar;
        private System.Timers.Timer titleBarTimer;
        /// <summary>
        /// Row key used both for the query in OnCreate and for the WHERE of the UPDATE in
        /// SaveValues; it is 0 when the intent carries no QuestionnaireID.
        /// </summary>
        public int ID = 0;
        Button nextButton;
        /// <summary>
        /// Guards OnResume so stored values are copied into the views only on the first resume;
        /// later resumes, such as after the options dialog, keep the user's unsaved edits.
        /// </summary>
        bool valuesLoaded = false;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Window.AddFlags(WindowManagerFlags.Fullscreen);
            Window.ClearFlags(WindowManagerFlags.ForceNotFullscreen);

            ID = Intent.GetIntExtra("QuestionnaireID", 0);

            // Set our view from the "main" layout resource
            SetContentView(Resource.Layout.EditQuestionnaire);
            tvTime = FindViewById<TextView>(Resource.Id.tvTime);
            tvBattery = FindViewById<TextView>(Resource.Id.tvBattery);
            ivWifi = FindViewById<ImageView>(Resource.Id.ivWifi);
            ivBattery = FindViewById<ImageView>(Resource.Id.ivBattery);
            newTitleBar = new TokenTitleBar(this, tvTime, tvBattery, ivWifi, ivBattery);
            titleBarTimer = new System.Timers.Timer();
            titleBarTimer.Interval = 10000; // 10,000 milliseconds (10 seconds)
            titleBarTimer.Elapsed += (sender, e) =>
            {
                // Use Activity's RunOnUiThread to ensure the UI is updated on the main thread
                this.RunOnUiThread(() => newTitleBar.updateTimeandBattery());
            };
            Button backNavigationButton = (Button)FindViewById(Resource.Id.btnCancel);
            backNavigationButton.Click += delegate
            {
                try
                {
                    this.Finish();
                }
                catch (System.Exception ex)
                {
                    // Exceptions are caught and logged with the message as both tag and text, so a
                    // failure does not propagate out of the click event.
                    Android.Util.Log.Error(ex.Message, ex.Message.ToString());
                }
            };
            Button saveNavigationButton = (Button)FindViewById(Resource.Id.saveButton);
            saveNavigationButton.Click += delegate
            {
                try
                {
                    SaveValues();
                }
                catch (System.Exception ex)
                {
                    Android.Util.Log.Error(ex.Message, ex.Message.ToString());
                }
            };
            Button addOptionsNavigationButton = (Button)FindViewById(Resource.Id.addOptionsButton);
            addOptionsNavigationButton.Click += delegate
            {
                try
                {
                    // Saved choices have no trailing comma; the ones added here follow one.
                    if (selectedQuestionnaire.QuestionChoices.Length > 0 && !selectedQuestionnaire.QuestionChoices.EndsWith(","))
                        selectedQuestionnaire.QuestionChoices += ",";
                    String answerString = selectedQuestionnaire.QuestionChoices;
                    string displayString = answerString.Replace(",", "\n");
                    // Each comma becomes a line break for display, so choices "Red,Blue," appear
                    // as Red and Blue on separate lines under the Options heading; the dialog's
                    // three buttons drive the branches in OnDialogClosed.
                    GenericFragment alert = GenericFragment.NewInstanceGeneric("Options:\n" + displayString, "Add More", "Finish", "Clear");
                    alert.DialogClosed += OnDialogClosed;
                    alert.Show(FragmentManager, "dialog");
                }
                catch (System.Exception ex)
                {
                    Android.Util.Log.Error(ex.Message, ex.Message.ToString());
                }
            };
            // The result is read only in OnResume, which takes the first row, if any, as
            // selectedQuestionnaire.
            questionnaires = HomeActivity.dbConnection.Query<Questionnaire>("SELECT * FROM Questionnaire WHERE ID = ?", ID);
            valueEditText = (EditText)FindViewById(Resource.Id.valueEditText);
            // Caps the prompt at 1000 characters as it is typed or pasted.
            valueEditText.SetFilters(new Android.Text.IInputFilter[] { new Android.Text.InputFilterLengthFilter(1000) });
            requiredCheckbox = FindViewById<CheckBox>(Resource.Id.requiredCheckbox);
            typeOfQuestionSpinner = FindViewById<Spinner>(Resource.Id.typeOfQuestionSpinner);
            // The ItemSelected handlers are the only place questionType and keyboardType are set,
            // and SaveValues writes those fields, so the spinners' selections, not the loaded row,
            // decide what is saved.
            typeOfQuestionSpinner.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(spinnerTypeOfQuestion_ItemSelected);
            questionTypeAdapter = ArrayAdapter.CreateFromResource(this, Resource.Array.question_type, Android.Resource.Layout.SimpleSpinnerItem);
            questionTypeAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            typeOfQuestionSpinner.Adapter = questionTypeAdapter;
            typeOfKeyboard = FindViewById<Spinner>(Resource.Id.typeOfKeyboard_spinner);
            typeOfKeyboard.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(spinnerTypeOfKeyboard_ItemSelected);
            keyboardTypeAdapter = ArrayAdapter.CreateFromResource(this, Resource.Array.keyboard_type, Android.Resource.Layout.SimpleSpinnerItem);
            keyboardTypeAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            typeOfKeyboard.Adapter = keyboardTypeAdapter;
            optionsTextView = (TextView)FindViewById(Resource.Id.optionsTextView);
        }
        protected override void OnResume()
        {
            base.OnResume();
            if (!HomeActivity.device.ScreenOrientation)
            {
                // if this setting is false, it is Portrait - which is int 1
                this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            }
            else
            {
                // having a device preference of Landscape needs int 9
                this.RequestedOrientation = Android.Content.PM.ScreenOrientation.ReversePortrait;
            }
            if (!valuesLoaded)
            {
                valuesLoaded = true;
                if (questionnaires.Count > 0)
                {
                    Questionnaire q1 = questionnaires[0];
                    selectedQuestionnaire = q1;
                }
                valueEditText.Text = selectedQuestionnaire.Prompt;
                // The checkbox is only ever set to checked here, so a row with Required false
                // leaves the layout's default state.
                if (selectedQuestionnaire.Required == true)
                    requiredCheckbox.Checked = true;
                // Picks the entry whose text equals the stored QuestionType exactly. If none
                // matches, the spinner keeps its position; if several match, the last one wins
                // because the loop does not stop. SetSelection fires ItemSelected, which updates
                // questionType.
                for (int i = 0; i < typeOfQuestionSpinner.Count; i++)
                {
                    if (selectedQuestionnaire.QuestionType == (String)typeOfQuestionSpinner.GetItemAtPosition(i))
                    {
                        typeOfQuestionSpinner.SetSelection(i);
                    }
                }
                // Same exact-text match for the keyboard spinner, against InputType.
                for (int i = 0; i < typeOfKeyboard.Count; i++)
                {
                    if (selectedQuestionnaire.InputType == (String)typeOfKeyboard.GetItemAtPosition(i))
                    {
                        typeOfKeyboard.SetSelection(i);
                    }
                }
                // Shows the raw comma-separated string, unlike the dialog, which shows one option
                // per line.
                optionsTextView.Text = selectedQuestionnaire.QuestionChoices;
            }
            // Refreshes once right away, since the timer's first tick comes ten seconds after
            // Start.
            newTitleBar.updateTimeandBattery();
            titleBarTimer.Start();
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Stopping here keeps the timer from posting UI updates while the activity is not in
            // the foreground; OnResume starts it again.
            titleBarTimer.Stop();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            titleBarTimer.Dispose();
        }
        private void spinnerTypeOfQuestion_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            questionType = typeOfQuestionSpinner.SelectedItem.ToString();
        }
        private void spinnerTypeOfKeyboard_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            keyboardType = typeOfKeyboard.SelectedItem.ToString();
        }
        public void SaveValues()
        {
            // Drops one trailing comma so the stored list has none, e.g. "Red,Blue," is saved as
            // "Red,Blue"; the add-options handler puts the comma back before more choices are
            // appended.
            if (selectedQuestionnaire.QuestionChoices.Length > 0 && selectedQuestionnaire.QuestionChoices[selectedQuestionnaire.QuestionChoices.Length - 1] == ',')
            {
                selectedQuestionnaire.QuestionChoices = selectedQuestionnaire.QuestionChoices.Remove(selectedQuestionnaire.QuestionChoices.Length - 1, 1);
            }
            required = requiredCheckbox.Checked;
            // Updates only the row with this ID; if no row has it, nothing is written, yet the
            // activity still returns Result.Ok.
            HomeActivity.dbConnection.Execute("UPDATE Questionnaire SET Prompt = ?, QuestionType = ?, QuestionChoices = ?, Required = ?, InputType = ? Where ID = ?", valueEditText.Text, questionType, selectedQuestionnaire.QuestionChoices, required, keyboardType, ID);
            Intent returnIntent = new Intent();
            SetResult(Result.Ok, returnIntent);
            Finish();
        }
        private void OnDialogClosed(object sender, GenericFragmentDialogEventArgs e)
        {
            // ClearList is checked first, so it wins over ContinueWithMore; clearing empties the
            // choices in memory only, and nothing is stored until SaveValues runs.
            if (e.ClearList == true)
            {
                selectedQuestionnaire.QuestionChoices = "";
                optionsTextView.Text = selectedQuestionnaire.QuestionChoices;
            }
            else if (e.ContinueWithMore == true)
            {
                // Appends the entered option with a trailing comma, e.g. "Red," plus Blue gives
                // "Red,Blue,". It then opens a fresh dialog listing all options, subscribed to
                // this same handler, so adding continues until Finish or Clear.
                selectedQuestionnaire.QuestionChoices += e.ReturnValue + ",";
                optionsTextView.Text = selectedQuestionnaire.QuestionChoices;
                String answerString = selectedQuestionnaire.QuestionChoices;
                string displayString = answerString.Replace(",", "\n");
                GenericFragment alert = GenericFragment.NewInstanceGeneric("Options:\n" + displayString, "Add More", "Finish", "Clear");
                alert.DialogClosed += OnDialogClosed;
                alert.Show(FragmentManager, "dialog");
            }
            else
            {
                // Finish also appends the entered option, then ends the chain without reopening
                // the dialog.
                selectedQuestionnaire.QuestionChoices += e.ReturnValue + ",";
                optionsTextView.Text = selectedQuestionnaire.QuestionChoices;
                try
                {
                    optionsTextView.Text = selectedQuestionnaire.QuestionChoices;
                }
                catch (System.Exception err)
                {
                    Toast.MakeText(this, err.Message, ToastLength.Short).Show();
                }
            }
        }
    }
}
