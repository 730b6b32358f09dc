/*
 * Builds HttpWebRequest objects from shared static settings and uses them to read a URL's body as
 * text or to find its HTTP status. CreateHttpWebRequest is the one place the timeout, user agent
 * and proxy are applied, and GetText and GetResponseStatus both go through it. The settings are
 * static, so values set before a call apply to every later request. On failure, GetText logs the
 * error and returns null, while GetResponseStatus turns the error into a status code.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Text;

namespace taltaLor.Core.Util
{
    public static class HttpUtil
    {
        public static int Timeout { get; set; }
        public static string UserUserAgentName { get; set; }
        public static string ProxyAddress { get; set; }
        public static HttpWebRequest CreateHttpWebRequest(string url)
        {
            // Replaces the process-wide certificate callback on every call; a certificate is
            // accepted only when no SSL policy errors are reported.
            ServicePointManager.ServerCertificateValidationCallback = (o, certificate, chain, errors) => errors == SslPolicyErrors.None;
            HttpWebRequest client = (HttpWebRequest)WebRequest.Create(url);
            // A zero or negative Timeout leaves the request's default timeout in place.
            if (Timeout > 0)
            {
                client.Timeout = Timeout;
            }
            client.UserAgent = UserUserAgentName;
            // A null or empty address keeps the default proxy with default credentials; otherwise
            // a WebProxy is used with bypass-on-local set to true.
            if (ProxyAddress != null && !string.Empty.Equals(ProxyAddress))
            {
                client.Proxy = new WebProxy(ProxyAddress, true);
            }
            else
            {
                client.Credentials = CredentialCache.DefaultCredentials;
                client.Proxy.Credentials = CredentialCache.DefaultCredentials;
            }
            return client;
        }

        /// <param name="url">url</param>  
        /// <param name="encoding">encoding</param>  
        public static string GetText(string url, Encoding encoding)
        {
            // Stays null if any exception is thrown, so callers receive null on failure.
            string dataContent = null;
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)CreateHttpWebRequest(url).GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        StreamReader streamReader = new StreamReader(stream, encoding);
                        dataContent = streamReader.ReadToEnd();
                        if (stream != null)
                        {
                            stream.Flush();
                            stream.Close();
                        }
                        streamReader.Close();
                        response.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs under the HttpWebResponse logger, then closes any server response carried
                // by a WebException.
                NLogger.GetLogger<HttpWebResponse>().Error(ex);
                (ex as WebException)?.Response?.Close();
            }
            return dataContent;
        }

        public static HttpStatusCode GetResponseStatus(string url)
        {
            // An empty method leaves the request's default method unchanged.
            return GetResponseStatus(url, string.Empty);
        }

        public static HttpStatusCode GetResponseStatus(string url, string requestMethod)
        {
            HttpWebResponse response = null;
            try
            {
                HttpWebRequest httpWebRequest = CreateHttpWebRequest(url);
                if (!string.IsNullOrEmpty(requestMethod))
                {
                    httpWebRequest.Method = requestMethod;
                }
                response = (HttpWebResponse)httpWebRequest.GetResponse();
                return response.StatusCode;
            }
            catch (WebException we)
            {
                // Error statuses such as 404 arrive as a WebException carrying the server's
                // response, which the finally block closes.
                if (we.Response != null)
                {
                    response = (HttpWebResponse)we.Response;
                    return response.StatusCode;
                }
                // No response at all, such as a connection failure or timeout, is reported as
                // RequestTimeout.
                return HttpStatusCode.RequestTimeout;
            }
            catch
            {
                // Any non-web exception, for example a malformed URL, is reported as SeeOther.
                return HttpStatusCode.SeeOther;
            }
            finally
            {
                // Runs on both the success and error paths, so every response obtained is closed.
                if (response != null)
                {
                    response.Close();
                }
            }
        }

    }


}
