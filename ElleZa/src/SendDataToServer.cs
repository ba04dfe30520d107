/*
 * Serializes app records into JSON and posts them to a web API, recording each call's outcome on
 * the instance so callers can read it afterwards. It also stages outgoing records in a local
 * database and deletes them again. Most network methods build the address from serverLocation plus
 * a fixed path, wrap the payload with a LoginInfo built from the stored username, password and
 * device serial, and serialize it with JsonSerializer. Each then sets responseSuccess and usually
 * ResponseFromServer. A caller should await one call and read both fields before starting the next
 * on the same instance. The Db methods insert staged rows through HomeActivity.dbConnection, and
 * the DbRemove methods delete them by the same key columns the object carries.
 */
using System;

using Android.Graphics;
using Android.OS;

using AndroidX.Core.Content;

using Firebase.Iid;

using Java.IO;

using Newtonsoft.Json;

using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;


namespace ElleZa
{
    /// <summary>
    /// Holds the connection settings and device serial, plus the result of the most recent request.
    /// responseSuccess and ResponseFromServer are plain instance fields shared by every method, so
    /// two requests running at once on one instance overwrite each other's results. The last one to
    /// finish decides what the caller sees.
    /// </summary>
    public class SendDataToServer
    {
        /// <summary>
        /// Prefix for every ScanAPI address. It is joined to a path by plain string concatenation
        /// with no check, so a trailing slash here produces a doubled slash. When it is left at ""
        /// the address is only the relative path. An HttpClient with no BaseAddress cannot send
        /// that, and the resulting exception is caught like any other failure.
        /// </summary>
        public string serverLocation = "";
        /// <summary>
        /// Copied into every LoginInfo the ScanAPI methods build. Changing this field after
        /// construction affects all later requests.
        /// </summary>
        public string username = "";
        public string password = "";
        /// <summary>
        /// After a call this holds the response body as text, whether the status was success or
        /// not. Some catch blocks put the exception message here. Others only log it, which leaves
        /// the text from an earlier call on this instance in place.
        /// </summary>
        public string ResponseFromServer = "";
        /// <summary>
        /// True only when the last request got a 2xx status. A status outside that range or any
        /// caught exception sets it to false.
        /// </summary>
        public bool responseSuccess = false;
        /// <summary>
        /// Sent as the third LoginInfo argument with every ScanAPI request. It stays "" when the
        /// parameterless constructor is used.
        /// </summary>
        public string serialNumber = "";

        /// <summary>
        /// Leaves serverLocation, the credentials and serialNumber at "", so a request from this
        /// instance uses a relative address and empty login values.
        /// </summary>
        public SendDataToServer()
        {

        }

        /// <summary>
        /// Stores the server prefix and credentials and reads the device serial once. That serial
        /// is reused for every request this instance makes. Nothing here is wrapped in try, so an
        /// exception from reading the serial propagates to whoever constructs the object.
        /// </summary>
        public SendDataToServer(string loc, string u, string p)
        {
            serverLocation = loc;
            username = u;
            password = p;

            
            // On SDK 26 and below the serial comes from the Build.Serial field. Above that it
            // comes from Build.GetSerial(). For example, a device on SDK 26 takes the first branch
            // and one on SDK 29 takes the second.
            if (((int)Build.VERSION.SdkInt) <= 26)
            {
                serialNumber = Build.Serial;
            }
            else
            {
                serialNumber = Build.GetSerial();
            }
            

        }

        
        public static string thisThing = "<THIS_THING_SECRET>";
        
        /// <summary>
        /// Sends a scan and its status together in one request. Both objects go into one wrapper
        /// with the login, so the server gets them as a single body. Unlike the logging variants
        /// below, a failure message is written to ResponseFromServer, so the caller can display it.
        /// </summary>
        public async Task HandleScanData(ScansToServer customer, CustStatusToServer custStatus)
        {
            try
            {
                // A new handler and client are made for every call, so no connection or header
                // state carries over between requests.
                System.Net.Http.HttpClientHandler hch = new System.Net.Http.HttpClientHandler();
                // Accepts a server certificate only when the platform reports no policy errors,
                // which matches the default validation outcome.
                hch.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
                // Passing false means disposing the client at the end of the using block does not
                // dispose this handler.
                using (System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(hch, false))
                {
                    // Fifteen seconds for the whole request. A timeout surfaces as a
                    // TaskCanceledException rather than an HttpRequestException, so the general
                    // catch below handles it.
                    httpClient.Timeout = new TimeSpan(0, 0, 15);
                    string resourceAddress = serverLocation + @"/api/ScanAPI/HandleScan";

                    HandleScanSendObject sso = new HandleScanSendObject();
                    sso.customer = customer;
                    sso.custStatus = custStatus;
                    sso.loginInfo = new LoginInfo(username, password, serialNumber, "");
                    // StringContent without a media type is sent as text/plain in UTF-8. The
                    // endpoint must therefore read the raw body rather than rely on a JSON content
                    // type.
                    string postBody = JsonSerializer(sso);
                    System.Net.Http.HttpResponseMessage wcfResponse = await httpClient.PostAsync(resourceAddress, new System.Net.Http.StringContent(postBody));

                    

                    // The body is read on both branches, so a server error page or message ends up
                    // in ResponseFromServer just like a normal reply.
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
            }
            catch (System.Net.Http.HttpRequestException hre)
            {
                // Connection-level failures, such as an unreachable host or a failed TLS
                // handshake, land here. The exception message becomes the response text.
                responseSuccess = false;
                ResponseFromServer = hre.Message;
            }
            catch (Exception e)
            {
                // Catches timeouts, a relative address from an empty serverLocation, and
                // serialization failures such as a null argument.
                responseSuccess = false;
                ResponseFromServer = e.Message;
            }
        }

        /// <summary>
        /// Posts one scanned customer record, wrapped with the login, to the customer insert
        /// endpoint. On a caught exception it only logs and clears responseSuccess. The result can
        /// then be matched against a row staged by DbAddTempScanToServer before removing it.
        /// </summary>
        public async Task SendCustomerData(ScansToServer customer)
        {
            try
            {
                System.Net.Http.HttpClientHandler hch = new System.Net.Http.HttpClientHandler();
                hch.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
                using (System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(hch, false))
                {
                    httpClient.Timeout = new TimeSpan(0, 0, 15);
                    string resourceAddress = serverLocation + @"/api/ScanAPI/InsertCustomer";

                    ScanSendObject sso = new ScanSendObject();
                    sso.customer = customer;
                    sso.loginInfo = new LoginInfo(username, password, serialNumber, "");
                    string postBody = JsonSerializer(sso);
                    System.Net.Http.HttpResponseMessage wcfResponse = await httpClient.PostAsync(resourceAddress, new System.Net.Http.StringContent(postBody));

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
            }
            catch (System.Net.Http.HttpRequestException hre)
            {
                // The exception message serves as both the log tag and the log text.
                // ResponseFromServer is left untouched, so callers must test responseSuccess
                // rather than the text.
                Android.Util.Log.Error(hre.Message, hre.Message.ToString());
                responseSuccess = false;
            }
            catch (Exception e)
            {
                Android.Util.Log.Error(e.Message, e.Message.ToString());
                responseSuccess = false;
            }
        }

        /// <summary>
        /// Posts the whole list in a single request, so one status decides success for every record
        /// in it. An empty list is still serialized and sent. The result says nothing about
        /// individual records.
        /// </summary>
        public async Task SendMultipleCustomerData(List<ScansToServer> customers)
        {
            try
            {
                System.Net.Http.HttpClientHandler hch = new System.Net.Http.HttpClientHandler();
                hch.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
                using (System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(hch, false))
                {
                    httpClient.Timeout = new TimeSpan(0, 0, 15);
                    string resourceAddress = serverLocation + @"/api/ScanAPI/InsertMultipleCustomers";

                    MultipleScansSendObject sso = new MultipleScansSendObject();
                    sso.customers = customers;
                    sso.loginInfo = new LoginInfo(username, password, serialNumber, "");
                    string postBody = JsonSerializer(sso);
                    System.Net.Http.HttpResponseMessage wcfResponse = await httpClient.PostAsync(resourceAddress, new System.Net.Http.StringContent(postBody));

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
            }
            catch (System.Net.Http.HttpRequestException hre)
            {
                Android.Util.Log.Error(hre.Message, hre.Message.ToString());
                responseSuccess = false;
            }
            catch (System.Net.WebException hre)
            {
                // WebException gets its own catch but is handled exactly like the other cases. It
                // is logged and responseSuccess is cleared.
                Android.Util.Log.Error(hre.Message, hre.Message.ToString());
                responseSuccess = false;
            }
            catch (Exception e)
            {
                Android.Util.Log.Error(e.Message, e.Message.ToString());
                responseSuccess = false;
            }
        }

        /// <summary>
        /// Posts one customer status record with the login. It pairs with
        /// DbAddTempCustStatusToServer and DbRemoveTempCustStatusInServer for staging and clean-up.
        /// </summary>
        public async Task SendCustStatusData(CustStatusToServer custStatus)
        {
            try
            {
                System.Net.Http.HttpClientHandler hch = new System.Net.Http.HttpClientHandler();
                hch.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
                using (System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(hch, false))
                {
                    httpClient.Timeout = new TimeSpan(0, 0, 15);
                    string resourceAddress = serverLocation + @"/api/ScanAPI/InsertCustStatus";

                    CustStatusSendObject csso = new CustStatusSendObject();
                    csso.custStatus = custStatus;
                    csso.loginInfo = new LoginInfo(username, password, serialNumber, "");
                    string postBody = JsonSerializer(csso);
                    System.Net.Http.HttpResponseMessage wcfResponse = await httpClient.PostAsync(resourceAddress, new System.Net.Http.StringContent(postBody));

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
            }
            catch (System.Net.Http.HttpRequestException hre)
            {
                Android.Util.Log.Error(hre.Message, hre.Message.ToString());
                responseSuccess = false;
            }
            catch (Exception e)
            {
                Android.Util.Log.Error(e.Message, e.Message.ToString());
                responseSuccess = false;
            }
        }

        /// <summary>
        /// Batch form of SendCustStatusData. All statuses go in one body, and one status covers the
        /// whole list.
        /// </summary>
        public async Task SendMultipleCustStatusesData(List<CustStatusToServer> custStatuses)
        {
            try
            {
                System.Net.Http.HttpClientHandler hch = new System.Net.Http.HttpClientHandler();
                hch.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
                using (System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(hch, false))
                {
                    httpClient.Timeout = new TimeSpan(0, 0, 15);
                    string resourceAddress = serverLocation + @"/api/ScanAPI/InsertMultipleCustStatuses";

                    MultipleCustStatusesSendObject csso = new MultipleCustStatusesSendObject();
                    csso.custStatuses = custStatuses;
                    csso.loginInfo = new LoginInfo(username, password, serialNumber, "");
                    string postBody = JsonSerializer(csso);
                    System.Net.Http.HttpResponseMessage wcfResponse = await httpClient.PostAsync(resourceAddress, new System.Net.Http.StringContent(postBody));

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
            }
            catch (System.Net.Http.HttpRequestException hre)
            {
                Android.Util.Log.Error(hre.Message, hre.Message.ToString());
                responseSuccess = false;
            }
            catch (Exception e)
            {
                Android.Util.Log.Error(e.Message, e.Message.ToString());
                responseSuccess = false;
            }
        }

        /// <summary>
        /// Posts a tag with the login to the insert endpoint. Four methods share TagSendObject and
        /// this exact body shape; they differ only in the endpoint path.
        /// </summary>
        public async Task SendTagData(TagsToServer tag)
        {
            try
            {
                System.Net.Http.HttpClientHandler hch = new System.Net.Http.HttpClientHandler();
                hch.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
                using (System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(hch, false))
                {
                    httpClient.Timeout = new TimeSpan(0, 0, 15);
                    string resourceAddress = serverLocation + @"/api/ScanAPI/InsertTag";

                    TagSendObject tso = new TagSendObject();
                    tso.tag = tag;
                    tso.loginInfo = new LoginInfo(username, password, serialNumber, "");
                    string postBody = JsonSerializer(tso);
                    System.Net.Http.HttpResponseMessage wcfResponse = await httpClient.PostAsync(resourceAddress, new System.Net.Http.StringContent(postBody));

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
            }
            catch (System.Net.Http.HttpRequestException hre)
            {
                Android.Util.Log.Error(hre.Message, hre.Message.ToString());
                responseSuccess = false;
            }
            catch (Exception e)
            {
                Android.Util.Log.Error(e.Message, e.Message.ToString());
                responseSuccess = false;
            }
        }

        /// <summary>
        /// Same body as SendTagData, sent to the tag data request path. Whatever the server returns
        /// is left as raw text in ResponseFromServer for the caller to parse.
        /// </summary>
        public async Task RequestTagData(TagsToServer tag)
        {
            try
            {
                System.Net.Http.HttpClientHandler hch = new System.Net.Http.HttpClientHandler();
                hch.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
                using (System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(hch, false))
                {
                    httpClient.Timeout = new TimeSpan(0, 0, 15);
                    string resourceAddress = serverLocation + @"/api/ScanAPI/RequestTagData";

                    TagSendObject tso = new TagSendObject();
                    tso.tag = tag;
                    tso.loginInfo = new LoginInfo(username, password, serialNumber, "");
                    string postBody = JsonSerializer(tso);
                    System.Net.Http.HttpResponseMessage wcfResponse = await httpClient.PostAsync(resourceAddress, new System.Net.Http.StringContent(postBody));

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
            }
            catch (System.Net.Http.HttpRequestException hre)
            {
                Android.Util.Log.Error(hre.Message, hre.Message.ToString());
                responseSuccess = false;
            }
            catch (Exception e)
            {
                Android.Util.Log.Error(e.Message, e.Message.ToString());
                responseSuccess = false;
            }
        }

        /// <summary>
        /// Sends the tag wrapper to the last-name lookup path. The method does not read the tag's
        /// fields itself; the server decides which of them it uses.
        /// </summary>
        public async Task RequestTagsByLastName(TagsToServer tag)
        {
            try
            {
                System.Net.Http.HttpClientHandler hch = new System.Net.Http.HttpClientHandler();
                hch.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
                using (System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(hch, false))
                {
                    httpClient.Timeout = new TimeSpan(0, 0, 15);
                    string resourceAddress = serverLocation + @"/api/ScanAPI/TagsByLastName";

                    TagSendObject tso = new TagSendObject();
                    tso.tag = tag;
                    tso.loginInfo = new LoginInfo(username, password, serialNumber, "");
                    string postBody = JsonSerializer(tso);
                    System.Net.Http.HttpResponseMessage wcfResponse = await httpClient.PostAsync(resourceAddress, new System.Net.Http.StringContent(postBody));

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
            }
            catch (System.Net.Http.HttpRequestException hre)
            {
                Android.Util.Log.Error(hre.Message, hre.Message.ToString());
                responseSuccess = false;
            }
            catch (Exception e)
            {
                Android.Util.Log.Error(e.Message, e.Message.ToString());
                responseSuccess = false;
            }
        }

        /// <summary>
        /// Sends the tag wrapper to the clear path. It does not touch the local TagsToServer table,
        /// so any staged row must still be removed with DbRemoveTempTagsToServer.
        /// </summary>
        public async Task ClearTagData(TagsToServer tag)
        {
            try
            {
                System.Net.Http.HttpClientHandler hch = new System.Net.Http.HttpClientHandler();
                hch.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
                using (System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(hch, false))
                {
                    httpClient.Timeout = new TimeSpan(0, 0, 15);
                    string resourceAddress = serverLocation + @"/api/ScanAPI/ClearTag";

                    TagSendObject tso = new TagSendObject();
                    tso.tag = tag;
                    tso.loginInfo = new LoginInfo(username, password, serialNumber, "");
                    string postBody = JsonSerializer(tso);
                    System.Net.Http.HttpResponseMessage wcfResponse = await httpClient.PostAsync(resourceAddress, new System.Net.Http.StringContent(postBody));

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
            }
            catch (System.Net.Http.HttpRequestException hre)
            {
                Android.Util.Log.Error(hre.Message, hre.Message.ToString());
                responseSuccess = false;
            }
            catch (Exception e)
            {
                Android.Util.Log.Error(e.Message, e.Message.ToString());
                responseSuccess = false;
            }
        }

        /// <summary>
        /// Posts a phone and email record wrapped with the login to the insert path.
        /// </summary>
        public async Task SendPhoneEmailData(PhoneEmailToServer pets)
        {
            try
            {
                System.Net.Http.HttpClientHandler hch = new System.Net.Http.HttpClientHandler();
                hch.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
                using (System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(hch, false))
                {
                    httpClient.Timeout = new TimeSpan(0, 0, 15);
                    string resourceAddress = serverLocation + @"/api/ScanAPI/InsertPhoneEmail";

                    PhoneEmailSendObject peso = new PhoneEmailSendObject();
                    peso.phoneEmailObject = pets;
                    peso.loginInfo = new LoginInfo(username, password, serialNumber, "");
                    string postBody = JsonSerializer(peso);
                    System.Net.Http.HttpResponseMessage wcfResponse = await httpClient.PostAsync(resourceAddress, new System.Net.Http.StringContent(postBody));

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
            }
            catch (System.Net.Http.HttpRequestException hre)
            {
                Android.Util.Log.Error(hre.Message, hre.Message.ToString());
                responseSuccess = false;
            }
            catch (Exception e)
            {
                Android.Util.Log.Error(e.Message, e.Message.ToString());
                responseSuccess = false;
            }
        }

        /// <summary>
        /// Sends the same wrapper shape as SendPhoneEmailData to the retrieval path. The reply
        /// stays as text in ResponseFromServer.
        /// </summary>
        public async Task RetreivePhoneEmailData(PhoneEmailToServer pets)
        {
            try
            {
                System.Net.Http.HttpClientHandler hch = new System.Net.Http.HttpClientHandler();
                hch.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
                using (System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(hch, false))
                {
                    httpClient.Timeout = new TimeSpan(0, 0, 15);
                    string resourceAddress = serverLocation + @"/api/ScanAPI/RetreivePhoneEmail";

                    PhoneEmailSendObject peso = new PhoneEmailSendObject();
                    peso.phoneEmailObject = pets;
                    peso.loginInfo = new LoginInfo(username, password, serialNumber, "");
                    string postBody = JsonSerializer(peso);
                    System.Net.Http.HttpResponseMessage wcfResponse = await httpClient.PostAsync(resourceAddress, new System.Net.Http.StringContent(postBody));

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
            }
            catch (System.Net.Http.HttpRequestException hre)
            {
                Android.Util.Log.Error(hre.Message, hre.Message.ToString());
                responseSuccess = false;
            }
            catch (Exception e)
            {
                Android.Util.Log.Error(e.Message, e.Message.ToString());
                responseSuccess = false;
            }
        }

        /// <summary>
        /// The body is the bare LoginInfo rather than a wrapper object, because this request
        /// carries no other data.
        /// </summary>
        public async Task GetTagCodes()
        {
            try
            {
                System.Net.Http.HttpClientHandler hch = new System.Net.Http.HttpClientHandler();
                hch.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
                using (System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(hch, false))
                {
                    httpClient.Timeout = new TimeSpan(0, 0, 15);
                    string resourceAddress = serverLocation + @"/api/ScanAPI/GetTagCodes";

                    // The empty fourth argument is what every method except CheckLogin passes
                    // here.
                    LoginInfo loginInfo = new LoginInfo(username, password, serialNumber, "");

                    string postBody = JsonSerializer(loginInfo);
                    System.Net.Http.HttpResponseMessage wcfResponse = await httpClient.PostAsync(resourceAddress, new System.Net.Http.StringContent(postBody));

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
            }
            catch (System.Net.Http.HttpRequestException hre)
            {
                Android.Util.Log.Error(hre.Message, hre.Message.ToString());
                responseSuccess = false;
            }
            catch (Exception e)
            {
                Android.Util.Log.Error(e.Message, e.Message.ToString());
                responseSuccess = false;
            }
        }


        /// <summary>
        /// Verifies the stored credentials and serial. This is the only method that fills the
        /// fourth LoginInfo value with the device's Firebase instance ID token. Exception messages
        /// go into ResponseFromServer, so a login screen can show why the check failed.
        /// </summary>
        public async Task CheckLogin()
        {
            try
            {
                System.Net.Http.HttpClientHandler hch = new System.Net.Http.HttpClientHandler();
                hch.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
                using(System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(hch, false))
                {
                    httpClient.Timeout = new TimeSpan(0, 0, 15);
                    string resourceAddress = serverLocation + @"/api/ScanAPI/VerifyLogin";

                    LoginInfo loginInfo = new LoginInfo(username, password, serialNumber, FirebaseInstanceId.Instance.Token);

                    string postBody = JsonSerializer(loginInfo);
                    System.Net.Http.HttpResponseMessage wcfResponse = await httpClient.PostAsync(resourceAddress, new System.Net.Http.StringContent(postBody));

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
            }
            catch(System.Net.Http.HttpRequestException hre)
            {
                responseSuccess = false;
                ResponseFromServer = hre.Message;
            }
            catch(Exception e)
            {
                responseSuccess = false;
                ResponseFromServer = e.Message;
            }
        }

        /// <summary>
        /// Posts only the login to the counter increase path. No count is kept locally, so each
        /// call sends one more request; calling it twice sends two.
        /// </summary>
        public async Task IncreaseScanCount()
        {
            try
            {
                System.Net.Http.HttpClientHandler hch = new System.Net.Http.HttpClientHandler();
                hch.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
                using (System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(hch, false))
                {
                    httpClient.Timeout = new TimeSpan(0, 0, 15);
                    string resourceAddress = serverLocation + @"/api/ScanAPI/IncreaseScanCounter";

                    LoginInfo loginInfo = new LoginInfo(username, password, serialNumber, "");

                    string postBody = JsonSerializer(loginInfo);
                    System.Net.Http.HttpResponseMessage wcfResponse = await httpClient.PostAsync(resourceAddress, new System.Net.Http.StringContent(postBody));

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
            }
            catch (System.Net.Http.HttpRequestException hre)
            {
                Android.Util.Log.Error(hre.Message, hre.Message.ToString());
                responseSuccess = false;
            }
            catch (Exception e)
            {
                Android.Util.Log.Error(e.Message, e.Message.ToString());
                responseSuccess = false;
            }
        }

        /// <summary>
        /// Counterpart of IncreaseScanCount, posting the same bare LoginInfo body to the decrease
        /// path.
        /// </summary>
        public async Task DecreaseScanCount()
        {
            try
            {
                System.Net.Http.HttpClientHandler hch = new System.Net.Http.HttpClientHandler();
                hch.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
                using (System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(hch, false))
                {
                    httpClient.Timeout = new TimeSpan(0, 0, 15);
                    string resourceAddress = serverLocation + @"/api/ScanAPI/DecreaseScanCounter";

                    LoginInfo loginInfo = new LoginInfo(username, password, serialNumber, "");

                    string postBody = JsonSerializer(loginInfo);
                    System.Net.Http.HttpResponseMessage wcfResponse = await httpClient.PostAsync(resourceAddress, new System.Net.Http.StringContent(postBody));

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
            }
            catch (System.Net.Http.HttpRequestException hre)
            {
                Android.Util.Log.Error(hre.Message, hre.Message.ToString());
                responseSuccess = false;
            }
            catch (Exception e)
            {
                Android.Util.Log.Error(e.Message, e.Message.ToString());
                responseSuccess = false;
            }
        }

        /// <summary>
        /// Compresses the bitmap to JPEG in memory and embeds the bytes in the JSON body next to
        /// the photo record and login. Everything travels as one text request rather than a
        /// multipart upload.
        /// </summary>
        public async Task UploadBitmapAsync(Bitmap bitmap, PhotoToServer pts)
        {
            try
            {
                System.Net.Http.HttpClientHandler hch = new System.Net.Http.HttpClientHandler();
                hch.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
                using (System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(hch, false))
                {
                    // Thirty seconds instead of fifteen, since this body carries the whole image.
                    httpClient.Timeout = new TimeSpan(0, 0, 30);
                    string resourceAddress = serverLocation + @"/api/ScanAPI/UploadPhoto";

                    PhotoSendObject pso = new PhotoSendObject();
                    MemoryStream stream = new MemoryStream();
                    // The quality is on a 0 to 100 scale, so 90 keeps most detail while still
                    // shrinking the data.
                    bitmap.Compress(Bitmap.CompressFormat.Jpeg, 90, stream);
                    // ToArray copies the stream's full contents no matter where its position is,
                    // so no seek is needed here.
                    byte[] bitmapData = stream.ToArray();

                    pso.photoObject = pts;
                    pso.loginInfo = new LoginInfo(username, password, serialNumber, "");
                    // DataContractJsonSerializer writes a byte array as a JSON array of numbers.
                    // Three bytes 1, 2 and 3 become [1,2,3], so the body grows to several
                    // characters per image byte.
                    pso.Image = bitmapData;

                    string postBody = JsonSerializer(pso);

                    System.Net.Http.HttpResponseMessage wcfResponse = await httpClient.PostAsync(resourceAddress, new System.Net.Http.StringContent(postBody));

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
            }
            catch (System.Net.Http.HttpRequestException hre)
            {
                Android.Util.Log.Error(hre.Message, hre.Message.ToString());
                responseSuccess = false;
            }
            catch (Exception e)
            {
                Android.Util.Log.Error(e.Message, e.Message.ToString());
                responseSuccess = false;
            }
        }

        /// <summary>
        /// Writes a fresh LoginInfo into the caller's own PhotoFromServer object and posts that
        /// object directly. The caller's instance therefore keeps the credentials afterwards. The
        /// image comes back as response text in ResponseFromServer; no decoding happens here.
        /// </summary>
        public async Task DownloadImageAsync(PhotoFromServer pfs)
        {
            try
            {
                System.Net.Http.HttpClientHandler hch = new System.Net.Http.HttpClientHandler();
                hch.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
                using (System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(hch, false))
                {
                    httpClient.Timeout = new TimeSpan(0, 0, 15);
                    string resourceAddress = serverLocation + @"/api/ScanAPI/GetOneImage";

                    pfs.loginInfo = new LoginInfo(username, password, serialNumber, "");

                    string postBody = JsonSerializer(pfs);

                    System.Net.Http.HttpResponseMessage wcfResponse = await httpClient.PostAsync(resourceAddress, new System.Net.Http.StringContent(postBody));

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
            }
            catch (System.Net.Http.HttpRequestException hre)
            {
                Android.Util.Log.Error(hre.Message, hre.Message.ToString());
                responseSuccess = false;
            }
            catch (Exception e)
            {
                Android.Util.Log.Error(e.Message, e.Message.ToString());
                responseSuccess = false;
            }
        }

        public async Task InsertQuantity(QuantityTracker qt)
        {
            try
            {
                System.Net.Http.HttpClientHandler hch = new System.Net.Http.HttpClientHandler();
                hch.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
                using (System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(hch, false))
                {
                    httpClient.Timeout = new TimeSpan(0, 0, 15);
                    string resourceAddress = serverLocation + @"/api/ScanAPI/InsertQuantity";
                    // The wrapper is filled with the login and the tracker before serialization. A
                    // field left unset is written as null.
                    InsertQuantitySendObject newQuantity = new InsertQuantitySendObject();
                    LoginInfo loginInfo = new LoginInfo(username, password, serialNumber, "");
                    newQuantity.loginInfo = loginInfo;
                    newQuantity.quantityTracker = qt;

                    string postBody = JsonSerializer(newQuantity);
                    System.Net.Http.HttpResponseMessage wcfResponse = await httpClient.PostAsync(resourceAddress, new System.Net.Http.StringContent(postBody));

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
            }
            catch (System.Net.Http.HttpRequestException hre)
            {
                Android.Util.Log.Error(hre.Message, hre.Message.ToString());
                responseSuccess = false;
            }
            catch (Exception e)
            {
                Android.Util.Log.Error(e.Message, e.Message.ToString());
                responseSuccess = false;
            }
        }

        /// <summary>
        /// Requests the questionnaire with a wrapper that only carries the login. The questions
        /// arrive as text in ResponseFromServer.
        /// </summary>
        public async Task GetOnlineQuestions()
        {
            try
            {
                System.Net.Http.HttpClientHandler hch = new System.Net.Http.HttpClientHandler();
                hch.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
                using (System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(hch, false))
                {
                    httpClient.Timeout = new TimeSpan(0, 0, 15);
                    string resourceAddress = serverLocation + @"/api/ScanAPI/PostRequestQuestionnaire";

                    RequestQuestionnaireSendObject getQuestions = new RequestQuestionnaireSendObject();
                    LoginInfo loginInfo = new LoginInfo(username, password, serialNumber, "");
                    getQuestions.loginInfo = loginInfo;

                    string postBody = JsonSerializer(getQuestions);
                    System.Net.Http.HttpResponseMessage wcfResponse = await httpClient.PostAsync(resourceAddress, new System.Net.Http.StringContent(postBody));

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
            }
            catch (System.Net.Http.HttpRequestException hre)
            {
                Android.Util.Log.Error(hre.Message, hre.Message.ToString());
                responseSuccess = false;
            }
            catch (Exception e)
            {
                Android.Util.Log.Error(e.Message, e.Message.ToString());
                responseSuccess = false;
            }
        }

        /// <summary>
        /// Sends every response in the list in one request together with the login. Exceptions are
        /// recorded in ResponseFromServer instead of being logged.
        /// </summary>
        public async Task SendOnlineResponses(List<SimpleQuestionResponse> questionnaireResponses)
        {
            try
            {
                System.Net.Http.HttpClientHandler hch = new System.Net.Http.HttpClientHandler();
                hch.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
                using (System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(hch, false))
                {
                    httpClient.Timeout = new TimeSpan(0, 0, 15);
                    string resourceAddress = serverLocation + @"/api/ScanAPI/InsertQuestionResponses";

                    SubmitQuestionnaireResponse sendResponses = new SubmitQuestionnaireResponse();
                    LoginInfo loginInfo = new LoginInfo(username, password, serialNumber, "");
                    sendResponses.loginInfo = loginInfo;
                    sendResponses.QuestionnaireResponses = questionnaireResponses;

                    string postBody = JsonSerializer(sendResponses);
                    System.Net.Http.HttpResponseMessage wcfResponse = await httpClient.PostAsync(resourceAddress, new System.Net.Http.StringContent(postBody));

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
            }
            catch (System.Net.Http.HttpRequestException hre)
            {
                responseSuccess = false;
                ResponseFromServer = hre.Message + " " + hre.Message;
            }
            catch (Exception e)
            {
                responseSuccess = false;
                ResponseFromServer = e.Message + " " + e.Message;
            }
        }

        /// <summary>
        /// Same bare LoginInfo body as GetTagCodes, sent to the tag list path. Failure messages are
        /// stored rather than logged.
        /// </summary>
        public async Task GetTagList()
        {
            try
            {
                System.Net.Http.HttpClientHandler hch = new System.Net.Http.HttpClientHandler();
                hch.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
                using (System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(hch, false))
                {
                    httpClient.Timeout = new TimeSpan(0, 0, 15);
                    string resourceAddress = serverLocation + @"/api/ScanAPI/GetTagList";

                    LoginInfo loginInfo = new LoginInfo(username, password, serialNumber, "");

                    string postBody = JsonSerializer(loginInfo);
                    System.Net.Http.HttpResponseMessage wcfResponse = await httpClient.PostAsync(resourceAddress, new System.Net.Http.StringContent(postBody));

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
        /// Pings a fixed service address rather than serverLocation. It authenticates with a bearer
        /// token instead of LoginInfo and posts an empty body. The outcome lands in the same shared
        /// fields.
        /// </summary>
        public async Task IDSentryConnectionCheck()
        {
            try
            {
                System.Net.Http.HttpClientHandler hch = new System.Net.Http.HttpClientHandler();
                hch.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
                using (System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(hch, false))
                {
                    httpClient.Timeout = new TimeSpan(0, 0, 15);
                    httpClient.DefaultRequestHeaders.Accept.Clear();
                    // A default header applies to every request from this client. Because the
                    // client is discarded after one call, the token is sent only with this ping.
                    httpClient.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", "<SERVICE_API_TOKEN>");
                    string resourceAddress = "https://scanservice.example/api/IDSentryTestApp/PingServer";


                    System.Net.Http.HttpResponseMessage wcfResponse = await httpClient.PostAsync(resourceAddress, new System.Net.Http.StringContent(""));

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
            }
            catch (System.Net.Http.HttpRequestException hre)
            {
                responseSuccess = false;
                ResponseFromServer = hre.Message + " " + hre.Message;
            }
            catch (Exception e)
            {
                responseSuccess = false;
                ResponseFromServer = e.Message + " " + e.Message;
            }
        }

        /// <summary>
        /// Sends only the given email, serialized in its own object, to a fixed lead-reporting
        /// address with a bearer token. No LoginInfo or device serial is included.
        /// </summary>
        public async Task SendCustomerLeadRequest(string email)
        {
            try
            {
                System.Net.Http.HttpClientHandler hch = new System.Net.Http.HttpClientHandler();
                hch.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
                using (System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(hch, false))
                {
                    httpClient.Timeout = new TimeSpan(0, 0, 15);
                    httpClient.DefaultRequestHeaders.Accept.Clear();
                    httpClient.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", "<SERVICE_API_TOKEN>");
                    string resourceAddress = "https://leadreporting.example/api/leadreport/CustomerLeadSubmission";

                    CustomerLeadSubmissionReceiveObject sendResponses = new CustomerLeadSubmissionReceiveObject();
                    sendResponses.Email = email;
                    string postBody = JsonSerializer(sendResponses);
                    System.Net.Http.HttpResponseMessage wcfResponse = await httpClient.PostAsync(resourceAddress, new System.Net.Http.StringContent(postBody));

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
            }
            catch (System.Net.Http.HttpRequestException hre)
            {
                responseSuccess = false;
                ResponseFromServer = hre.Message + " " + hre.Message;
            }
            catch (Exception e)
            {
                responseSuccess = false;
                ResponseFromServer = e.Message + " " + e.Message;
            }
        }

        /// <summary>
        /// Result of DMVCheckStatus. Untested maps from 200 and Tested from 201. Invalid maps from
        /// 406, and Error covers every other status and any exception.
        /// </summary>
        public enum DMVCheckValidity
        {
            Untested,
            Tested,
            Invalid,
            Error
        }


        /// <summary>
        /// Asks a fixed service about the raw ID data with a GET request and turns the reply into a
        /// DMVCheckValidity. It also fills the shared fields; ResponseFromServer always gets the
        /// body when a response arrives.
        /// </summary>
        public async Task<DMVCheckValidity> DMVCheckStatus(string rawData)
        {
            try
            {
                System.Net.Http.HttpClientHandler hch = new System.Net.Http.HttpClientHandler();
                hch.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
                using (System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(hch, false))
                {
                    httpClient.Timeout = new TimeSpan(0, 0, 15);
                    string resourceAddress = "https://dmvcheck.example/api/IDSentryWebApp/CheckStatus";


                    // This three-minute value replaces the fifteen seconds set above, since the
                    // later assignment is the one in force when the request is sent.
                    httpClient.Timeout = new System.TimeSpan(0, 3, 0);
                    httpClient.DefaultRequestHeaders.Accept.Clear();
                    httpClient.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", "<DMV_CHECK_API_TOKEN>");
                    // The raw data travels in a custom request header, not a body, because a GET
                    // request carries none. If the header value is rejected, the exception is
                    // caught below and the method returns Error.
                    httpClient.DefaultRequestHeaders.Add("RawData", rawData);
                    System.Net.Http.HttpResponseMessage wcfResponse = await httpClient.GetAsync(resourceAddress);
                    if (wcfResponse.IsSuccessStatusCode)
                    {
                        System.Net.HttpStatusCode status = wcfResponse.StatusCode;
                        responseSuccess = true;
                        ResponseFromServer = await wcfResponse.Content.ReadAsStringAsync();

                        // Success codes are split further. For example, 200 gives Untested, 201
                        // gives Tested, and another 2xx such as 204 gives Error even though
                        // responseSuccess is already true.
                        if (status == System.Net.HttpStatusCode.OK)
                        {
                            return DMVCheckValidity.Untested;
                        }
                        else if (status == System.Net.HttpStatusCode.Created)
                        {
                            return DMVCheckValidity.Tested;
                        }
                        else
                        {
                            return DMVCheckValidity.Error;
                        }
                    }
                    else
                    {
                        ResponseFromServer = await wcfResponse.Content.ReadAsStringAsync();
                        // Status 406 returns Invalid straight away, which leaves responseSuccess
                        // unchanged on this path. Any other failing status clears it and falls
                        // through to the final return.
                        if (wcfResponse.StatusCode == System.Net.HttpStatusCode.NotAcceptable)
                        {
                            return DMVCheckValidity.Invalid;
                        }
                        responseSuccess = false;
                    }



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

            // Reached after a non-406 failure status or any caught exception, so both cases report
            // Error.
            return DMVCheckValidity.Error;
        }

        /// <summary>
        /// Posts the raw string itself as the body, without JSON wrapping or login info, to a fixed
        /// address with a bearer token.
        /// </summary>
        public async Task SubmitProblemIdToIDSentry(string rawData)
        {
            try
            {
                System.Net.Http.HttpClientHandler hch = new System.Net.Http.HttpClientHandler();
                hch.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
                using (System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(hch, false))
                {
                    httpClient.Timeout = new TimeSpan(0, 0, 15);
                    httpClient.DefaultRequestHeaders.Accept.Clear();
                    httpClient.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", "<PROBLEM_ID_API_TOKEN>");
                    string resourceAddress = "https://scanservice.example/api/IDSentryTestApp/SendProblemID";


                    System.Net.Http.HttpResponseMessage wcfResponse = await httpClient.PostAsync(resourceAddress, new System.Net.Http.StringContent(rawData));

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
            }
            catch (System.Net.Http.HttpRequestException hre)
            {
                responseSuccess = false;
                ResponseFromServer = hre.Message + " " + hre.Message;
            }
            catch (Exception e)
            {
                responseSuccess = false;
                ResponseFromServer = e.Message + " " + e.Message;
            }
        }

        /// <summary>
        /// Turns any object into a JSON string with DataContractJsonSerializer. Every ScanAPI
        /// method uses it to build its body. Null input throws ArgumentException, which the
        /// callers' general catch turns into a failed result.
        /// </summary>
        public static string JsonSerializer(object objectToSerialize)
        {
            if (objectToSerialize == null)
            {
                throw new ArgumentException("objectToSerialize must not be null");
            }

            MemoryStream memoryStream = null;

            // The serializer is built from the runtime type rather than the declared object type.
            // A LoginInfo passed in is therefore written with LoginInfo's members.
            DataContractJsonSerializer ser = new
            DataContractJsonSerializer(objectToSerialize.GetType());
            memoryStream = new MemoryStream();
            ser.WriteObject(memoryStream, objectToSerialize);
            // WriteObject leaves the position at the end of the stream, so without this seek
            // ReadToEnd would return an empty string.
            memoryStream.Seek(0, SeekOrigin.Begin);

            // The reader's default UTF-8 decoding matches the UTF-8 bytes the JSON serializer
            // writes.
            StreamReader sr = new StreamReader(memoryStream);
            return sr.ReadToEnd();
        }

        /// <summary>
        /// Wraps a customer scan in a ScansToServer row and stores it locally before it is sent. It
        /// returns that same object so the caller can send it and later pass it to
        /// DbRemoveTempScanInServer, which matches it by CustomerID and AddDate.
        /// </summary>
        public ScansToServer DbAddTempScanToServer(Customer newCustomerScan)
        {
            
            ScansToServer theServerObject = new ScansToServer(newCustomerScan);

            // The insert uses the shared static connection on HomeActivity, so that connection
            // must be open before this method runs.
            var addedRow = HomeActivity.dbConnection.Insert(theServerObject);
            return theServerObject;
            
        }

        /// <summary>
        /// Stages a status row the same way, keyed for removal by CustomerID and RecordAddDate.
        /// </summary>
        public CustStatusToServer DbAddTempCustStatusToServer(CustStatus newCustStatus)
        {
            CustStatusToServer theCustStatusToServer = new CustStatusToServer(newCustStatus);
            var addedRow = HomeActivity.dbConnection.Insert(theCustStatusToServer);
            return theCustStatusToServer;
        }

        /// <summary>
        /// Stores the caller's tag object as given. DbRemoveTempTagsToServer later deletes it by
        /// CustomerID and TagDate.
        /// </summary>
        public void DbSetUpTagsToServerValues(TagsToServer tagToAdd)
        {
            var addedRow = HomeActivity.dbConnection.Insert(tagToAdd);

        }

        /// <summary>
        /// Stores the phone and email object as given. Its later removal matches on CustomerID
        /// alone.
        /// </summary>
        public void DbSetUpPhoneEmailToServerValues(PhoneEmailToServer emailToAdd)
        {
            var addedRow = HomeActivity.dbConnection.Insert(emailToAdd);
        }



        /// <summary>
        /// Stores the photo record. DbRemoveTempPhotoToServer later deletes it by CustomerID and
        /// PhotoDateTime.
        /// </summary>
        public void DbSetUpPhotoToServerValues(PhotoToServer photoToAdd)
        {
            var addedRow = HomeActivity.dbConnection.Insert(photoToAdd);
        }

        internal void DbRemoveTempScanInServer(ScansToServer newScanToServer)
        {
            // The ? placeholders take the values in order, so CustomerID binds first and AddDate
            // second. Every row sharing both values is deleted, so duplicate staged scans go
            // together.
            HomeActivity.dbConnection.Execute("DELETE FROM ScansToServer Where CustomerID = ? AND AddDate = ?", newScanToServer.CustomerID, newScanToServer.AddDate);
        }

        internal void DbRemoveTempCustStatusInServer(CustStatusToServer newCustStatusToServer)
        {
            HomeActivity.dbConnection.Execute("DELETE FROM CustStatusToServer Where CustomerID = ? AND RecordAddDate = ?", newCustStatusToServer.CustomerID, newCustStatusToServer.RecordAddDate);
        }


        internal void DbRemoveTempTagsToServer(TagsToServer tts)
        {
            HomeActivity.dbConnection.Execute("DELETE FROM TagsToServer Where CustomerID = ? AND TagDate = ?", tts.CustomerID, tts.TagDate);
        }

        internal void DbRemoveTempPhoneEmailToServer(PhoneEmailToServer tts)
        {
            // Matches only on CustomerID, so every staged phone and email row for that customer is
            // deleted, whatever it holds.
            HomeActivity.dbConnection.Execute("DELETE FROM PhoneEmailToServer Where CustomerID = ?", tts.CustomerID);
        }

        internal void DbRemoveTempPhotoToServer(PhotoToServer pts)
        {
            HomeActivity.dbConnection.Execute("DELETE FROM PhotoToServer Where CustomerID = ? AND PhotoDateTime = ?", pts.CustomerID, pts.PhotoDateTime);
        }

        internal void DbRemoveTempQuantityTrackerToServer(QuantityTrackerToServer pts)
        {
            // Deletes staged quantity rows for the customer that were added at exactly this
            // AddTime.
            HomeActivity.dbConnection.Execute("DELETE FROM QuantityTrackerToServer Where CustomerID = ? AND AddTime = ?", pts.CustomerID, pts.AddTime);
        }

        internal void DbRemoveTempQuestionnaireResponsesToServer(QuestionnaireResponseToServer pts)
        {
            // All four columns must match, so only rows from this exact submission of this
            // questionnaire for this customer are deleted.
            HomeActivity.dbConnection.Execute("DELETE FROM QuestionnaireResponseToServer Where CustomerID = ? AND QuestionnaireID = ? AND WholeResponseID = ? AND TimeSubmitted = ?", 
                pts.CustomerID, 
                pts.QuestionnaireID,
                pts.WholeResponseID,
                pts.TimeSubmitted);
        }

        
    }
}
