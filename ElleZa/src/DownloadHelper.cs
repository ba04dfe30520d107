/*
 * Downloads a URL as a stream in 4 KB chunks, reporting the running byte count and the expected
 * total after each chunk, and returns the number of bytes read. The data itself is discarded, so
 * the task only measures and reports progress.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using System.IO;
using System.Net.Http;

namespace ElleZa
{
    public class DownloadHelper
    {
        public static async Task<int> CreateDownloadTask(string urlToDownload, IProgress<DownloadBytesProgress> progessReporter)
        {
            int receivedBytes = 0;
            int totalBytes = 0;
            WebClient client = new WebClient();

            using (Stream stream = await client.OpenReadTaskAsync(urlToDownload))
            {
                var buffer = new byte[4096];
                // If Content-Length is missing or unparsable, TryParse leaves totalBytes at 0, and
                // reports then carry a total of 0.
                int.TryParse(client.ResponseHeaders[HttpResponseHeader.ContentLength], out totalBytes);

                for (;;)
                {
                    var bytesRead = await stream.ReadAsync(buffer, 0, buffer.Length);

                    // A zero-byte read means the stream has ended.
                    if (bytesRead == 0)
                    {
                        await Task.Yield();
                        break;
                    }

                    receivedBytes += bytesRead;

                    // The reporter is optional; with null the loop only counts bytes.
                    if (progessReporter != null)
                    {
                        var args = new DownloadBytesProgress(urlToDownload, receivedBytes, totalBytes);
                        progessReporter.Report(args);
                    }
                }
            }
            return receivedBytes;
        }
    }
}
