/*
 * Binds a list of CustStatus records to rows built from matching_pair_report_row. Each row shows a
 * name, birth date, address, add date and last scan date, each with a label. The adapter reports
 * its count and items from the list it was given and uses the row position as the item id.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.Views;
using Android.Graphics;

namespace ElleZa
{
    public class MatchingPairListItemAdapter : BaseAdapter<CustStatus>
    {
        #region Private Fields
        /// <summary>
        /// Used for its LayoutInflater and as the context for error toasts.
        /// </summary>
        Activity context = null;
        List<CustStatus> items = new List<CustStatus>();
        #endregion

        #region Constructors
        public MatchingPairListItemAdapter(Activity context, List<CustStatus> items)
        {
            this.context = context;
            // Keeps a reference to the caller's list, not a copy, so MatchingPairActivity can
            // index the same list by row position.
            this.items = items;
        }
        #endregion

        #region Public Methods and Operators

        public override CustStatus this[int position]
        {
            get { return this.items[position]; }
        }

        public override long GetItemId(int position)
        {
            // The id is just the position, not a customer key.
            return position;
        }

        public override int Count
        {
            get { return this.items.Count; }
        }
        #endregion
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            try
            {
                var item = items[position];
                // A recycled view is reused as is. Null fields clear their text, so a recycled
                // row does not keep the text of the row it showed before.
                var view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.matching_pair_report_row, parent, false); // ?? is the new short hand for if conditional
                // The cast gives null if the row root is not a LinearLayout. In that case no text
                // is set and null is returned.
                var currentRow = view as LinearLayout;

                if (currentRow != null)
                {
                    // The name shows only when both parts are present, for example "Name: ANA
                    // RUIZ". Otherwise it is cleared.
                    if (item.FirstName != null && item.LastName != null)
                        currentRow.FindViewById<TextView>(Resource.Id.row_name).SetText("Name: " + item.FirstName + " " + item.LastName, TextView.BufferType.Normal);
                    else
                        currentRow.FindViewById<TextView>(Resource.Id.row_name).SetText("", TextView.BufferType.Normal);

                    if (item.DOB != null)
                        currentRow.FindViewById<TextView>(Resource.Id.row_dob).SetText("DOB: " + item.DOB, TextView.BufferType.Normal);
                    else
                        currentRow.FindViewById<TextView>(Resource.Id.row_dob).SetText("", TextView.BufferType.Normal);

                    if (item.Address1 != null)
                        currentRow.FindViewById<TextView>(Resource.Id.row_address).SetText("Address: " + item.Address1, TextView.BufferType.Normal);
                    else
                        currentRow.FindViewById<TextView>(Resource.Id.row_address).SetText("", TextView.BufferType.Normal);

                    if (item.RecordAddDate != null)
                        currentRow.FindViewById<TextView>(Resource.Id.row_added).SetText("Added: " + item.RecordAddDate, TextView.BufferType.Normal);
                    else
                        currentRow.FindViewById<TextView>(Resource.Id.row_added).SetText("", TextView.BufferType.Normal);

                    if (item.LastScan != null)
                        currentRow.FindViewById<TextView>(Resource.Id.row_last_scan).SetText("Last Scanned: " + item.LastScan, TextView.BufferType.Normal);
                    else
                        currentRow.FindViewById<TextView>(Resource.Id.row_last_scan).SetText("", TextView.BufferType.Normal);

                }

                return currentRow;

            }
            catch (Exception ex)
            {
                // Any exception shows its message in a long toast, and null is returned for that
                // row.
                Toast.MakeText((Context)this.context, ex.Message, ToastLength.Long).Show();
                return null;
            }


        }
    }
}
