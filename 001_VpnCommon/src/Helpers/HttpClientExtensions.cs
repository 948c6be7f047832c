/*
 * Streams an HTTP download to a local file in 8 KB chunks and reports progress as a fraction of
 * the declared content length. Cancellation, a failed status or a write error ends the call with
 * an exception.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Vpn.Common.Helpers
{
    public static class HttpClientExtensions
    {
        /// <summary>
        ///     Downloads a file to the specified local path. Throws an exception if the download fails, as well as when the
        ///     provided cancellation tokens are cancelled.
        /// </summary>
        public static async Task DownloadFileAsync(this System.Net.Http.HttpClient httpClient, string downloadUrl,
            string downloadedFilePath, Action<double> downloadProgress = null,
            CancellationToken token = new CancellationToken())
        {
            // ResponseHeadersRead returns as soon as the headers arrive, so the body is read from
            // the stream in chunks instead of being buffered whole in memory first.
            using (var response = await httpClient
                .GetAsync(downloadUrl, HttpCompletionOption.ResponseHeadersRead, token)
                .ConfigureAwait(false))
            {
                response.EnsureSuccessStatusCode();

                // ContentLength is null when the server sends no length, and progress is then
                // never reported.
                var totalBytesToRead = response.Content.Headers.ContentLength;

                using (var contentStream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
                {
                    long totalReadBytes = 0;
                    var buffer = new byte[8192];
                    // FileMode.Create truncates an existing file at this path. The last argument
                    // opens the file for asynchronous I/O, matching the WriteAsync calls below.
                    using (var fileStream = new FileStream(downloadedFilePath, FileMode.Create, FileAccess.Write,
                        FileShare.None, buffer.Length, true))
                    {
                        while (true)
                        {
                            var readBytes = await contentStream
                                .ReadAsync(buffer, 0, buffer.Length, token)
                                .ConfigureAwait(false);

                            // A read of zero bytes means the body has ended.
                            if (readBytes == 0) break;

                            await fileStream.WriteAsync(buffer, 0, readBytes, token)
                                .ConfigureAwait(false);

                            totalReadBytes += readBytes;

                            // The fraction is reported only with a known, positive length. For
                            // example, 16384 of 65536 bytes read gives 0.25.
                            if (downloadProgress != null && totalBytesToRead.HasValue)
                                if (totalBytesToRead.Value > 0)
                                    downloadProgress((double) totalReadBytes / totalBytesToRead.Value);
                        }
                    }
                }
            }
        }
    }
}
