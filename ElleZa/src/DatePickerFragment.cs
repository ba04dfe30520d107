/*
 * Shows a date picker dialog that opens on the current date and passes the chosen date to a
 * callback. NewInstance stores the callback and puts the current time in the static field
 * currently, which OnCreateDialog reads. NewInstance must therefore run before the dialog is
 * created. Because the field is static, every instance shares the most recently recorded time.
 */
using System;

using Android.App;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Widget;

namespace ElleZa
{
    public class DatePickerFragment : DialogFragment,
                                      DatePickerDialog.IOnDateSetListener
    {
        // TAG can be any string of your choice.
        public static readonly string TAG = "X:" + typeof(DatePickerFragment).Name.ToUpper();

        // Initialize this value to prevent NullReferenceExceptions.
        private Action<DateTime> _dateSelectedHandler = delegate { };
        /// <summary>
        /// Shared by all instances; set by NewInstance and read when the dialog is built.
        /// </summary>
        public static DateTime currently;

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // The picker reports months from zero, so 1 is added: picking March gives monthOfYear
            // 2 and month 3.
            DateTime selectedDate = new DateTime(year, monthOfYear+1, dayOfMonth);
            Log.Debug(TAG, selectedDate.ToLongDateString());
            _dateSelectedHandler(selectedDate);
        }

        public static DatePickerFragment NewInstance(Action<DateTime> onDateSelected)
        {
            DatePickerFragment frag = new DatePickerFragment();
            frag._dateSelectedHandler = onDateSelected;
            currently = DateTime.Now;
            return frag;
        }

        public override Dialog OnCreateDialog (Bundle savedInstanceState)
        {
            // Subtracting 1 turns the one-based DateTime month back into the picker's zero-based
            // month.
            DatePickerDialog dialog = new DatePickerDialog(Activity,this,currently.Year,currently.Month-1,currently.Day);
            return dialog;
        }
    }
}
