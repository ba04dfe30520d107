/*
 * Shapes for a phone and email exchange. The request pairs login details with the values, and the
 * reply constructor creates an empty response so it starts non-null.
 */
using Newtonsoft.Json;

namespace ElleZa
{
    public class PhoneEmailSendObject
    {
        public LoginInfo loginInfo { get; set; }
        public PhoneEmailToServer phoneEmailObject { get; set; }
    }

    public class PhoneEmailReturnObject
    {
        public PhoneEmailResponse response { get; set; }

        public PhoneEmailReturnObject()
        {
            response = new PhoneEmailResponse();
        }
    }
}
