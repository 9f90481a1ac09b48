/*
 * Tests UploadFile and CookieManager against a one-request HttpListener on a free loopback port,
 * with a server task that hands back what it received. Each test works in its own temporary
 * folder, which Dispose deletes. The WININET_COOKIES variable points the cookie stub at a file in
 * that folder, either for the example process or for this process itself.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Veldedex.Tools;
using Xunit;

namespace CFP.Tests.Tools
{
    /// <summary>
    /// UploadFile and CookieManager against a local server on 127.0.0.1, with WinINet played by
    /// stubs/wininet (libwininet.so beside the assemblies) over a cookie file.
    /// </summary>
    public class UploadTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a folder of its own.
        /// </summary>
        readonly string dir = ExampleProcess.TempDir();

        public void Dispose()
        {
            // The variable is set on this process by one test, so it is cleared here to keep it
            // from reaching later tests.
            Environment.SetEnvironmentVariable("WININET_COOKIES", null);
            Directory.Delete(dir, true);
        }

        static HttpListener Listen(out string url)
        {
            // Port 0 lets the system choose a free port. The TcpListener is stopped so that
            // HttpListener can bind the same port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            url = "http://127.0.0.1:" + port + "/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            return listener;
        }

        [Fact]
        public void UploadSendsTheFileWithTheIECookies()
        {
            File.WriteAllText(Path.Combine(dir, "report.txt"), "net worth 42");
            string url;
            using (HttpListener listener = Listen(out url))
            {
                // Content type, Cookie header and body are captured on the server thread and
                // returned, so the assertions run on the test thread.
                Task<string[]> received = Task.Run(() =>
                {
                    HttpListenerContext context = listener.GetContext();
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    string[] request = { context.Request.ContentType, context.Request.Headers["Cookie"], body };
                    byte[] reply = Encoding.UTF8.GetBytes("stored");
                    context.Response.OutputStream.Write(reply, 0, reply.Length);
                    context.Response.Close();
                    return request;
                });

                string output = ExampleProcess.Run("VeldedexExample.exe", "report.txt " + url + "upload sid=abc", dir,
                    "WININET_COOKIES", Path.Combine(dir, "cookies.txt"));

                // The wait is bounded so that a request that never arrives fails the test instead
                // of hanging it.
                Assert.True(received.Wait(60000), "no request came");
                string[] got = received.Result;
                // For "multipart/form-data; boundary=XYZ", IndexOf finds "boundary=", and adding
                // its 9 characters leaves "XYZ".
                string boundary = got[0].Substring(got[0].IndexOf("boundary=") + 9);
                Assert.Equal("sid=abc", got[1]);
                Assert.Equal("--" + boundary + "\r\nContent-Disposition: form-data; name=\"file\"; filename=\"report.txt\"\r\n"
                    + "Content-Type: application/octet-stream\r\n\r\nnet worth 42\r\n--" + boundary + "--\r\n", got[2]);
                Assert.Contains("server: stored", output);
            }
        }

        [Fact]
        public void UploadLeavesTheFileFree()
        {
            string file = Path.Combine(dir, "report.txt");
            File.WriteAllText(file, "net worth 42");
            string url;
            using (HttpListener listener = Listen(out url))
            {
                Task.Run(() =>
                {
                    HttpListenerContext context = listener.GetContext();
                    // The body is read to its end before replying, so the upload can finish
                    // sending.
                    new StreamReader(context.Request.InputStream).ReadToEnd();
                    context.Response.Close();
                });
                new UploadFile().Upload(file, url, "", "", new CookieContainer());
            }
            // Opening with FileShare.None throws if Upload still holds a handle on the file.
            using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
        }

        [Fact]
        public void ResponseCookiesAreEachStoredWithTheirOwnValue()
        {
            string cookies = Path.Combine(dir, "cookies.txt");
            Environment.SetEnvironmentVariable("WININET_COOKIES", cookies);
            string url;
            using (HttpListener listener = Listen(out url))
            {
                Task.Run(() =>
                {
                    HttpListenerContext context = listener.GetContext();
                    // Two separate Set-Cookie headers check that each cookie keeps its own value,
                    // joined as "a=1; sess=XYZ".
                    context.Response.Headers.Add("Set-Cookie", "a=1; Path=/");
                    context.Response.Headers.Add("Set-Cookie", "sess=XYZ; Path=/");
                    context.Response.Close();
                });
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.CookieContainer = new CookieContainer();
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    CookieManager.setIECookie(response);
            }
            Assert.Equal("a=1; sess=XYZ", CookieManager.getIECookie(url).Trim());
        }
    }
}
