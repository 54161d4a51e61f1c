// Stand-in for the outside library MzToolClass (its WebNet class), which can't be had here:
// a plain HTTP GET through the framework. A failure throws; the callers catch it.
using System.Net;
using System.Text;

namespace MzToolClass
{
    public static class WebNet
    {
        /// <summary>GETs url and decodes the body in the named encoding.</summary>
        public static string getHtml(string url, string encoding)
        {
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.GetEncoding(encoding);
                return client.DownloadString(url);
            }
        }
    }
}
