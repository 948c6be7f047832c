/*
 * Action names sent as IPC commands to drive updates: preparing or cancelling a silent update,
 * shutting down for one, starting forced-update preparation, and reporting version, status and
 * error count. Values are upper-case strings, unlike the nameof constants elsewhere.
 */
namespace Vpn.Common.UseCases.IpcMessenger
{
    public static class Actions
    {
        // Actions
        public const string PrepareForSilentUpdate = "PREPARE_FOR_SILENT_UPDATE";
        public const string CancelPreparationForSilentUpdate = "CANCEL_PREPARATION_FOR_SILENT_UPDATE";
        public const string ShutdownForUpdate = "SHUTDOWN_FOR_UPDATE";
        public const string ReportCurrentVersion = "REPORT_CURRENT_VERSION";
        public const string ReportUpdateStatus = "REPORT_UPDATE_STATUS";
        public const string StartPreparationForForcedUpdate = "START_PREPARATION_FOR_FORCED_UPDATE";
        public const string ReportUpdateErrorsCount = "REPORT_UPDATE_ERRORS_COUNT";
    }
}
