/*
 * Startup state that waits one second, asks the shared installer to initialize, and then switches
 * the window's state when the installer reports a status.
 */
using System.Threading.Tasks;
using Vpn.Installer.Models;

namespace Vpn.Installer.ViewModels;

internal sealed class InitializationStateViewModel : StateViewModel
{
    public InitializationStateViewModel(MainViewModel mainViewModel) : base(mainViewModel)
    {
        mainViewModel.Installer.InstallationStatusChanged += HandleInstallationStatusChanged;
    }

    public async Task InitializeAsync()
    {
        await Task.Delay(1000);

        await _mainViewModel.Installer.InitializeAsync();
    }

    private void HandleInstallationStatusChanged()
    {
        // Only these two statuses change the screen; any other status leaves this state in place.
        if (_mainViewModel.Installer.InstallationStatus == InstallationStatus.ReadyToInstall)
            _mainViewModel.State = new StartStateViewModel(_mainViewModel);
        else if (_mainViewModel.Installer.InstallationStatus == InstallationStatus.LatestVersionAppDetectionFailed)
            _mainViewModel.State = new FailedInitializationStateViewModel(_mainViewModel);
    }
}
