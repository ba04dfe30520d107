/*
 * Applies the Timeout property, in milliseconds, to each request the base WebClient creates,
 * before it is sent.
 */
using System;
using System.Net;

namespace BrabeNex
{
    public class WebClientEx : WebClient
    {
        public int Timeout { get; set; }

        protected override WebRequest GetWebRequest(Uri address)
        {
            var request = base.GetWebRequest(address);
            request.Timeout = Timeout;
            return request;
        }

    }
}
