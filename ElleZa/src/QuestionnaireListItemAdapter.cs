/*
 * Binds a list of Questionnaire records to rows of the QuestionnaireListItem layout. Each row
 * shows the question's prompt, its type and its comma-separated choices, with a checkbox for its
 * Active flag and up and down buttons. Each row view is mapped to the question it currently shows,
 * so the handlers, which are attached only once per inflated row, act on whatever question that
 * row holds after recycling. The checkbox writes Active straight to the Questionnaire table. The
 * buttons swap OrderNumber with the neighbouring question and then call back into the
 * LeadCaptureActivity given to the constructor.
 */
using System;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using SQLite.Net;
using System.Linq;

namespace ElleZa
{
    class QuestionnaireListItemAdapter : BaseAdapter<Questionnaire>
    {
        /// <summary>
        /// Row controls are kept in fields but looked up again on every GetView, so they only ever
        /// point at the row bound most recently.
        /// </summary>
        CheckBox activeCheckBox;
        Button btnUp;
        Button btnDown;
        TextView questionPrompt;
        TextView questionOptions;
        Activity context = null;
        /// <summary>
        /// Holds the list handed in by the caller; the up and down handlers replace it with a
        /// sorted copy, so Count and the indexer read that copy afterwards.
        /// </summary>
        List<Questionnaire> items = new List<Questionnaire>();
        /// <summary>
        /// Maps each row view to the question it currently displays; it is rewritten on every bind
        /// so handlers attached to a recycled row read the right question.
        /// </summary>
        Dictionary<View, Questionnaire> boundItems = new Dictionary<View, Questionnaire>();
        /// <summary>
        /// Called back through refreshLeadCaptureQuestionList after a reorder has been written to
        /// the database.
        /// </summary>
        LeadCaptureActivity leadCaptureActivity;

        public QuestionnaireListItemAdapter(Activity context, List<Questionnaire> items, LeadCaptureActivity leadA)
        {
            this.context = context;
            this.items = items;
            leadCaptureActivity = leadA;
        }

        public override Questionnaire this[int position]
        {
            get { return items[position]; }
        }

        /// <summary>
        /// The id is the row position, not the question's ID, so it changes when rows are
        /// reordered.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get { return items.Count; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            try
            {
                var item = items[position];
                // A recycled row is reused as is; a new one is inflated without attaching it to
                // parent. If the root is not a LinearLayout the cast gives null, and null is
                // returned.
                var view = (convertView ?? context.LayoutInflater.Inflate(Resource.Layout.QuestionnaireListItem, parent, false)) as LinearLayout;
                if (view != null)
                {
                    // A null prompt or type clears whatever text a recycled row already had.
                    if (item.Prompt != null)
                    {
                        questionPrompt = view.FindViewById<TextView>(Resource.Id.questionPrompt);
                        questionPrompt.SetText(item.Prompt, TextView.BufferType.Normal);
                    }
                    else
                    {
                        view.FindViewById<TextView>(Resource.Id.questionPrompt).Text = string.Empty;
                    }

                    if (item.QuestionType != null)
                    {
                        questionOptions = view.FindViewById<TextView>(Resource.Id.questionOptions);
                        questionOptions.SetText(item.QuestionType, TextView.BufferType.Normal);

                        // Each choice goes on its own line under the type: for type Choice and
                        // choices Yes,No the text becomes Choice, Yes and No on three lines.
                        // Choices are not shown at all when the type is null.
                        if (!String.IsNullOrEmpty(item.QuestionChoices))
                        {
                            string[] options = item.QuestionChoices.Split(',');
                            for (int j = 0; j < options.Length; j++)
                            {
                                questionOptions.Text += "\n" + options[j];
                            }
                        }
                    }
                    else
                    {
                        view.FindViewById<TextView>(Resource.Id.questionOptions).Text = string.Empty;
                    }

                    // This must come before Checked is set below. Setting Checked on a recycled
                    // row raises CheckedChange, and the handler must already see the new question,
                    // whose Active equals the new state. Otherwise it would write that state to
                    // the question the row showed before.
                    boundItems[view] = item;
                    activeCheckBox = view.FindViewById<CheckBox>(Resource.Id.questionActiveCheckBox);
                    activeCheckBox.Checked = item.Active;
                    // The handler is added only when the row is first inflated and acts on the
                    // question the row is currently bound to.
                    if (convertView == null)
                        activeCheckBox.CheckedChange += (a, b) =>
                        {
                            // Stores the event's new state; rebinding a row to a question with the
                            // same state writes nothing.
                            var current = boundItems[view];
                            if (current.Active == b.IsChecked)
                                return;
                            current.Active = b.IsChecked;
                            HomeActivity.dbConnection.Execute("UPDATE Questionnaire SET Active = ? WHERE ID = ?", current.Active, current.ID);
                        };

                    btnUp = view.FindViewById<Button>(Resource.Id.questionUpButton);
                    if (convertView == null)
                        btnUp.Click += (a, b) =>
                        {
                            // With fewer than two questions there is no neighbour to swap with.
                            if (items.Count < 2)
                                return;

                            var current = boundItems[view];
                            int currentOrder = current.OrderNumber;
                            int aboveOrder = 0;
                            int aboveQuestionID = 0;

                            // Sorting by OrderNumber makes list position match display order, so
                            // the question above is simply the previous element.
                            this.items = this.items.OrderBy(o => o.OrderNumber).ToList();
                            for (int i = 0; i < this.items.Count; i++)
                            {
                                if (this.items[i].ID == current.ID)
                                {
                                    // The first question cannot move up, so nothing is written.
                                    if (i == 0)
                                    {
                                        return;
                                    }

                                    aboveQuestionID = this.items[i - 1].ID;
                                    aboveOrder = this.items[i - 1].OrderNumber;

                                    break;
                                }
                            }

                            // Swaps the two order numbers. With orders 10, 20 and 30, moving up
                            // the question at 30 writes 20 to it and 30 to the one that had 20.
                            HomeActivity.dbConnection.Execute("UPDATE Questionnaire SET OrderNumber = ? WHERE ID = ?", aboveOrder, current.ID);
                            HomeActivity.dbConnection.Execute("UPDATE Questionnaire SET OrderNumber = ? WHERE ID = ?", currentOrder, aboveQuestionID);
                            // After the two writes the in-memory questions still hold their old
                            // OrderNumber values; only the database has changed when the activity
                            // is called back.
                            leadCaptureActivity.refreshLeadCaptureQuestionList();
                        };

                    btnDown = view.FindViewById<Button>(Resource.Id.questionDownButton);
                    if (convertView == null)
                        btnDown.Click += (a, b) =>
                        {
                            if (items.Count < 2)
                                return;

                            var current = boundItems[view];
                            int currentOrder = current.OrderNumber;
                            int belowOrder = 0;
                            int belowQuestionID = 0;

                            this.items = this.items.OrderBy(o => o.OrderNumber).ToList();
                            for (int i = 0; i < this.items.Count; i++)
                            {
                                if (this.items[i].ID == current.ID)
                                {
                                    // The last question cannot move down; otherwise the same swap
                                    // is made with the next element, as in the up handler.
                                    if (i == this.items.Count - 1)
                                    {
                                        return;
                                    }

                                    belowQuestionID = this.items[i + 1].ID;
                                    belowOrder = this.items[i + 1].OrderNumber;

                                    break;
                                }
                            }

                            HomeActivity.dbConnection.Execute("UPDATE Questionnaire SET OrderNumber = ? WHERE ID = ?", belowOrder, current.ID);
                            HomeActivity.dbConnection.Execute("UPDATE Questionnaire SET OrderNumber = ? WHERE ID = ?", currentOrder, belowQuestionID);
                            leadCaptureActivity.refreshLeadCaptureQuestionList();
                        };
                }
                return view;
            }
            catch (Exception ex)
            {
                // Any failure while binding is shown as a toast and the row is returned as null.
                Toast.MakeText(context, ex.Message, ToastLength.Long).Show();
                return null;
            }
        }
    }
}
