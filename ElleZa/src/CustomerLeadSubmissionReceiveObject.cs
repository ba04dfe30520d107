namespace ElleZa
{
    // The body posted to the lead reporting service.
    public class CustomerLeadSubmissionReceiveObject
    {
        public string Email { get; set; }
    }
}
