/*
 * Binds QuestionnaireResponse records to rows of the same QuestionnaireListItem layout the
 * questionnaire adapter uses. The prompt goes in the prompt view and the answer in the options
 * view. The rows are read-only: the checkbox from that layout is hidden and no handlers are
 * attached, so recycling a row needs nothing beyond resetting its text.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using System;

namespace ElleZa
{
    [Activity(Label = "QuestionnaireResponseListItemAdapter")]
    public class QuestionnaireResponseListItemAdapter : BaseAdapter<QuestionnaireResponse>
    {
        private CheckBox activeCheckBox;
        private TextView questionPrompt, questionOptions;
        private Activity context = null;
        private List<QuestionnaireResponse> items = new List<QuestionnaireResponse>();

        public QuestionnaireResponseListItemAdapter(Activity context, List<QuestionnaireResponse> items)
        {
            this.context = context;
            this.items = items;
        }

        public override QuestionnaireResponse this[int position]
        {
            get { return items[position]; }
        }

        public override long GetItemId(int position)
        {
            // The id is just the row position.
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
                // Reuses a recycled row or inflates a new one; a root other than LinearLayout
                // yields null, and null is returned.
                var view = (convertView ?? context.LayoutInflater.Inflate(Resource.Layout.QuestionnaireListItem, parent, false)) as LinearLayout;
                if (view != null)
                {
                    // A null prompt or answer clears whatever text a recycled row already had.
                    if (item.QuestionnairePrompt != null)
                    {
                        questionPrompt = view.FindViewById<TextView>(Resource.Id.questionPrompt);
                        questionPrompt.SetText(item.QuestionnairePrompt, TextView.BufferType.Normal);
                    }
                    else
                    {
                        view.FindViewById<TextView>(Resource.Id.questionPrompt).Text = string.Empty;
                    }

                    if (item.QuestionnaireAnswer != null)
                    {
                        questionOptions = view.FindViewById<TextView>(Resource.Id.questionOptions);
                        questionOptions.SetText(item.QuestionnaireAnswer, TextView.BufferType.Normal);
                    }
                    else
                    {
                        view.FindViewById<TextView>(Resource.Id.questionOptions).Text = string.Empty;
                    }

                    activeCheckBox = view.FindViewById<CheckBox>(Resource.Id.questionActiveCheckBox);
                    // Gone hides the Active checkbox and takes it out of the layout, since
                    // responses have nothing to toggle.
                    activeCheckBox.Visibility = ViewStates.Gone;
                }
                return view;
            }
            catch (Exception ex)
            {
                // A binding failure is shown as a toast and the row comes back null.
                Toast.MakeText(context, ex.Message, ToastLength.Long).Show();
                return null;

            }
        }
    }
}
