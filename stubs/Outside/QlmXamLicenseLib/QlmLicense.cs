// Stand-in for the QLM licence library (QlmXamLicenseLib): a licence check that always refuses; nothing passes it.
namespace QlmXamLicenseLib
{
    public class QlmLicense
    {
        const string Refused = "No licence is valid here: this licence check (a stand-in for QLM) accepts and activates none.";

        public string ComputerKey { get; } = string.Empty;
        public string ActivationKey { get; } = string.Empty;
        public string LicenseFile { get; } = string.Empty;
        // No licence is loaded, so there is no licensed customer (a test behind the gate sets one, as a loaded licence would hold).
        public Customer Customer { get; set; }
        public ValidationResult ValidationResult { get; } = new ValidationResult { result = Refused };

        public static QlmLicense LoadLicense(string licenseFile, string publicKeyRsaXml, string computerId) => new QlmLicense();

        public bool IsLicenseValid(string computerId) => false;

        public bool ActivateLicense(string serverUrl, string activationKey, string computerKey, string computerId,
            int productId, int majorVersion, int minorVersion) => false;

        public bool IsFeatureEnabled(int featureSet, int featureId) => false;
    }

    public class Customer
    {
        public string UserEmail { get; set; }
        public string UserFullName { get; set; }
        public string UserCompany { get; set; }
    }

    public class ValidationResult
    {
        public string result;
    }
}
