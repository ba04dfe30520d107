/*
 * Declares the PurchaseAdapter class in ElleZa, which has no members.
 */
namespace ElleZa
{
    public class PurchaseAdapter
    {
    }
}
