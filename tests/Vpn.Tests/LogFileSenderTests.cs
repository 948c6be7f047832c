/*
 * Tests LogFileSender against LocalHttpServer. The first test uploads a log file that the logger
 * still holds open and expects the JSON log lines and the uuid in the form body. The second checks
 * that Send throws on a 500 while SendSilently doesn't.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Vpn.Common.Helpers.Logging;
using Vpn.Common.UseCases.LogFileSender;
using Xunit;

namespace Vpn.Tests
{
    public sealed class LogFileSenderTests
    {
        [Fact]
        public async Task Send_UploadsTheOpenLogFileWithTheUuid()
        {
            var logFilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".log");
            // The logger keeps the file open, so the sender must open it with shared read and
            // write.
            var logger = new Log4NetLoggerFactory().Create("Vpn.Installer", "1.2.3", logFilePath);
            logger.Info("Starting installer...");
            logger.Error("Archive download failed.", new InvalidOperationException("no network"));

            using (var server = new LocalHttpServer(200))
            {
                new LogFileSender(server.Url, "UUID-1234").Send(logFilePath);

                var body = await server.RequestBody;
                // Matches one JSON line: level, source, version and message, in that order.
                Assert.Contains("\"lvl\":\"INFO\",\"src\":\"Vpn.Installer\",\"ver\":\"1.2.3\",\"msg\":\"Starting installer...\"}", body);
                Assert.Contains("\"lvl\":\"ERROR\"", body);
                Assert.Contains("no network", body);
                Assert.Contains("UUID-1234", body);
            }
        }

        [Fact]
        public async Task Send_ThrowsOnAnErrorStatus_SendSilentlyDoesNot()
        {
            // The content doesn't matter here; only the status code does.
            var logFilePath = Path.GetTempFileName();
            File.WriteAllText(logFilePath, "{}");

            using (var server = new LocalHttpServer(500))
            {
                Assert.Throws<HttpRequestException>(() => new LogFileSender(server.Url, "UUID").Send(logFilePath));
            }

            // A new server, since each one answers a single request.
            using (var server = new LocalHttpServer(500))
            {
                new LogFileSender(server.Url, "UUID").SendSilently(logFilePath);
                // The body still arrives, so SendSilently posted the file before swallowing the
                // 500 error.
                Assert.Contains("UUID", await server.RequestBody);
            }
        }
    }
}
