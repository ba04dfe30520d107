/*
 * Sends identity data to a remote validation service over HTTPS and turns each reply into an
 * object the caller can inspect, since every method catches all exceptions itself. Four methods
 * return ValidationResponse: two post raw barcode text and two post a DriversLicense serialized to
 * JSON, and each pair differs only in the endpoint path. A fifth posts barcode text and returns a
 * TorriRelSendObject. Every call builds its own HttpClient, attaches the bearer key given to the
 * constructor, posts once and reads the body; failures are folded into the returned object rather
 * than thrown.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace AamvaHandler
{
    public class AamvaRequest
    {
        /// <summary>
        /// Bearer token put in the Authorization header of every request; only the constructor sets
        /// it.
        /// </summary>
        private string APIKEY = "";

        public AamvaRequest(string key)
        {
            APIKEY = key;
        }

        /// <summary>
        /// Posts barcodeContent as UTF-8 text/plain and maps the reply. A success status returns
        /// whatever the body deserializes to; a failure status returns the parsed body or, when
        /// that is null, a fallback such as "Not Successful - BadRequest"; a thrown exception
        /// returns a response with SuccessfulRequest false and the exception message after "Not
        /// Successful - ". The catch blocks here leave Errors empty.
        /// </summary>
        public async Task<ValidationResponse> RequestValidationWithRawData(string barcodeContent)
        {
            string responseString = "";
            ValidationResponse validationResponse = new ValidationResponse();

            // A new client per call, so the default headers set below belong to this client alone
            // and concurrent calls do not see each other's headers.
            HttpClient client = new HttpClient();
            try
            {
                string uri = "https://verify-service.example/api/TorriRelWebApp/ReceiveRawData";
                
                // Clearing first leaves exactly one Accept value, application/json, on the client.
                client.DefaultRequestHeaders.Accept.Clear();
                client.DefaultRequestHeaders.Authorization =
                    new AuthenticationHeaderValue("Bearer", APIKEY);
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                HttpResponseMessage request = await client.PostAsync(uri, new StringContent(barcodeContent, Encoding.UTF8, "text/plain"));
                if (request.IsSuccessStatusCode)
                {
                    responseString = await request.Content.ReadAsStringAsync();
                    // This branch has no null fallback: an empty success body deserializes to
                    // null, and the caller receives that null.
                    validationResponse = JsonConvert.DeserializeObject<ValidationResponse>(responseString);
                    return validationResponse;
                }
                else
                {
                    responseString = await request.Content.ReadAsStringAsync();
                    // An error-status body is still parsed as a ValidationResponse; the ??
                    // fallback covers an empty body, and StatusCode prints as its enum name, so a
                    // 404 gives "Not Successful - NotFound".
                    validationResponse = JsonConvert.DeserializeObject<ValidationResponse>(responseString)
                        ?? new ValidationResponse { SuccessfulRequest = false, ResponseMessage = "Not Successful - " + request.StatusCode };
                    return validationResponse;
                }
            }
            catch (HttpRequestException httpRequestException)
            {
                // Reached on transport failures such as an unreachable host; the response built at
                // the top is reused, so its other members keep their defaults.
                responseString = httpRequestException.Message;
                validationResponse.SuccessfulRequest = false;
                validationResponse.ResponseMessage = "Not Successful - " + responseString;
                return validationResponse;
            }
            catch (Exception e)
            {
                // Catches everything else, including a JsonReaderException when a body is not
                // valid JSON and the cancellation raised when the client's default timeout
                // elapses.
                responseString = e.Message;
                validationResponse.SuccessfulRequest = false;
                validationResponse.ResponseMessage = "Not Successful - " + responseString;
                return validationResponse;
            }
        }

        /// <summary>
        /// Same steps as RequestValidationWithRawData, aimed at the ReceiveRawDataSpoof path; a
        /// change to one usually belongs in both.
        /// </summary>
        public async Task<ValidationResponse> RequestValidationWithRawDataSpoof(string barcodeContent)
        {
            string responseString = "";
            ValidationResponse validationResponse = new ValidationResponse();

            HttpClient client = new HttpClient();
            try
            {
                string uri = "https://verify-service.example/api/TorriRelWebApp/ReceiveRawDataSpoof";

                client.DefaultRequestHeaders.Accept.Clear();
                client.DefaultRequestHeaders.Authorization =
                    new AuthenticationHeaderValue("Bearer", APIKEY);
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                HttpResponseMessage request = await client.PostAsync(uri, new StringContent(barcodeContent, Encoding.UTF8, "text/plain"));
                if (request.IsSuccessStatusCode)
                {
                    responseString = await request.Content.ReadAsStringAsync();
                    validationResponse = JsonConvert.DeserializeObject<ValidationResponse>(responseString);
                    return validationResponse;
                }
                else
                {
                    responseString = await request.Content.ReadAsStringAsync();
                    validationResponse = JsonConvert.DeserializeObject<ValidationResponse>(responseString)
                        ?? new ValidationResponse { SuccessfulRequest = false, ResponseMessage = "Not Successful - " + request.StatusCode };
                    return validationResponse;
                }
            }
            catch (HttpRequestException httpRequestException)
            {
                responseString = httpRequestException.Message;
                validationResponse.SuccessfulRequest = false;
                validationResponse.ResponseMessage = "Not Successful - " + responseString;
                return validationResponse;
            }
            catch (Exception e)
            {
                responseString = e.Message;
                validationResponse.SuccessfulRequest = false;
                validationResponse.ResponseMessage = "Not Successful - " + responseString;
                return validationResponse;
            }
        }

        /// <summary>
        /// Serializes driversLicense with Newtonsoft, so each property name becomes a JSON key, and
        /// posts it. Reply handling matches the raw-data method, except that both catch blocks also
        /// add the exception message to Errors.
        /// </summary>
        public async Task<ValidationResponse> RequestValidationWithDriversLicense(DriversLicense driversLicense)
        {
            string responseString = "";
            ValidationResponse validationResponse = new ValidationResponse();

            HttpClient client = new HttpClient();
            try
            {
                string uri = "https://verify-service.example/api/TorriRelWebApp/ReceiveDriversLicenseData";
                
                client.DefaultRequestHeaders.Accept.Clear();
                client.DefaultRequestHeaders.Authorization =
                    new AuthenticationHeaderValue("Bearer", APIKEY);
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                // A null driversLicense serializes to the text null and is still posted.
                string json = JsonConvert.SerializeObject(driversLicense);

                // StringContent built from a string alone sends UTF-8 with a text/plain content
                // type, so this JSON body is not labelled application/json.
                HttpResponseMessage request = await client.PostAsync(uri, new StringContent(json));
                if (request.IsSuccessStatusCode)
                {
                    responseString = await request.Content.ReadAsStringAsync();
                    validationResponse = JsonConvert.DeserializeObject<ValidationResponse>(responseString);
                    return validationResponse;
                }
                else
                {
                    responseString = await request.Content.ReadAsStringAsync();
                    validationResponse = JsonConvert.DeserializeObject<ValidationResponse>(responseString)
                        ?? new ValidationResponse { SuccessfulRequest = false, ResponseMessage = "Not Successful - " + request.StatusCode };
                    return validationResponse;
                }
            }
            catch (HttpRequestException httpRequestException)
            {
                responseString = httpRequestException.Message;
                validationResponse.SuccessfulRequest = false;
                validationResponse.ResponseMessage = "Not Successful - " + responseString;
                // ValidationResponse initializes Errors itself, so Add needs no null check on this
                // locally created object.
                validationResponse.Errors.Add(httpRequestException.Message);
                return validationResponse;
            }
            catch (Exception e)
            {
                responseString = e.Message;
                validationResponse.SuccessfulRequest = false;
                validationResponse.ResponseMessage = "Not Successful - " + responseString;
                validationResponse.Errors.Add(e.Message);
                return validationResponse;
            }
        }

        /// <summary>
        /// Identical to RequestValidationWithDriversLicense except that it posts to the
        /// ReceiveDriversLicenseDataSpoof path.
        /// </summary>
        public async Task<ValidationResponse> RequestValidationWithDriversLicenseSpoof(DriversLicense driversLicense)
        {
            string responseString = "";
            ValidationResponse validationResponse = new ValidationResponse();

            HttpClient client = new HttpClient();
            try
            {
                string uri = "https://verify-service.example/api/TorriRelWebApp/ReceiveDriversLicenseDataSpoof";
                
                client.DefaultRequestHeaders.Accept.Clear();
                client.DefaultRequestHeaders.Authorization =
                    new AuthenticationHeaderValue("Bearer", APIKEY);
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                string json = JsonConvert.SerializeObject(driversLicense);

                HttpResponseMessage request = await client.PostAsync(uri, new StringContent(json));
                if (request.IsSuccessStatusCode)
                {
                    responseString = await request.Content.ReadAsStringAsync();
                    validationResponse = JsonConvert.DeserializeObject<ValidationResponse>(responseString);
                    return validationResponse;
                }
                else
                {
                    responseString = await request.Content.ReadAsStringAsync();
                    validationResponse = JsonConvert.DeserializeObject<ValidationResponse>(responseString)
                        ?? new ValidationResponse { SuccessfulRequest = false, ResponseMessage = "Not Successful - " + request.StatusCode };
                    return validationResponse;
                }
            }
            catch (HttpRequestException httpRequestException)
            {
                responseString = httpRequestException.Message;
                validationResponse.SuccessfulRequest = false;
                validationResponse.ResponseMessage = "Not Successful - " + responseString;
                validationResponse.Errors.Add(httpRequestException.Message);
                return validationResponse;
            }
            catch (Exception e)
            {
                responseString = e.Message;
                validationResponse.SuccessfulRequest = false;
                validationResponse.ResponseMessage = "Not Successful - " + responseString;
                validationResponse.Errors.Add(e.Message);
                return validationResponse;
            }
        }
        
        /// <summary>
        /// Posts barcode text to the ReceiveData path and expects a TorriRelSendObject back. A
        /// failure leaves no message: on an error status with an empty body, or on any exception,
        /// the caller gets the default-constructed object, whose id_scan and aamva_check_result
        /// exist but are unfilled.
        /// </summary>
        public async Task<TorriRelSendObject> RequestValidationForTorriRel(string barcodeContent)
        {
            string responseString = "";
            TorriRelSendObject validationResponse = new TorriRelSendObject();

            HttpClient client = new HttpClient();
            try
            {
                string uri = "https://verify-service.example/api/TorriRelWebApp/ReceiveData";
                client.DefaultRequestHeaders.Accept.Clear();
                client.DefaultRequestHeaders.Authorization =
                    new AuthenticationHeaderValue("Bearer", APIKEY);
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                HttpResponseMessage request = await client.PostAsync(uri, new StringContent(barcodeContent, Encoding.UTF8, "text/plain"));
                if (request.IsSuccessStatusCode)
                {
                    responseString = await request.Content.ReadAsStringAsync();
                    validationResponse = JsonConvert.DeserializeObject<TorriRelSendObject>(responseString);
                    return validationResponse;
                }
                else
                {
                    responseString = await request.Content.ReadAsStringAsync();
                    // Falls back to the object created at the top, not to null, so on this branch
                    // callers can read its child objects without a null check.
                    validationResponse = JsonConvert.DeserializeObject<TorriRelSendObject>(responseString) ?? validationResponse;
                    return validationResponse;
                }
            }
            catch (HttpRequestException)
            {
                return validationResponse;
            }
            catch (Exception e)
            {
                responseString = e.Message;
                return validationResponse;
            }
        }
    }
}
