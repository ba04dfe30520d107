/*
 * Applies Timeout, 10000 milliseconds unless set, to each request the base client creates, and
 * races async string downloads against that same delay.
 */
using System;
using System.Net;
using System.Threading.Tasks;

namespace BrabeNex
{
    public class WebClientWithTimeout : WebClient
    {
        public int Timeout { get; set; } = 10000;

        protected override WebRequest GetWebRequest(Uri uri)
        {
            WebRequest wr = base.GetWebRequest(uri);
            wr.Timeout = Timeout;
            return wr;


        }

        public new async Task<string> DownloadStringTaskAsync(Uri address)
        {
            var task = base.DownloadStringTaskAsync(address);
            // WhenAny returns whichever task finishes first, so the download is cancelled only
            // when the delay wins.
            if (await Task.WhenAny(task, Task.Delay(this.Timeout)) != task)
            {
                this.CancelAsync();
            }
            return await task;
        }
    }
}
