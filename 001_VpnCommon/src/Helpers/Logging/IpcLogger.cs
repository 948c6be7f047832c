/*
 * Forwards log messages over IPC to the VpnLogger endpoint instead of writing files. Each instance
 * creates and starts its own messenger at construction. Every Info, Warn, Error or Fatal call
 * becomes a non-blocking LOG_MESSAGE command carrying the level, process name, version and any
 * text and exception, while Debug calls are dropped.
 */
using System;
using System.Collections.Generic;
using Vpn.Common.UseCases.IpcMessenger;
using static Vpn.Common.Helpers.Logging.ArgValues;
using static Vpn.Common.Helpers.Logging.ArgNames;
using static Vpn.Common.Helpers.Logging.Actions;

namespace Vpn.Common.Helpers.Logging
{
    public sealed class IpcLogger : ILogger
    {
        private readonly string _appName;
        private readonly string _appVersion;
        private readonly IIpcMessenger _messenger;

        public IpcLogger(string appName)
        {
            _appName = appName;
            _appVersion = AppHelper.GetAppVersionWithoutRevision();
            // A new GUID name gives each logger its own endpoint, so several loggers don't share
            // one name.
            _messenger = new IpcMessenger(Guid.NewGuid().ToString());
            _messenger.Start();
        }

        /// <summary>
        /// Empty, so debug text never leaves the process.
        /// </summary>
        public void Debug(string message, Exception exception = null)
        {
        }

        public void Info(string message, Exception exception = null)
        {
            WriteLog(INFO, message, exception);
        }

        public void Warn(string message, Exception exception = null)
        {
            WriteLog(WARN, message, exception);
        }

        public void Error(string message, Exception exception = null)
        {
            WriteLog(ERROR, message, exception);
        }

        public void Fatal(string message, Exception exception = null)
        {
            WriteLog(FATAL, message, exception);
        }

        private void WriteLog(string logLevel, string message, Exception exception = null)
        {
            // Level, process and version are always sent; Version is qualified because a bare name
            // would also match System.Version, and Exception below likewise clashes with
            // System.Exception.
            var args = new List<Argument>()
            {
                new Argument(LogLevel, logLevel),
                new Argument(Process, _appName),
                new Argument(ArgNames.Version, _appVersion)
            };

            // A null message or exception is left out, and the exception goes as its ToString
            // text, stack trace included.
            if (message != null)
                args.Add(new Argument(Message, message));

            if (exception != null)
                args.Add(new Argument(ArgNames.Exception, exception.ToString()));

            // Fire-and-forget send, so logging does not wait on the logger process.
            _messenger.SendCommandAsync(new CommandInfo(LOG_MESSAGE, MessengerNames.VpnLogger, args));
        }
    }
}
