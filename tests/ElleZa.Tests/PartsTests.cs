/*
 * Tests the AamvaHandler and BrabeNex clients in two ways. First, it sets the device proxy to null
 * and checks the failure values that each request method returns when the call does not succeed.
 * Second, it deserializes sample JSON replies with Newtonsoft.Json into the model classes and
 * checks how fields map and which defaults stay in place. The request tests need no service and
 * only look at the shape of the failed result.
 */
using System.Threading.Tasks;
using AamvaHandler;
using Newtonsoft.Json;
using Xunit;

namespace ElleZa.Tests
{
    // AamvaHandler and BrabeNex: what their requests give back when the service can't be reached,
    // and their models read from a reply.
    public class PartsTests
    {
        [Fact]
        public async Task AamvaRequests_WhenServiceUnreachable_ReportFailure()
        {
            // The proxy is set through HostRuntime.Host before the client is built. Every
            // assertion below expects the requests to fail rather than reach the service.
            HostRuntime.Host.SetDeviceProxy(null, null);
            var request = new AamvaRequest("key");

            // A failed raw-data request still returns a response: SuccessfulRequest is false, the
            // message starts with "Not Successful - ", and Errors is empty rather than null.
            ValidationResponse raw = await request.RequestValidationWithRawData("@ANSI 636000");
            Assert.False(raw.SuccessfulRequest);
            Assert.StartsWith("Not Successful - ", raw.ResponseMessage);
            Assert.Empty(raw.Errors);

            // The licence-object request reports its failure differently, as exactly one entry in
            // Errors.
            ValidationResponse license = await request.RequestValidationWithDriversLicense(new DriversLicense { DLNumber = "D1" });
            Assert.False(license.SuccessfulRequest);
            Assert.Single(license.Errors);

            // The TorriRel request returns an object even when it fails, with id_scan filled in
            // and device_id left null.
            TorriRelSendObject torriRel = await request.RequestValidationForTorriRel("@ANSI 636000");
            Assert.NotNull(torriRel.id_scan);
            Assert.Null(torriRel.device_id);
        }

        [Fact]
        public void AamvaReply_ReadsIntoModels()
        {
            var reply = JsonConvert.DeserializeObject<ValidationResponse>(@"{""SuccessfulRequest"":true,
                ""AamvaCheckResult"":{""State"":""OH"",""RowID"":28,""person_eye_color_match_indicator"":false,
                ""drivers_license_number_match_indicator"":true},""CustomerInfo"":{""FirstName"":""ANN""}}");
            AamvaCheckResult check = reply.AamvaCheckResult;
            // The indicators are nullable bools. False and true come from the JSON, and a field
            // the reply leaves out stays null.
            Assert.Equal(false, check.person_eye_color_match_indicator);
            Assert.Equal(true, check.drivers_license_number_match_indicator);
            Assert.Null(check.person_height_match_indicator);
            // Errors is empty rather than null, even though the JSON has no Errors field.
            Assert.Empty(reply.Errors);
            Assert.Equal("ANN", reply.CustomerInfo.FirstName);

            var alt = new AAMVACheckResultAlt();
            // The customer id 42 is stored twice, as the string CustomerID "42" and as the long
            // fingerprint 42. RowID 28 from the check result fills both RowID and id_scan_id.
            alt.PopulateDataAamvaResponse(check, 42);
            Assert.Equal(("42", 42L, 28L, 28L), (alt.CustomerID, alt.id_scan_fingerprint, alt.RowID, alt.id_scan_id));

            // The nested id_scan and aamva_check_result objects must be read into their own typed
            // properties.
            var sent = JsonConvert.DeserializeObject<TorriRelSendObject>(
                @"{""id_scan"":{""customer_id"":""42"",""fingerprint"":42},""aamva_check_result"":{""RowID"":7},""device_id"":""D""}");
            Assert.Equal((42L, 7L, "D"), (sent.id_scan.fingerprint, sent.aamva_check_result.RowID, sent.device_id));
        }

        [Fact]
        public async Task BrabeNexRequests_WhenServiceUnreachable_GiveNull()
        {
            HostRuntime.Host.SetDeviceProxy(null, null);
            // The class has the same name as its namespace, so it is written out in full.
            var client = new BrabeNex.BrabeNex("key");
            // The asynchronous form and both synchronous forms, with and without a device id, are
            // expected to give null when the request fails, not to throw.
            Assert.Null(await client.RunTest("@ANSI 636000"));
            Assert.Null(client.RunTestSync("@ANSI 636000"));
            Assert.Null(client.RunTestSync("@ANSI 636000", "device-1"));
        }

        [Fact]
        public void BrabeNexReply_ReadsIntoTestedID()
        {
            var id = JsonConvert.DeserializeObject<BrabeNex.TestedID>(
                @"{""CustomerID"":""42"",""Age"":30,""CryptoTestResultSpecified"":true,""resultTime"":""2024-05-01T10:00:00"",""MatchingTestIDs"":""1,2""}");
            // resultTime is read as a DateTime, so its Year is 2024. MatchingTestIDs stays the raw
            // string "1,2".
            Assert.Equal(("42", 30, true, 2024, "1,2"), (id.CustomerID, id.Age, id.CryptoTestResultSpecified, id.resultTime.Year, id.MatchingTestIDs));
            // DMVCheckPassed is absent from the JSON and keeps its default, false.
            Assert.False(id.DMVCheckPassed);
        }
    }
}
