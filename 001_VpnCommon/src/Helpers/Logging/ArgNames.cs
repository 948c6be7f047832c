/*
 * Argument keys that IpcLogger attaches to each log command; nameof makes each key's text equal
 * its identifier, so LogLevel is "LogLevel".
 */
namespace Vpn.Common.Helpers.Logging
{
    public static class ArgNames
    {
        public const string LogLevel = nameof(LogLevel);
        public const string Process = nameof(Process);
        public const string Version = nameof(Version);
        public const string Message = nameof(Message);
        public const string Exception = nameof(Exception);
    }
}
