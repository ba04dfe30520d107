namespace ElleZa
{
    // Told by MultiSpinner which items are checked when its dialog closes.
    public interface MultiSpinnerListener
    {
        void onItemsSelected(bool[] selected);
    }
}
