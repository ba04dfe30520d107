/*
 * Holds one operator account's strings: customer number, user name, server URL, user ID, password
 * and contact numbers. It has no constructor, so each starts null.
 */
using SQLite.Net.Attributes;

namespace ElleZa
{
    public class Operator
    {
        public string CustomerNo { get; set; }
        public string UserName { get; set; }
        public string ServerURL { get; set; }
        public string UserID { get; set; }
        public string Password { get; set; }
        public string EmailAddress { get; set; }
        public string PhoneNo { get; set; }
        public string MobPhoneNo { get; set; }
    }
}
