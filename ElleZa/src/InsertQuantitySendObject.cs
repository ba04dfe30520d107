/*
 * Pairs login details with one quantity-tracker record in a single request body.
 */
using Newtonsoft.Json;


namespace ElleZa
{
    public class InsertQuantitySendObject
    {
        public LoginInfo loginInfo { get; set; }
        public QuantityTracker quantityTracker { get; set; }
    }
}
