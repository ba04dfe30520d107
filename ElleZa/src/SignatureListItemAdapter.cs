/*
 * Feeds SignatureData rows to an Android list, filling each SignatureListRow view with the
 * submission time and file name. Row views are reused through convertView, so every field is
 * rewritten on each call, and positions double as item ids.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;

namespace ElleZa
{
    class SignatureListItemAdapter : BaseAdapter<SignatureData>
    {

        Activity context = null;

        List<SignatureData> items = new List<SignatureData>();

        public SignatureListItemAdapter(Android.App.Activity context, List<SignatureData> items)
            : base()
        {
            this.context = context;
            this.items = items;
        }

        public override SignatureData this[int position]
        {
            get
            {
                // Indexes the list directly, so an out-of-range position throws
                // ArgumentOutOfRangeException.
                return items[position];
            }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get
            {
                return items.Count;
            }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            try
            {
                SignatureData item = items[position];

                // A recycled row is reused as it is; otherwise a new one is inflated without
                // attaching it to parent, since the list attaches rows itself. If the root is not
                // a LinearLayout, the cast gives null and null is returned.
                LinearLayout view = (convertView ?? (context.LayoutInflater.Inflate(Resource.Layout.SignatureListRow, parent, false))) as LinearLayout;

                if (view != null)
                {


                    var date = item.TimeSubmitted;



                    (view.FindViewById<TextView>(Resource.Id.txtSignatureDateSubmitted)).SetText(item.TimeSubmitted.ToString(), TextView.BufferType.Normal);

                    // FileName may be null; the reused row's file name is then cleared.
                    if (item.FileName != null)
                        (view.FindViewById<TextView>(Resource.Id.txtSignatureFileName)).SetText(item.FileName, TextView.BufferType.Normal);
                    else
                        (view.FindViewById<TextView>(Resource.Id.txtSignatureFileName)).SetText("", TextView.BufferType.Normal);
                }

                return view;

            }
            catch (Exception e)
            {
                // Any error is shown as a toast, and null is returned in place of a row view.
                Toast.MakeText(context, e.Message, ToastLength.Long).Show();
                return null;
            }
        }


    }



}
