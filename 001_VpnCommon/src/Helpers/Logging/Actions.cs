/*
 * Action names for logger IPC commands, each equal to its identifier.
 */
namespace Vpn.Common.Helpers.Logging
{
    public static class Actions
    {
        public const string LOG_MESSAGE = nameof(LOG_MESSAGE);
        public const string SEND_LOGS = nameof(SEND_LOGS);
    }
}
