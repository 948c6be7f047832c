/*
 * Event names for IPC messages about update progress: prepared for a silent update, exited for
 * update, completed, failed, and a general state change.
 */
namespace Vpn.Common.UseCases.IpcMessenger
{
    public static class Events
    {
        // Events
        public const string PreparedForSilentUpdate = "PREPARED_FOR_SILENT_UPDATE";
        public const string ExitedForUpdate = "EXITED_FOR_UPDATE";
        public const string UpdateCompleted = "UPDATE_COMPLETED";
        public const string UpdateFailed = "UPDATE_FAILED";
        public const string UpdateStateChanged = "UPDATE_STATE_CHANGED";
    }
}
