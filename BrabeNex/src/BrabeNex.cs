using Newtonsoft.Json;
using System;
using System.Text;
using System.Threading.Tasks;
using System.Net.Http;
using System.Net;

namespace BrabeNex
{
    /// <summary>
    /// Client for the ID verification service; every call returns a TestedID, or null on any
    /// failure, since all exceptions are caught and discarded.
    /// </summary>
    public class BrabeNex
    {
        public string API_Key { get; set; }

        public BrabeNex(string apikey)
        {
            API_Key = apikey;
        }

        public async Task<TestedID> RunTest(string rawData)
        {
            // A new HttpClient per call, never disposed, so each call opens its own connections.
            HttpClient client = new HttpClient();

            try
            {
                // One second covers the whole request including reading the response; on expiry
                // HttpClient throws TaskCanceledException, which the general catch turns into
                // null.
                client.Timeout = new TimeSpan(0, 0, 1); //set Timeout for async to 1 second
                string url = "https://verification-service.example/api/TorriRelTestApp/ReviewIDInfo"; //url of API
                // Accept is cleared before adding JSON so the header holds only one media type.
                client.DefaultRequestHeaders.Accept.Clear(); //clear default request headers
                client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", API_Key); //client method to send API key
                client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                // The raw card data is sent as plain UTF-8 text, not JSON; only the response is
                // JSON.
                HttpResponseMessage response = await client.PostAsync(url, new StringContent(rawData, Encoding.UTF8, "text/plain")); //post with timeout

                if (response.IsSuccessStatusCode)
                {
                    // Unlike the sync versions, a successful response is returned even when
                    // CustomerID is empty, and null JSON yields null.
                    return JsonConvert.DeserializeObject<TestedID>(await response.Content.ReadAsStringAsync()); //convert response to TestedID object and return
                }
                else
                {
                    // The error body is read but not returned, so callers cannot tell a rejected
                    // key from a server error.
                    string test = await response.Content.ReadAsStringAsync();
                    return null;
                }
            }
            catch (HttpRequestException e)
            {
                string error = e.Message;
                return null;
            }
            catch (Exception e)
            {
                string error = e.Message;
                return null;
            }
        }

        /// <summary>
        /// Synchronous variant with a five-second timeout; it blocks the calling thread.
        /// </summary>
        public TestedID RunTestSync(string rawData)
        {
            WebClientWithTimeout wc = new WebClientWithTimeout();

            try
            {
                string url = "https://verification-service.example/api/TorriRelTestApp/ReviewIDInfo"; //API url
                wc.Headers.Add(HttpRequestHeader.Authorization, "Bearer " + API_Key); 
                wc.Headers[HttpRequestHeader.ContentType] = "text/plain";
                wc.Encoding = Encoding.UTF8;
                // Overrides the 10000 ms default of WebClientWithTimeout; applied per request in
                // GetWebRequest.
                wc.Timeout = 5000;
                // WebClient throws WebException on non-success status or timeout, not
                // HttpRequestException, so the general catch handles those.
                string response = wc.UploadString(url, rawData); 

                if (!String.IsNullOrEmpty(response)) //response should not be null or empty string
                {
                    TestedID test = JsonConvert.DeserializeObject<TestedID>(response); //convert response to TestedID object
                    // An empty or missing CustomerID is treated as an unverified card and reported
                    // the same way as a transport failure.
                    if (test != null && !String.IsNullOrEmpty(test.CustomerID)) //card information was verified due to CustomerID being found
                    {
                        return test;
                    }
                    else //card information was not verified
                    {
                        return null;
                    }
                }
                else //response was empty or null
                {
                    return null;
                }
            }
            catch (HttpRequestException e) //API access exceptions
            {
                string error = e.Message;
                return null;
            }
            catch (Exception e) //general exceptions
            {
                string error = e.Message;
                return null;
            }
        }

        /// <summary>
        /// Same as RunTestSync, but also sends the device identifier as a custom header; a null
        /// identifier makes Headers.Add throw, which returns null.
        /// </summary>
        public TestedID RunTestSync(string rawData, string deviceIdentifier)
        {
            WebClientWithTimeout wc = new WebClientWithTimeout();

            try
            {
                string url = "https://verification-service.example/api/TorriRelTestApp/ReviewIDInfo"; //API url
                wc.Headers.Add(HttpRequestHeader.Authorization, "Bearer " + API_Key);
                wc.Headers.Add("DeviceIdentifier", deviceIdentifier);
                wc.Headers[HttpRequestHeader.ContentType] = "text/plain";
                wc.Encoding = Encoding.UTF8;
                wc.Timeout = 5000;
                string response = wc.UploadString(url, rawData);

                if (!String.IsNullOrEmpty(response)) //response should not be null or empty string
                {
                    TestedID test = JsonConvert.DeserializeObject<TestedID>(response); //convert response to TestedID object
                    if (test != null && !String.IsNullOrEmpty(test.CustomerID)) //card information was verified due to CustomerID being found
                    {
                        return test;
                    }
                    else //card information was not verified
                    {
                        return null;
                    }
                }
                else //response was empty or null
                {
                    return null;
                }
            }
            catch (HttpRequestException e) //API access exceptions
            {
                string error = e.Message;
                return null;
            }
            catch (Exception e) //general exceptions
            {
                string error = e.Message;
                return null;
            }
        }
    }
}
