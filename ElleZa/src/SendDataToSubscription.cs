/*
 * Wraps four HTTP calls to account, product and transaction services, each sent with a
 * caller-supplied bearer token. Results come back through the two public fields rather than return
 * values. Each method overwrites ResponseFromServer and responseSuccess on every path it handles
 * (success, error status or caught exception), so a caller awaits one call and reads both fields
 * before starting the next. The two GET methods use HttpClient and keep the body even on an error
 * status. The two transaction methods build an EVSRequestModel and post it as JSON with WebClient.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ElleZa
{
    /// <summary>
    /// All four methods write the same two fields, so overlapping calls on one instance overwrite
    /// each other's results.
    /// </summary>
    public class SendDataToSubscription
    {

        #region Input Data

        /// <summary>
        /// Holds the raw response body, or an exception message when the request failed before a
        /// body was read; starts empty.
        /// </summary>
        public string ResponseFromServer = "";
        /// <summary>
        /// True only when the last call got a success status.
        /// </summary>
        public bool responseSuccess = false;
        #endregion



        /// <summary>
        /// Fetches a user record by GET; auth0UserID is placed in the path unchanged, so an id of
        /// "abc" requests .../Users/abc.
        /// </summary>
        public async Task GetUserAccountInfo(string accountToken, string auth0UserID)
        {
            HttpClient httpClient = new HttpClient();

            try
            {
                string resourceAddress = string.Format("https://accountsapi.example/Users/{0}", auth0UserID);
                // Accept is cleared before JSON is added so only one Accept value is sent; the
                // token travels in an Authorization: Bearer header.
                httpClient.DefaultRequestHeaders.Accept.Clear();
                httpClient.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", accountToken);
                httpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));

                System.Net.Http.HttpResponseMessage wcfResponse = await httpClient.GetAsync(resourceAddress);


                // Both branches read the body, so on an error status the caller still gets the
                // server's own error text rather than an empty string.
                if (wcfResponse.IsSuccessStatusCode)
                {
                    responseSuccess = true;
                    ResponseFromServer = await wcfResponse.Content.ReadAsStringAsync();

                }
                else
                {
                    responseSuccess = false;
                    ResponseFromServer = await wcfResponse.Content.ReadAsStringAsync();
                }
            }
            catch (System.Net.Http.HttpRequestException hre)
            {
                // Connection-level failures such as DNS or refused connections arrive here, and
                // their message replaces any body.
                responseSuccess = false;
                ResponseFromServer = hre.Message;
            }
            catch (Exception e)
            {
                // Any other exception, for example the TaskCanceledException HttpClient raises on
                // timeout, is also reported through the fields instead of being rethrown.
                responseSuccess = false;
                ResponseFromServer = e.Message;
            }
        }

        /// <summary>
        /// Fetches a customer record keyed by the "stripeClientId" value of userDetailsO; a missing
        /// key formats as an empty string, giving a path ending in /Customer/.
        /// </summary>
        public async Task GetProductSubscriptionInfo(string productToken, JObject userDetailsO)
        {
            HttpClient httpClient = new HttpClient();

            try
            {
                string resourceAddress = string.Format("https://productsapi.example/Customer/{0}", userDetailsO["stripeClientId"]);
                httpClient.DefaultRequestHeaders.Accept.Clear();
                httpClient.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", productToken);
                httpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));

                System.Net.Http.HttpResponseMessage wcfResponse = await httpClient.GetAsync(resourceAddress);


                if (wcfResponse.IsSuccessStatusCode)
                {
                    responseSuccess = true;
                    ResponseFromServer = await wcfResponse.Content.ReadAsStringAsync();
                    // Parsing runs after ResponseFromServer is set; a body that is not a JSON
                    // object throws, and the generic catch then replaces the body with the parse
                    // error and sets responseSuccess to false despite the success status.
                    userDetailsO = JObject.Parse(ResponseFromServer);
                }
                else
                {
                    responseSuccess = false;
                    ResponseFromServer = await wcfResponse.Content.ReadAsStringAsync();
                }
            }
            catch (System.Net.Http.HttpRequestException hre)
            {
                responseSuccess = false;
                ResponseFromServer = hre.Message;
            }
            catch (Exception e)
            {
                responseSuccess = false;
                ResponseFromServer = e.Message;
            }
        }


        /// <summary>
        /// Posts a verification request for the user in userDetailsO; only AccountId and
        /// PerformedBy come from the JSON, while product name, service code, subscription id and
        /// payload are fixed.
        /// </summary>
        public async Task SendEVSTransactionExternalRequest(string transactionToken, JObject userDetailsO)
        {
            HttpClient httpClient = new HttpClient();

            try
            {
                string resourceAddress = string.Format("https://transactionsapi.example/ExternalCalls");
                httpClient.DefaultRequestHeaders.Accept.Clear();
                httpClient.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", transactionToken);
                httpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));


                // A missing or non-Guid "accountId" throws here and ends in the generic catch.
                EVSRequestModel eVSRequestModel = new EVSRequestModel()
                {
                    AccountId = new Guid(userDetailsO["accountId"].ToString()),

                    PerformedBy = String.Format("{0} {1}", userDetailsO["firstName"], userDetailsO["lastName"]),
                    ProductName = "Premium 2",
                    ServiceCode = "IF",
                    SubscriptionId = "price_PLACEHOLDER_IF",
                    Payload = "{\"FirstName\":\"JANE\",\"MiddleName\":null,\"LastName\":\"DOE\",\"Generation\":null,\"Ssn\":null,\"Street\":\"100 MAIN STREET\",\"City\":\"SPRINGFIELD\",\"State\":\"NY\",\"ZipCode\":\"12345\",\"DateOfBirth\":null,\"PhoneNumber\":\"5550100000\",\"ReferenceNumber\":\"352753\",\"IpAddress\":\"\",\"SimilarityThreshold\":\"80\",\"CustomerReferenceNumber\":\"00000000-0000-0000-0000-000000000000\",\"SubscriptionId\":\"\",\"Question1Result\":null,\"Question2Result\":null,\"Question3Result\":null,\"PhoneVerification\":\"0\",\"ForceVerificationByCall\":false,\"SendPhoneVerification\":true,\"EmailAddress\":\"jane.doe@mail.example\"}"
                };



                byte[] bytesToSend = Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(eVSRequestModel));
                ByteArrayContent byteContent = new ByteArrayContent(bytesToSend);


                // WebClient.UploadDataTaskAsync throws WebException on an error status, which the
                // generic catch handles; the HttpClient configured above is not what sends the
                // request.
                System.Net.WebClient webClient = new System.Net.WebClient();
                // The JSON media type is declared by hand because the body is handed over as raw
                // bytes.
                webClient.Headers[System.Net.HttpRequestHeader.Authorization] = String.Format("Bearer {0}", transactionToken);
                webClient.Headers[System.Net.HttpRequestHeader.ContentType] = "application/json";
                // UploadDataTaskAsync with no method argument sends a POST. PerformedBy joins the
                // two names with a space, so a firstName of "A" with no lastName gives "A " with a
                // trailing space.
                byte[] response = await webClient.UploadDataTaskAsync("https://transactionsapi.example/ExternalCalls", Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(eVSRequestModel)));
                // The reply is decoded as UTF-8 whatever charset the server declares.
                string responseBody = Encoding.UTF8.GetString(response);


                    // Reached only when UploadDataTaskAsync returned, so true here means the server
                    // answered with a success status.
                    responseSuccess = true;
                    ResponseFromServer = responseBody;

            }

            catch (System.Net.Http.HttpRequestException hre)
            {
                responseSuccess = false;
                ResponseFromServer = hre.Message;
            }
            catch (Exception e)
            {
                responseSuccess = false;
                ResponseFromServer = e.Message;
            }
        }



        /// <summary>
        /// Same POST as SendEVSTransactionExternalRequest but for a licence check: ProductId comes
        /// from pca, and driversLicense is embedded as the Payload string exactly as given.
        /// </summary>
        public async Task SendAAMVATransactionExternalRequest(string transactionToken, JObject userDetailsO, string driversLicense, ProductCallsStatus pca)
        {
            HttpClient httpClient = new HttpClient();

            try
            {
                string resourceAddress = string.Format("https://transactionsapi.example/ExternalCalls");
                httpClient.DefaultRequestHeaders.Accept.Clear();
                httpClient.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", transactionToken);
                httpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));


                // A null pca or userDetailsO, or an accountId that is not a Guid, throws while the
                // model is built, so no request is sent and the generic catch reports it.
                EVSRequestModel eVSRequestModel = new EVSRequestModel()
                {
                    AccountId = new Guid(userDetailsO["accountId"].ToString()),

                    PerformedBy = String.Format("{0} {1}", userDetailsO["firstName"], userDetailsO["lastName"]),
                    
                    ProductName = "DL Check Service",
                    ServiceCode = "AMV", 
                    ProductId = pca.ProductId,
                    SubscriptionId = "price_PLACEHOLDER_AMV",
                    Payload = driversLicense
                };



                byte[] bytesToSend = Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(eVSRequestModel));
                ByteArrayContent byteContent = new ByteArrayContent(bytesToSend);


                System.Net.WebClient webClient = new System.Net.WebClient();
                webClient.Headers[System.Net.HttpRequestHeader.Authorization] = String.Format("Bearer {0}", transactionToken);
                webClient.Headers[System.Net.HttpRequestHeader.ContentType] = "application/json";
                // The model is serialized again for the body; an error status surfaces as a
                // WebException in the generic catch, so the lines below run only after a success
                // reply.
                byte[] response = await webClient.UploadDataTaskAsync("https://transactionsapi.example/ExternalCalls", Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(eVSRequestModel)));
                string responseBody = Encoding.UTF8.GetString(response);


                responseSuccess = true;
                ResponseFromServer = responseBody;

            }

            catch (System.Net.Http.HttpRequestException hre)
            {
                responseSuccess = false;
                ResponseFromServer = hre.Message;
            }
            catch (Exception e)
            {
                responseSuccess = false;
                ResponseFromServer = e.Message;
            }
        }




    }






        /// <summary>
        /// Plain data holder pairing a transaction id with its subscription's call-limit data.
        /// </summary>
        public class ServiceCallResponse
    {
        public Guid TransactionId { get; set; }

        public ServiceSubscriptionData ServiceSubscriptionData { get; set; }


    }

    /// <summary>
    /// Call-limit values; the account and user limits are nullable so an absent value stays
    /// distinct from zero, while maxAllowedCalls defaults to 0.
    /// </summary>
    public class ServiceSubscriptionData
    {
        public int maxAllowedCalls { get; set; }
        public bool maxAllowedCallsExceeded { get; set; }
        public int? accountMaxAllowedCalls { get; set; }
        public int? userMaxAllowedCalls { get; set; }
     


    }

}
