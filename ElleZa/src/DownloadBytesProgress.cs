namespace ElleZa
{
    // One progress report of DownloadHelper: bytes received so far out of the total.
    public class DownloadBytesProgress
    {
        public DownloadBytesProgress(string fileName, int bytesReceived, int totalBytes)
        {
            FileName = fileName;
            BytesReceived = bytesReceived;
            TotalBytes = totalBytes;
        }

        public string FileName { get; }
        public int BytesReceived { get; }
        public int TotalBytes { get; }
    }
}
