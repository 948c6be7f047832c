/*
 * Writes each log entry as one JSON object through a log4net logger, stamping it with the app name
 * and version given at construction. Every level is passed to log4net's Info, with the real level
 * held in the lvl field, so log4net filtering sees only Info. Debug calls write nothing.
 */
using System;
using log4net;
using Newtonsoft.Json;

namespace Vpn.Common.Helpers.Logging
{
    internal sealed class Log4NetLogger : ILogger
    {
        private readonly ILog _logger;
        private readonly string _appName;
        private readonly string _appVersion;

        public Log4NetLogger(string appName, string appVersion, ILog logger)
        {
            _logger = logger;
            _appName = appName;
            _appVersion = appVersion;
        }

        public void Debug(string message, Exception exception = null)
        {
        }

        public void Info(string message, Exception exception = null)
        {
            _logger.Info(CreateLogLine(@"INFO", message, exception));
        }

        public void Warn(string message, Exception exception = null)
        {
            _logger.Info(CreateLogLine(@"WARN", message, exception));
        }

        public void Error(string message, Exception exception = null)
        {
            _logger.Info(CreateLogLine(@"ERROR", message, exception));
        }

        public void Fatal(string message, Exception exception = null)
        {
            _logger.Info(CreateLogLine(@"FATAL", message, exception));
        }

        /// <summary>
        /// Example: Warn("low disk") gives
        /// {"dt":"…","lvl":"WARN","src":name,"ver":version,"msg":"low disk"}, with the time in UTC
        /// to milliseconds; exc is left out without an exception, while a null message is written
        /// as null.
        /// </summary>
        private string CreateLogLine(string level, string message, Exception exception)
        {
            var data = new LogLine
            {
                DateTime = DateTime.UtcNow.ToString(@"yyyy-MM-dd HH:mm:ss.fff"),
                Level = level,
                Source = _appName,
                SourceVersion = _appVersion,
                Message = message,
                Exception = exception?.ToString()
            };

            return JsonConvert.SerializeObject(data);
        }
    }
}
