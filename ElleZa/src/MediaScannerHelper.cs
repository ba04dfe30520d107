/*
 * Declares an empty class that has no members and no behavior.
 */
namespace ElleZa
{
    public class MediaScannerHelper
    {
    }
}
