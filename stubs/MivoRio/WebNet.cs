// Stand-in for the outside library MivoRio (its WebNet class), which can't be had here:
// a plain HTTP GET through the framework. A failure throws; the caller catches it.
using System.IO;
using System.Net;

namespace MivoRio
{
    public static class WebNet
    {
        /// <summary>GETs url and returns the body.</summary>
        public static string GetWebRequest(string url)
        {
            WebRequest request = WebRequest.Create(url);
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
