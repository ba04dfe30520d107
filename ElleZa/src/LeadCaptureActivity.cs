/*
 * Shows the Questionnaire rows sorted by OrderNumber. A tap on a row offers modify or delete, and
 * the buttons open the add-question and responses screens. All three child screens are started
 * with one request code, and returning from any of them rereads the table, so the list reflects
 * what they changed. Deletion runs against the shared HomeActivity.dbConnection only after a
 * second confirmation.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace ElleZa
{
    // Lists the lead-capture questions in their order (the rows move them and switch them on and
    // off); a tap modifies or deletes a question, and the buttons add one or open the survey responses.
    [Activity(Label = "Lead Capture", Theme = "@android:style/Theme.Light.NoTitleBar")]
    public class LeadCaptureActivity : Activity
    {
        /// <summary>
        /// One code serves all three child screens. OnActivityResult ignores the result code, so
        /// even a cancelled screen triggers a reload.
        /// </summary>
        const int QUESTION_CALLBACK = 36231;
        ListView lvQuestions;
        List<Questionnaire> questions = new List<Questionnaire>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LeadCaptureResponses_layout);

            lvQuestions = FindViewById<ListView>(Resource.Id.lvQuestions);
            lvQuestions.ItemClick += (sender, e) =>
            {
                // The ID is captured when the row is tapped, so the dialog buttons act on that
                // question even if the list is replaced before they are pressed.
                int id = questions[e.Position].ID;
                AlertDialog.Builder choice = new AlertDialog.Builder(this);
                choice.SetMessage("Do you want to MODIFY or DELETE this question?");
                choice.SetPositiveButton("Modify", (a, b) =>
                {
                    Intent intent = new Intent(this, typeof(EditQuestionnaire));
                    intent.PutExtra("QuestionnaireID", id);
                    StartActivityForResult(intent, QUESTION_CALLBACK);
                });
                choice.SetNeutralButton("Delete", (a, b) =>
                {
                    AlertDialog.Builder warning = new AlertDialog.Builder(this);
                    warning.SetMessage("Do you want to delete this item? \nWarning!!");
                    warning.SetPositiveButton("YES", (c, d) =>
                    {
                        HomeActivity.dbConnection.Execute("DELETE FROM Questionnaire WHERE ID = ?", id);
                        // No child screen returns after a delete, so nothing would trigger
                        // OnActivityResult; the list is rebuilt here instead.
                        refreshLeadCaptureQuestionList();
                    });
                    warning.SetNegativeButton("NO", (c, d) => { });
                    warning.Show();
                });
                choice.SetNegativeButton("Cancel", (a, b) => { });
                choice.Show();
            };
            FindViewById<Button>(Resource.Id.btnAddQuestion).Click += delegate
            {
                StartActivityForResult(new Intent(this, typeof(AddQuestionActivity)), QUESTION_CALLBACK);
            };
            FindViewById<Button>(Resource.Id.btnViewResponses).Click += delegate
            {
                StartActivityForResult(new Intent(this, typeof(LeadCaptureResponsesActivity)), QUESTION_CALLBACK);
            };
            // Responses are exported from the responses screen.
            FindViewById<Button>(Resource.Id.btnExportResponses).Visibility = ViewStates.Gone;
            FindViewById<Button>(Resource.Id.btnFinish).Click += delegate { Finish(); };

            refreshLeadCaptureQuestionList();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == QUESTION_CALLBACK)
                refreshLeadCaptureQuestionList();
        }

        public void refreshLeadCaptureQuestionList()
        {
            // The whole table is loaded and sorted in memory, and OrderBy keeps table order for
            // equal OrderNumbers. The field is replaced so that item clicks index into the same
            // list the new adapter shows.
            questions = HomeActivity.dbConnection.Table<Questionnaire>().ToList().OrderBy(q => q.OrderNumber).ToList();
            lvQuestions.Adapter = new QuestionnaireListItemAdapter(this, questions, this);
        }
    }
}
