/*
 * Binds a list of AlertCode objects to ListView rows, each row showing a code and its message. The
 * adapter keeps a reference to the caller's list rather than a copy, so Count and the indexer
 * follow whatever that list holds. GetView inflates a new row only when no recycled view is
 * offered. If anything throws, it shows a toast and returns null.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;


namespace ElleZa
{
    public class TagListItemAdapter : BaseAdapter<AlertCode>
    {
        Activity context = null;
        List<AlertCode> items = new List<AlertCode>();
        /// <summary>
        /// Keeps the caller's list itself, so later changes to that list are seen here after
        /// NotifyDataSetChanged.
        /// </summary>
        public TagListItemAdapter(Activity context, List<AlertCode> items)
        {
            this.context = context;
            this.items = items;
        }

        public override AlertCode this[int position]
        {
            get { return items[position]; }
        }

        public override long GetItemId(int position)
        {
            // The id is the position, so ids are not stable when the list is reordered or changes.
            return position;
        }

        public override int Count { get { return items.Count; } }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            try
            {
                AlertCode item = items[position];
                var view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.AlertCodesListItem, parent, false);
                // If the row layout's root is not a LinearLayout, the cast yields null, the fields
                // are left unset and null is returned as the row.
                var currentView = view as LinearLayout;
                if (currentView != null)
                {
                    // As in the other adapters, a null field clears its text, so a recycled view
                    // does not keep the text from the row it showed before.
                    if (item.Code != null)
                        currentView.FindViewById<TextView>(Resource.Id.tvCode).SetText(item.Code, TextView.BufferType.Normal);
                    else
                        currentView.FindViewById<TextView>(Resource.Id.tvCode).SetText("", TextView.BufferType.Normal);
                    if (item.Message != null)
                        currentView.FindViewById<TextView>(Resource.Id.tvMessage).SetText(item.Message, TextView.BufferType.Normal);
                    else
                        currentView.FindViewById<TextView>(Resource.Id.tvMessage).SetText("", TextView.BufferType.Normal);
                }
                return currentView;
            }
            catch (Exception ex)
            {
                // Errors are shown as a long toast, and the row comes back null.
                Toast.MakeText(context, ex.Message, ToastLength.Long).Show();
                return null;
            }
        }
    }
}
