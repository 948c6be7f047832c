/*
 * Sets up log4net to write plain lines to one file and hands out Log4NetLogger wrappers. Each
 * Create call first rebuilds the root of the shared default repository with a new rolling file
 * appender for the given path, then fetches the named log4net logger. Loggers created earlier
 * still write through that root, so they also move to the newest path.
 */
using System.Text;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;

namespace Vpn.Common.Helpers.Logging
{
    public sealed class Log4NetLoggerFactory : ILoggerFactory
    {
        public ILogger Create(string name, string version, string logFilePath)
        {
            Configure(logFilePath);
            var logger = log4net.LogManager.GetLogger(name);
            return new Log4NetLogger(name, version, logger);
        }

        private void Configure(string logFilePath)
        {
            var hierarchy = (Hierarchy)log4net.LogManager.GetRepository();
            // Clearing first keeps repeated Create calls from stacking appenders on the same root.
            hierarchy.Root.RemoveAllAppenders();

            var appender = CreateRollingFileAppender(logFilePath);
            hierarchy.Root.AddAppender(appender);

            hierarchy.Configured = true;

            BasicConfigurator.Configure(hierarchy);
        }

        private RollingFileAppender CreateRollingFileAppender(string logFilePath)
        {
            // Message and newline only, because Log4NetLogger already formats each message as a
            // full JSON line.
            var layout = new PatternLayout(@"%message%newline");
            layout.ActivateOptions();

            // Size rolling with zero backups keeps no numbered backup files, so log4net truncates
            // the single file at its size limit; the Info threshold passes everything
            // Log4NetLogger writes.
            var appender = new RollingFileAppender
            {
                File = logFilePath,
                AppendToFile = true,
                RollingStyle = RollingFileAppender.RollingMode.Size,
                MaxSizeRollBackups = 0,
                StaticLogFileName = true,
                Encoding = Encoding.UTF8,
                Layout = layout,
                Threshold = Level.Info
            };
            // Applies the properties set above and opens the file, so the appender is ready for
            // use.
            appender.ActivateOptions();

            return appender;
        }
    }
}
