/*
 * Builds a named, versioned logger that writes to the given log file path.
 */
namespace Vpn.Common.Helpers.Logging
{
    public interface ILoggerFactory
    {
        ILogger Create(string name, string version, string logFilePath);
    }
}
