/*
 * Holds fields read from a driver's license as plain strings; AamvaRequest serializes an instance
 * with Newtonsoft.Json, using the property names as keys, and posts it for validation.
 */
namespace AamvaHandler
{
    public class DriversLicense
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string MiddleName { get; set; }
        public string Address { get; set; }
        public string Address2 { get; set; }
        /// <summary>
        /// Dates, height and weight are strings, so whatever format the caller supplies is posted
        /// unchanged.
        /// </summary>
        public string Expiration { get; set; }
        public string DocumentIssueDate { get; set; }
        public string DLNumber { get; set; }
        public string City { get; set; }
        public string ZipCode { get; set; }
        public string AddressState { get; set; }
        public string IssuedState { get; set; }
        public string DateOfBirth { get; set; }
        public string EyeColor { get; set; }
        public string Height { get; set; }
        public string Weight { get; set; }
        public string Title { get; set; }
        public string Sex { get; set; }
        public string ParsedFieldCodes { get; set; }
    }
}
