/*
 * Binds a list of Customer records to rows of a history list. The constructor takes the hosting
 * Activity and the list; the indexer and Count read straight from that list. GetView fills a
 * HistoryListItem row with the date, a "Last, First" name and a male or female background chosen
 * from Sex. Any exception while building a row is shown as a long toast, and the row comes back as
 * null.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;

namespace ElleZa
{
    public class HistoryListItemAdapter : BaseAdapter<Customer>
    {
        /// <summary>
        /// GetView uses this both to inflate rows through its LayoutInflater and as the toast
        /// context, so it must be set before the first row is drawn.
        /// </summary>
        private Activity context = null;
        /// <summary>
        /// The constructor replaces this with the caller's list reference, so later changes to that
        /// list show on the next redraw.
        /// </summary>
        private List<Customer> items = new List<Customer>();

        public HistoryListItemAdapter(Activity context, List<Customer> items) : base()
        {
            this.context = context;
            this.items = items;
        }

        public override Customer this[int position]
        {
            get { return items[position]; }
        }

        public override long GetItemId(int position)
        {
            // The id is simply the position, so the item at index 3 has id 3.
            return position;
        }

        public override int Count
        {
            get { return items.Count; }
        }

        public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            try
            {
                Customer item = items[position];
                // Rows are reused through convertView; a null date or name clears the recycled
                // row's text, while a null sex keeps its old icon.
                LinearLayout view = (convertView ?? context.LayoutInflater.Inflate(Resource.Layout.HistoryListItem, parent, false)) as LinearLayout;
                // The as-cast yields null when the root view is not a LinearLayout; nothing is
                // then filled and null is returned as the row.
                if (view != null)
                {
                    if (item.AddDate != null)
                        (view.FindViewById(Resource.Id.tvHistoryDate) as TextView).SetText(item.AddDate.ToString(), TextView.BufferType.Normal);
                    else
                        (view.FindViewById(Resource.Id.tvHistoryDate) as TextView).SetText("", TextView.BufferType.Normal);
                    // Both names are required. If LastName is "Doe" and FirstName is null, the
                    // name line is blank.
                    if (item.LastName != null && item.FirstName != null)
                        (view.FindViewById(Resource.Id.tvHistoryName) as TextView).SetText(item.LastName + ", " + item.FirstName, TextView.BufferType.Normal);
                    else
                        (view.FindViewById(Resource.Id.tvHistoryName) as TextView).SetText("", TextView.BufferType.Normal);

                    if (item.Sex != null)
                    {
                        // Only values starting with uppercase "M" get the male drawable; any other
                        // non-null value, such as "m" or "F", gets the female one.
                        if (item.Sex.StartsWith("M"))
                        {
                            (view.FindViewById(Resource.Id.llHistorySex) as LinearLayout).SetBackgroundResource(Resource.Drawable.male_47x44);
                        }
                        else
                        {
                            (view.FindViewById(Resource.Id.llHistorySex) as LinearLayout).SetBackgroundResource(Resource.Drawable.female_47x44);
                        }
                    }
                }
                return view;
            }
            catch (Exception ex)
            {
                // The error text is toasted instead of being thrown, and the list receives null
                // for this row.
                Toast.MakeText(context, ex.Message, ToastLength.Long).Show();
                return null;
            }
        }
    }
}
