/*
 * Plain holder for a customer's name, issuing state and postal address, carried as
 * ValidationResponse.CustomerInfo and filled from the service's JSON reply.
 */
namespace AamvaHandler
{
    public class CustomerInfo
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string IssuedState { get; set; }
        public string AddressState { get; set; }
        public string AddressStreet { get; set; }
        public string AddressCity { get; set; }
        public string AddressZipcode { get; set; }
    }
}
