namespace ElleZa
{
    // The activation-code request sent by e-mail registration; the names are the JSON keys.
    public class SendEmailForRegistrationReceiveObject
    {
        public string email { get; set; }
        public string name { get; set; }
        public string company { get; set; }
        public string phone { get; set; }
        public string avKey { get; set; }
        public string serialnumber { get; set; }
    }
}
