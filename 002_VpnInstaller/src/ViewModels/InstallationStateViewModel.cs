/*
 * Drives the installation screen: it subscribes to the shared installer's status and progress
 * events, re-raises them as bindable properties, and runs the install when the view calls
 * InstallAsync. On Completed it detaches its handlers and moves to the success state; on any other
 * final status it stays, so the status text and exit command remain visible.
 */
using System;
using System.Windows;
using System.Threading.Tasks;
using Vpn.Installer.Models;
using Vpn.Installer.Properties;
using Vpn.Common.ViewModels;

namespace Vpn.Installer.ViewModels;

internal sealed class InstallationStateViewModel : StateViewModel
{
    private readonly IInstaller _installer;

    public InstallationStateViewModel(MainViewModel mainViewModel) : base(mainViewModel)
    {
        _installer = _mainViewModel.Installer;
        _installer.InstallationStatusChanged += OnInstallationStatusChanged;
        _installer.InstallationProgressChanged += OnInstallationProgressChanged;

        ExitInstallerCommand = new ViewModelCommand(_ => Application.Current.Shutdown());
    }

    public bool IsInstallationInProgress => _installer.IsBusy;
    public bool HasInstallationError => _installer.IsInstallationFailed;
    public ViewModelCommand ExitInstallerCommand { get; }

    /// <summary>
    /// Failure statuses join the general error heading and the specific reason with a space; any
    /// unlisted status, such as Completed or ReadyToInstall, yields an empty string.
    /// </summary>
    public string? InstallationStatus =>
        _installer.InstallationStatus switch
        {
            Models.InstallationStatus.DownloadingArchive => Resource.DownloadingInstallationFiles,
            Models.InstallationStatus.UninstallingOldApp => Resource.UninstallingOldApplication,
            Models.InstallationStatus.ExtractingArchive => Resource.ExtractingInstallationFiles,
            Models.InstallationStatus.Installing => Resource.RegisteringInstallation,
            Models.InstallationStatus.ArchiveDownloadFailed => $"{Resource.InstallationError} {Resource.FailedToDownloadInstallationFiles}",
            Models.InstallationStatus.UninstallingOldAppFailed => $"{Resource.InstallationError} {Resource.FailedToUninstallOldApplication}",
            Models.InstallationStatus.AppRootDirectoryCreationFailed => $"{Resource.InstallationError} {Resource.FailedToCreateInstallationFolder}",
            Models.InstallationStatus.ArchiveExtractionFailed => $"{Resource.InstallationError} {Resource.FailedToExtractInstallationFiles}",
            Models.InstallationStatus.InstallationFailed => $"{Resource.InstallationError} {Resource.FailedToRegisterInstallation}",
            _ => string.Empty,
        };

    /// <summary>
    /// The cast truncates, so a progress of 0.457 gives 45 rather than 46.
    /// </summary>
    public int ProgressPercentage => (int)(_installer.InstallationProgress * 100);

    public async Task InstallAsync()
    {
        await _installer.InstallAsync();

        if (_installer.InstallationStatus == Models.InstallationStatus.Completed)
        {
            // Handlers are detached before the switch so this replaced screen no longer reacts to
            // installer events.
            _installer.InstallationStatusChanged -= OnInstallationStatusChanged;
            _installer.InstallationProgressChanged -= OnInstallationProgressChanged;
            _mainViewModel.State = new SuccessfulFinishStateViewModel(_mainViewModel);
        }
    }

    private void OnInstallationStatusChanged()
    {
        // A status change can also flip the busy and failure flags, so all three bound properties
        // are refreshed together.
        RaisePropertyChanged(nameof(InstallationStatus));
        RaisePropertyChanged(nameof(IsInstallationInProgress));
        RaisePropertyChanged(nameof(HasInstallationError));
    }

    private void OnInstallationProgressChanged()
    {
        RaisePropertyChanged(nameof(ProgressPercentage));
    }
}
