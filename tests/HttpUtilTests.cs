/*
 * Runs HttpUtil against a local HttpListener that each test instance starts on a free loopback
 * port and serves from a background thread. The server records each request's method in lastMethod
 * and answers 404 for /missing. Other GET requests get a UTF-8 body, and anything else gets an
 * empty 200. The tests check body decoding, logging of failed requests, status mapping, and how
 * the static settings reach each HttpWebRequest.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using log4net;
using log4net.Appender;
using taltaLor.Core.Util;
using Xunit;

namespace Tests
{
    // HttpUtil's settings are static, so every test that uses it stays in this class, which xunit runs serially.
    public class HttpUtilTests : IDisposable
    {
        /// <summary>
        /// The text is not ASCII, so decoding with the wrong encoding in GetText would show up as a
        /// mismatch.
        /// </summary>
        private const string Text = "Привет, мир";
        private readonly HttpListener listener = new HttpListener();
        /// <summary>
        /// xunit creates a new instance for each test, so each test gets its own port and prefix.
        /// </summary>
        private readonly string url = "http://127.0.0.1:" + FreePort() + "/";
        private string lastMethod;

        public HttpUtilTests()
        {
            listener.Prefixes.Add(url);
            listener.Start();
            // The thread is a background thread so that a GetContext still blocked at the end does
            // not keep the test process alive.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            // Closing the listener makes the blocked GetContext throw, and Serve's catch then ends
            // the serving thread.
            listener.Close();
        }

        private static int FreePort()
        {
            // Port 0 lets the OS choose a free port, which is released at once so the listener, or
            // a later connection attempt, can use it.
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            int port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            return port;
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    HttpListenerContext context = listener.GetContext();
                    lastMethod = context.Request.HttpMethod;
                    if (context.Request.Url.AbsolutePath == "/missing")
                    {
                        context.Response.StatusCode = 404;
                    }
                    else if (lastMethod == "GET")
                    {
                        byte[] body = Encoding.UTF8.GetBytes(Text);
                        context.Response.OutputStream.Write(body, 0, body.Length);
                    }
                    // Closing the response sends it to the client; a HEAD request or a 404 goes
                    // out here with no body written.
                    context.Response.Close();
                }
            }
            catch (Exception)
            {
                // The listener was closed.
            }
        }

        [Fact]
        public void GetTextDecodesTheBody()
        {
            Assert.Equal(Text, HttpUtil.GetText(url, Encoding.UTF8));
        }

        [Fact]
        public void GetTextGivesNullAndLogsTheErrorWhenTheRequestFails()
        {
            Assert.Null(HttpUtil.GetText(url + "missing", Encoding.UTF8));

            // This relies on log4net being configured with exactly one MemoryAppender, because
            // Single throws otherwise.
            MemoryAppender memory = LogManager.GetRepository().GetAppenders().OfType<MemoryAppender>().Single();
            Assert.Contains(memory.GetEvents(), e => e.LoggerName == typeof(HttpWebResponse).FullName && e.MessageObject is WebException);
        }

        [Fact]
        public void GetResponseStatusGivesTheServersStatusForTheMethodGiven()
        {
            Assert.Equal(HttpStatusCode.OK, HttpUtil.GetResponseStatus(url));
            Assert.Equal("GET", lastMethod);
            Assert.Equal(HttpStatusCode.OK, HttpUtil.GetResponseStatus(url, "HEAD"));
            Assert.Equal("HEAD", lastMethod);
            Assert.Equal(HttpStatusCode.NotFound, HttpUtil.GetResponseStatus(url + "missing"));
        }

        [Fact]
        public void GetResponseStatusMapsFailuresWithoutResponse()
        {
            // Nothing listens on a fresh free port, and that failed connection is expected as
            // RequestTimeout. An unparsable URL is expected as SeeOther.
            Assert.Equal(HttpStatusCode.RequestTimeout, HttpUtil.GetResponseStatus("http://127.0.0.1:" + FreePort() + "/"));
            Assert.Equal(HttpStatusCode.SeeOther, HttpUtil.GetResponseStatus("not a url"));
        }

        [Fact]
        public void SettingsReachTheRequest()
        {
            try
            {
                // 100000 ms is the default timeout of HttpWebRequest, expected here while no
                // timeout has been set.
                Assert.Equal(100000, HttpUtil.CreateHttpWebRequest(url).Timeout);

                HttpUtil.Timeout = 1234;
                HttpUtil.UserUserAgentName = "PanoramaMetExport";
                HttpUtil.ProxyAddress = "http://localhost:3128/";
                HttpWebRequest request = HttpUtil.CreateHttpWebRequest(url);
                Assert.Equal(1234, request.Timeout);
                Assert.Equal("PanoramaMetExport", request.UserAgent);
                WebProxy proxy = Assert.IsType<WebProxy>(request.Proxy);
                Assert.Equal(new Uri(HttpUtil.ProxyAddress), proxy.Address);
                Assert.True(proxy.BypassProxyOnLocal);

                HttpUtil.ProxyAddress = string.Empty;
                // With an empty proxy address, the request is expected to carry the default
                // credentials.
                Assert.Same(CredentialCache.DefaultCredentials, HttpUtil.CreateHttpWebRequest(url).Credentials);
            }
            finally
            {
                // The settings are static, so they are put back to 0 and null even when an
                // assertion fails, which keeps the values set above out of later tests.
                HttpUtil.Timeout = 0;
                HttpUtil.UserUserAgentName = null;
                HttpUtil.ProxyAddress = null;
            }
        }
    }
}
