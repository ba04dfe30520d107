/*
 * Runs a four-step wizard that builds a new questionnaire question and inserts it into the
 * Questionnaire table through HomeActivity.dbConnection. Each Next press goes through
 * GoToNextStep, which uses counter to decide which value to capture and which control to show
 * next: question text, required flag, keyboard type, then question type. The spinner handlers keep
 * questionType and keyboardType current, so the final step reads those fields rather than the
 * spinners. Fill-in questions are saved at once, while Multiple Choice and Multiselect questions
 * first loop through GenericFragment dialogs in OnDialogClosed to gather options. Both paths
 * return Result.Ok with the question text and type as intent extras and close the activity.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using Android.Util;
using System.Linq;
using System.Timers;

namespace ElleZa
{
    [Activity(Label = "Add Question", Theme = "@android:style/Theme.Light.NoTitleBar", WindowSoftInputMode = SoftInput.StateVisible)]
    public class AddQuestionActivity : Activity
    {
        private TokenTitleBar newTitleBar;
        private TextView tvTime, tvBattery;
        private ImageView ivWifi, ivBattery;

        private string questionText = "";
        private string questionType = "";
        private string keyboardType = "";
        private bool required = false;
        /// <summary>
        /// Wizard step index: 0 is question text, 1 is required, 2 is keyboard type, and 3 or more
        /// is question type. It only grows, so once it reaches 3 every further press repeats the
        /// last step.
        /// </summary>
        private int counter = 0;
        private TextView stepsTextView, categoryDescriptionTextView, instructionsTextView;
        private Button nextButton;
        /// <summary>
        /// Holds the options gathered one per GenericFragment dialog; they are joined with commas
        /// when the last dialog closes.
        /// </summary>
        public List<string> questionOptions = new List<string>();
        EditText valueEditText;
        CheckBox requiredCheckbox;
        Spinner typeOfQuestionSpinner, typeOfKeyboard;
        private List<Questionnaire> questionnaire = new List<Questionnaire>();
        public const int MATCHING_PAIR_CALLBACK_ID = 5741;

        private System.Timers.Timer titleBarTimer;


        // Override functions
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Window.AddFlags(WindowManagerFlags.Fullscreen);
            Window.ClearFlags(WindowManagerFlags.ForceNotFullscreen);
            SetContentView(Resource.Layout.add_question_popup);

            tvTime = FindViewById<TextView>(Resource.Id.timeTextView);
            tvBattery = FindViewById<TextView>(Resource.Id.batteryPercentageTextView);
            ivWifi = FindViewById<ImageView>(Resource.Id.wifiSignalIcon);
            ivBattery = FindViewById<ImageView>(Resource.Id.batteryIcon);
            newTitleBar = new TokenTitleBar(this, tvTime, tvBattery, ivWifi, ivBattery);

            // Refreshes the title bar clock and battery every 10 seconds (Interval is in
            // milliseconds). The timer is started in OnResume, stopped in OnPause and disposed in
            // OnDestroy.
            titleBarTimer = new System.Timers.Timer();
            titleBarTimer.Interval = 10000;
            titleBarTimer.Elapsed += OnTimedEvent;

            Button backButton = (Button)FindViewById(Resource.Id.backButton);
            // Finish returns to the caller without setting a result, and nothing is written to the
            // database.
            backButton.Click += delegate
            {
                try
                {
                    Finish();
                }
                catch (Exception ex)
                {
                    Log.Error(ex.Message, ex.Message.ToString());
                }
            };

            // Initialize state variables
            valueEditText = (EditText)FindViewById(Resource.Id.valueEditText);
            // Caps the question text at 1000 characters as the user types.
            valueEditText.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(1000) });
            categoryDescriptionTextView = (TextView)FindViewById(Resource.Id.categoryDescriptionTextView);
            categoryDescriptionTextView.Text = "Question Text";

            requiredCheckbox = (CheckBox)FindViewById(Resource.Id.requiredCheckbox);
            stepsTextView = (TextView)FindViewById(Resource.Id.stepsTextView);
            stepsTextView.Text = "Step 1 of 4";
            instructionsTextView = (TextView)FindViewById(Resource.Id.instructionsTextView);
            nextButton = (Button)FindViewById(Resource.Id.nextButton);
            nextButton.Click += new EventHandler(GoToNextStep);

            typeOfQuestionSpinner = (Spinner)FindViewById(Resource.Id.typeOfQuestionSpinner);
            typeOfQuestionSpinner.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(spinnerTypeOfQuestion_ItemSelected);
            var adapterTypeOfQuestion = ArrayAdapter.CreateFromResource(this, Resource.Array.TypeOfQuestionArrays, Android.Resource.Layout.SimpleSpinnerItem);
            adapterTypeOfQuestion.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            typeOfQuestionSpinner.Adapter = adapterTypeOfQuestion;
            typeOfQuestionSpinner.SetSelection(0);
            // Both spinners start hidden. GoToNextStep reveals the keyboard spinner at step 3 and
            // the question type spinner at step 4.
            typeOfQuestionSpinner.Visibility = ViewStates.Gone;

            typeOfKeyboard = (Spinner)FindViewById(Resource.Id.typeOfKeyboard);
            typeOfKeyboard.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(spinnerTypeOfKeyboard_ItemSelected);
            var adapterTypeOfKeyboard = ArrayAdapter.CreateFromResource(this, Resource.Array.TypeOfKeyboardArrays, Android.Resource.Layout.SimpleSpinnerItem);
            adapterTypeOfKeyboard.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            typeOfKeyboard.Adapter = adapterTypeOfKeyboard;
            typeOfKeyboard.SetSelection(0);
            typeOfKeyboard.Visibility = ViewStates.Gone;

            // Loaded once and sorted by OrderNumber so the Fill-in path can take the last element
            // as the highest order number.
            questionnaire = HomeActivity.dbConnection.Query<Questionnaire>("SELECT * FROM Questionnaire");
            questionnaire = questionnaire.OrderBy(o => o.OrderNumber).ToList();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // A ScreenOrientation of false locks the screen to portrait; true locks it to
            // upside-down portrait.
            if (!HomeActivity.device.ScreenOrientation)
            {
                this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            }
            else
            {
                this.RequestedOrientation = Android.Content.PM.ScreenOrientation.ReversePortrait;
            }
            // Refreshes at once because the timer's first tick comes only after a full interval.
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

        private void spinnerTypeOfQuestion_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // questionType holds the spinner's text. The final step compares it against the exact
            // strings Fill-in, Multiple Choice and Multiselect.
            questionType = typeOfQuestionSpinner.SelectedItem.ToString();
        }

        private void spinnerTypeOfKeyboard_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            keyboardType = typeOfKeyboard.SelectedItem.ToString();
        }

        private void GoToNextStep(Object sender, EventArgs eventArgs)
        {
            // Step 1 will not advance while the text box is empty; this emptiness check applies
            // only at counter 0.
            if (String.IsNullOrEmpty(valueEditText.Text) && counter == 0)
            {
                Toast.MakeText(this, "Please enter a value in the textbox.", ToastLength.Short).Show();
            }
            else if (counter == 0)
            {
                // 1st, get the question text
                questionText = valueEditText.Text;
                valueEditText.Text = "";
                valueEditText.Visibility = ViewStates.Gone;
                stepsTextView.Text = "Step 2 of 4";
                categoryDescriptionTextView.Text = "Required?";
                counter++;
            }
            else if (counter == 1)
            {
                // 2nd, get the requirement choice
                required = requiredCheckbox.Checked;
                stepsTextView.Text = "Step 3 of 4";
                requiredCheckbox.Visibility = ViewStates.Gone;
                categoryDescriptionTextView.Text = "Keyboard Type";
                counter++;
                typeOfKeyboard.Visibility = ViewStates.Visible;
            }
            else if (counter == 2)
            {
                // 3rd, get the keyboard type
                stepsTextView.Text = "Step 4 of 4";
                typeOfKeyboard.Visibility = ViewStates.Gone;
                categoryDescriptionTextView.Text = "Question Type";
                counter++;
                typeOfQuestionSpinner.Visibility = ViewStates.Visible;
            }
            else
            {
                // 4th, get the question type (and possible answer choices)
                if (questionType == "Fill-in")
                {
                    // only question text (no answer possibilities) is saved in the Database
                    Intent intent = new Intent();
                    intent.PutExtra("QuestionText", questionText);
                    intent.PutExtra("QuestionType", questionType);

                    Questionnaire questionnaireEntry = new Questionnaire();
                    questionnaireEntry.Active = true;
                    questionnaireEntry.Prompt = questionText;
                    questionnaireEntry.QuestionType = questionType;
                    questionnaireEntry.QuestionChoices = "";
                    questionnaireEntry.Required = required;
                    questionnaireEntry.InputType = keyboardType;

                    // Assign the last order number
                    if (questionnaire.Count == 0)
                    {
                        questionnaireEntry.OrderNumber = 1;
                    }
                    else
                    {
                        int lastNumber = questionnaire[questionnaire.Count - 1].OrderNumber + 1;
                        questionnaireEntry.OrderNumber = lastNumber;
                    }
                    // and then insert
                    HomeActivity.dbConnection.Insert(questionnaireEntry);

                    // The caller receives QuestionText and QuestionType extras with Result.Ok.
                    SetResult(Result.Ok, intent);
                    Finish();
                }
                else if (questionType == "Multiple Choice" || questionType == "Multiselect")
                {
                    // after the choices are input, then the details will be saved in the database
                    var genericFragment = GenericFragment.NewInstanceGeneric("Type Question Option Below:", "Add More", "Finish");
                    genericFragment.DialogClosed += OnDialogClosed;
                    genericFragment.Show(FragmentManager, "dialog");
                }
                else
                {
                    // Any other type, including the initial empty questionType, only shows the
                    // type name and keeps the activity open on step 4.
                    Toast.MakeText(this, questionType, ToastLength.Short).Show();
                }
            }
        }


        private void OnDialogClosed(object sender, GenericFragmentDialogEventArgs e)
        {
            // The value from every closed dialog is kept, including the one entered in the dialog
            // that ends the loop.
            questionOptions.Add(e.ReturnValue);
            if (e.ContinueWithMore)
            {
                //if yes then pop up the dialog box
                var genericFragment = GenericFragment.NewInstanceGeneric("Type Question Option Below:", "Add More", "Finish");
                genericFragment.DialogClosed += OnDialogClosed;
                genericFragment.Show(FragmentManager, "dialog");
            }
            else
            {
                try
                {

                    Intent intent = new Intent();

                    intent.PutExtra("QuestionText", questionText);
                    intent.PutExtra("QuestionType", questionType);
                    string opt = "";
                    // Builds a comma-separated list with a trailing comma, which the next block
                    // removes: options "Red" and "Blue" give "Red,Blue," and then "Red,Blue".
                    for (int i = 0; i < questionOptions.Count; i++)
                    {
                        opt += questionOptions[i] + ",";
                    }

                    if (opt.Length > 0)
                    {
                        if (opt[opt.Length - 1] == ',')
                        {
                            opt = opt.Remove(opt.Length - 1, 1);
                        }
                    }

                    // The same comma-separated list is saved as QuestionChoices below.
                    intent.PutExtra("QuestionOptions", opt);


                    Questionnaire questionnaire = new Questionnaire();
                    questionnaire.Active = true;
                    questionnaire.Prompt = questionText;
                    questionnaire.QuestionType = questionType;
                    questionnaire.Required = required;
                    questionnaire.InputType = keyboardType;

                    // Assign the last order number
                    var question = HomeActivity.dbConnection.Query<Questionnaire>("SELECT * FROM Questionnaire");
                    question = question.OrderBy(o => o.OrderNumber).ToList();

                    if (question.Count == 0)
                    {
                        questionnaire.OrderNumber = 1;
                    }
                    else
                    {
                        questionnaire.OrderNumber = question[question.Count - 1].OrderNumber + 1;
                    }
                    questionnaire.QuestionChoices = opt;
                    // and then insert
                    HomeActivity.dbConnection.Insert(questionnaire);

                    SetResult(Result.Ok, intent);
                    Finish();
                }
                catch (Exception exc)
                {
                    // A failure while building or saving shows the exception message and leaves
                    // the activity open.
                    Toast.MakeText(this, exc.Message, ToastLength.Short).Show();
                }

            }
        }


        private void OnTimedEvent(object sender, ElapsedEventArgs e)
        {
            // Elapsed fires on a thread-pool thread, so the view update is posted to the UI
            // thread.
            RunOnUiThread(() => newTitleBar.updateTimeandBattery());
        }

    }
}
