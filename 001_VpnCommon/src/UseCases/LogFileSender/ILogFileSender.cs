/*
 * Sends a log file by path, either normally or silently.
 */
namespace Vpn.Common.UseCases.LogFileSender
{
    public interface ILogFileSender
    {
        void Send(string logFilePath);
        void SendSilently(string logFilePath);
    }
}
