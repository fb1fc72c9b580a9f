using System.Net;
using System.Text;

namespace PrineMex.Utilities.IpScanning
{
    /// <summary>
    /// Plain HTTP requests to devices found by the IP scan.
    /// </summary>
    public static class HttpUtils
    {
        /// <summary>
        /// The body of a GET of the URL as UTF-8 text, waiting at most timeoutMilliseconds;
        /// throws a WebException when the device does not answer or answers with an error.
        /// </summary>
        public static string DownloadString(string url, int timeoutMilliseconds = 5000)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Timeout = timeoutMilliseconds;
            request.ReadWriteTimeout = timeoutMilliseconds;
            using (var response = request.GetResponse())
            using (var reader = new System.IO.StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Whether the URL's server answers a GET at all (with any status) within the timeout.
        /// </summary>
        public static async System.Threading.Tasks.Task<bool> IsUrlReachable(string url, int timeoutMilliseconds = 10000)
        {
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Timeout = timeoutMilliseconds;
                var responseTask = request.GetResponseAsync();
                if (await System.Threading.Tasks.Task.WhenAny(responseTask, System.Threading.Tasks.Task.Delay(timeoutMilliseconds)).ConfigureAwait(false) != responseTask)
                {
                    request.Abort();
                    return false;
                }

                using (await responseTask.ConfigureAwait(false))
                {
                    return true;
                }
            }
            catch (WebException exception)
            {
                exception.Response?.Dispose();
                return exception.Response != null;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
    }
}
