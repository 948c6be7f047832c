/*
 * Values for update arguments, each equal to its identifier. Undefined, Normal,
 * ForcedUpdateRequired and MaxFailedUpdateAttemptsReached read as overall states, while the rest
 * name update steps, from downloading through starting or failed preparation.
 */
namespace Vpn.Common.UseCases.IpcMessenger
{
    public static class ArgValues
    {
        public const string Undefined = nameof(Undefined);
        public const string Normal = nameof(Normal);
        public const string ForcedUpdateRequired = nameof(ForcedUpdateRequired);
        public const string MaxFailedUpdateAttemptsReached = nameof(MaxFailedUpdateAttemptsReached);
        public const string DownloadingUpdate = nameof(DownloadingUpdate);
        public const string PreparingUpdate = nameof(PreparingUpdate);
        public const string StartingUpdate = nameof(StartingUpdate);
        public const string UpdatePreparationFailed = nameof(UpdatePreparationFailed);
    }
}
