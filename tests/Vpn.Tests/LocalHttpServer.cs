/*
 * Picks a free loopback port, starts an HttpListener on it and begins serving from the
 * constructor. RequestBody completes after the response has been sent, so a test can await it to
 * inspect what the client posted. Dispose closes the listener.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Vpn.Tests
{
    /// <summary>
    /// Answers the first request on 127.0.0.1 with a fixed status and body.
    /// </summary>
    internal sealed class LocalHttpServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        public LocalHttpServer(int statusCode, byte[] body = null)
        {
            // Port 0 makes the system assign a free port, which is read back and released so that
            // HttpListener can take it.
            var portListener = new TcpListener(IPAddress.Loopback, 0);
            portListener.Start();
            var port = ((IPEndPoint)portListener.LocalEndpoint).Port;
            portListener.Stop();

            Url = $"http://127.0.0.1:{port}/";
            _listener.Prefixes.Add(Url);
            _listener.Start();
            // Not awaited: the task waits for the first request, and a null body becomes an empty
            // response.
            RequestBody = ServeAsync(statusCode, body ?? Array.Empty<byte>());
        }

        public string Url { get; }

        public Task<string> RequestBody { get; }

        private async Task<string> ServeAsync(int statusCode, byte[] body)
        {
            var context = await _listener.GetContextAsync();
            string requestBody;
            using (var reader = new StreamReader(context.Request.InputStream))
            {
                requestBody = await reader.ReadToEndAsync();
            }

            context.Response.StatusCode = statusCode;
            // Setting the length before writing tells the client where the body ends; it is 0 for
            // an empty body.
            context.Response.ContentLength64 = body.Length;
            await context.Response.OutputStream.WriteAsync(body, 0, body.Length);
            context.Response.Close();

            return requestBody;
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
