/*
 * Uploads a log file as a multipart form POST, together with an id, to a URL fixed at
 * construction. Send reads the whole file into memory first, then posts it through
 * Helpers.HttpClient.Instance and waits for the response synchronously. SendSilently wraps Send
 * and drops every exception, for callers that must not fail when the upload is lost.
 */
using System.IO;
using System.Net.Http;

namespace Vpn.Common.UseCases.LogFileSender
{
    public sealed class LogFileSender : ILogFileSender
    {
        private readonly string _uploadUrl;
        private readonly string _uuid;

        public LogFileSender(string uploadUrl, string uuid)
        {
            _uploadUrl = uploadUrl;
            _uuid = uuid;
        }

        /// <summary>
        /// Blocks until the upload ends, since it runs while the process is exiting; throws when it
        /// fails.
        /// </summary>
        public void Send(string logFilePath)
        {
            byte[] logFileBytes;

            // log4net still holds the file open for writing.
            using (var fileStream = new FileStream(logFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var memoryStream = new MemoryStream())
            {
                fileStream.CopyTo(memoryStream);
                logFileBytes = memoryStream.ToArray();
            }

            using (var content = new MultipartFormDataContent())
            {
                // The part carries the file's own name, for example "abc.log" for a path ending in
                // abc.log.
                content.Add(new ByteArrayContent(logFileBytes), "file", Path.GetFileName(logFilePath));
                content.Add(new StringContent(_uuid), "uuid");

                using (var response = Helpers.HttpClient.Instance.PostAsync(_uploadUrl, content).GetAwaiter().GetResult())
                {
                    // A non-success status such as 500 becomes an HttpRequestException, which Send
                    // lets through and SendSilently swallows.
                    response.EnsureSuccessStatusCode();
                }
            }
        }

        public void SendSilently(string logFilePath)
        {
            try
            {
                Send(logFilePath);
            }
            catch
            {
                // ignored
            }
        }
    }
}
