// Stand-in for the Android host (Mono.Android): Android.Webkit.WebView, keeping the page it was asked to show.
using Android.Content;
using Android.Widget;

namespace Android.Webkit
{
    public class WebView : AbsoluteLayout
    {
        internal string Url;
        internal string Data;
        internal WebViewClient Client;

        public WebView(Context context) : base(context) { }

        /// <summary>
        /// Only records the address, unlike Android, which fetches and shows the page.
        /// </summary>
        public void LoadUrl(string url)
        {
            Url = url;
            Data = null;
        }

        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
        {
            Url = baseUrl;
            Data = data;
        }

        public void SetWebViewClient(WebViewClient client) => Client = client;
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
    }
}
