namespace ElleZa
{
    // The phone and e-mail the sync server holds for a customer.
    public class PhoneEmailResponse
    {
        public string Phone { get; set; }
        public string Email { get; set; }
    }
}
