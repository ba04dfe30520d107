using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Util;
using Android.Widget;
using static Android.App.AlertDialog;

namespace ElleZa
{
  /// <summary>
  /// A Spinner whose tap opens a multi-choice AlertDialog instead of a drop-down. The selected
  /// array is shared by the dialog, which ticks it through OnClick, and by OnCancel, which turns it
  /// into the spinner's single displayed line and passes it to the listener. SetItems must run
  /// before the first tap, since PerformClick and OnCancel read items and selected.
  /// </summary>
  public class MultiSpinner : Spinner, IDialogInterfaceOnMultiChoiceClickListener, IDialogInterfaceOnCancelListener   
  {
    private Context _context;
    private List<string> items;
    private bool[] selected;
    private string defaultText;
    private MultiSpinnerListener listener;

    public MultiSpinner(Context context) : base(context)
    {
      _context = context;
    }

    public MultiSpinner(Context context, IAttributeSet arg1) : base(context, arg1)
    {
      _context = context;
    }

    public MultiSpinner(Context context, IAttributeSet arg1, int arg2) : base(context, arg1, arg2)
    {
      _context = context;
    }

    // called when the user selects an item
    public void OnClick(IDialogInterface dialog, int which, bool isChecked)
    {
      if (isChecked)
        selected[which] = true;
      else
        selected[which] = false;
    }

    public override void OnClick(IDialogInterface dialog, int which)
    {
      // Cancelling rather than dismissing on OK makes the dialog fire OnCancel, so both OK and
      // backing out go through the same refresh.
      dialog.Cancel();
    }

    public override bool PerformClick()
    {
      Builder builder = new Builder(_context);

      // Passing selected lets the dialog open with the earlier ticks already shown.
      builder.SetMultiChoiceItems(items.ToArray(), selected, this);

      builder.SetPositiveButton("OK", this);
      builder.SetOnCancelListener(this);

      builder.Show();

      return true;
    }

    public void SetItems(List<string> items, string allText, MultiSpinnerListener listener)
    {
      this.items = items;
      this.defaultText = allText;
      this.listener = listener;

      // none selected by default
      selected = new bool[items.Count];
      for (int i = 0; i < selected.Length; i++)
        selected[i] = false;

      // all text on the spinner
      var adapter = new ArrayAdapter<string>(_context, Resource.Layout.simple_spinner_item, Resource.Id.spinnerText, new string[] { allText });
      Adapter = adapter;
    }

    /// <summary>
    /// Ticked items are joined with ", " and the trailing separator is cut, so with A, B, C and A
    /// and C ticked the text is "A, C". With all ticked, or with no items, defaultText is shown.
    /// With none ticked, the text is empty.
    /// </summary>
    public void OnCancel(IDialogInterface dialog)
    {
      Java.Lang.StringBuffer spinnerBuffer = new Java.Lang.StringBuffer();
      bool someUnselected = false;

      // refresh text on spinner
      for (int i = 0; i < items.Count; i++)
      {
        if (selected[i] == true)
        {
          spinnerBuffer.Append(items[i]);
          spinnerBuffer.Append(", ");
        }
        else
        {
          someUnselected = true;
        }
      }

      string spinnerText;
      if (someUnselected)
      {
        spinnerText = spinnerBuffer.ToString();
        if (spinnerText.Length > 2)
          spinnerText = spinnerText.Substring(0, spinnerText.Length - 2);
      }
      else
      {
        spinnerText = defaultText;
      }
      var adapter = new ArrayAdapter<string>(_context, Resource.Layout.simple_spinner_item, Resource.Id.spinnerText, new string[] { spinnerText });
      Adapter = adapter;

      // inform MultiSpinner Listener
      if (listener != null) {
        listener.onItemsSelected(selected);
      }
    }
  }
}
