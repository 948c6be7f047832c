/*
 * Defines the contract an installer offers its caller: initialize, install, then launch. Status
 * and progress are readable as properties and are announced through two parameterless events. The
 * status enum has one value for each working stage, plus a separate failure value for each stage
 * that can fail.
 */
using System;
using System.Threading.Tasks;

namespace Vpn.Installer.Models
{
    internal interface IInstaller : IDisposable
    {
        Task InitializeAsync();
        Task InstallAsync();
        void LaunchApp();
        InstallationSettings InstallationSettings { get; set; }
        InstallationStatus InstallationStatus { get; }
        double InstallationProgress { get; }
        bool IsBusy { get; }
        bool IsInstallationFailed { get; }
        bool IsInstalledApplicationLaunched { get; }

        event Action InstallationStatusChanged;
        event Action InstallationProgressChanged;
    }

    internal enum InstallationStatus
    {
        NonInitialized,
        LatestVersionAppDetectionFailed,
        ReadyToInstall,
        DownloadingArchive,
        ArchiveDownloadFailed,
        UninstallingOldApp,
        UninstallingOldAppFailed,
        AppRootDirectoryCreationFailed,
        ExtractingArchive,
        ArchiveExtractionFailed,
        Installing,
        InstallationFailed,
        Completed
    }
}
