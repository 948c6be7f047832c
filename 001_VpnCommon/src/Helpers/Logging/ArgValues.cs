/*
 * Level names sent as the LogLevel value; IpcLogger never sends DEBUG, because its Debug method is
 * empty.
 */
namespace Vpn.Common.Helpers.Logging
{
    public static class ArgValues
    {
        public const string DEBUG = nameof(DEBUG);
        public const string INFO = nameof(INFO);
        public const string WARN = nameof(WARN);
        public const string ERROR = nameof(ERROR);
        public const string FATAL = nameof(FATAL);
    }
}
