/*
 * Endpoint names for the processes that exchange IPC messages; each joins a role prefix to one
 * shared suffix, and IpcLogger sends its log commands to VpnLogger.
 */
namespace Vpn.Common.UseCases.IpcMessenger
{
    public static class MessengerNames
    {
        public const string VpnLauncher = "VpnLauncher_D40CE335-0BBD-4AD4-9577-073E55E45C6F";
        public const string VpnClient = "VpnClient_D40CE335-0BBD-4AD4-9577-073E55E45C6F";
        public const string VpnService = "VpnService_D40CE335-0BBD-4AD4-9577-073E55E45C6F";
        public const string VpnSetup = "VpnSetup_D40CE335-0BBD-4AD4-9577-073E55E45C6F";
        public const string VpnLogger = "VpnLogger_D40CE335-0BBD-4AD4-9577-073E55E45C6F";
    }
}
