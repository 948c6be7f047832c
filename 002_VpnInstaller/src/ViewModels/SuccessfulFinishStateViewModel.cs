using System.Windows;
using Vpn.Common.ViewModels;
using Wpf.Localization;

namespace Vpn.Installer.ViewModels;

/// <summary>
/// Carries out the choices that apply once the installation completed.
/// </summary>
internal sealed class SuccessfulFinishStateViewModel : StateViewModel
{
    public SuccessfulFinishStateViewModel(MainViewModel mainViewModel) : base(mainViewModel)
    {
        ExitInstallerCommand = new ViewModelCommand(_ => Application.Current.Shutdown());

        // Stored before the launch, so the installed app opens in the language picked on the first
        // screen.
        _mainViewModel.AppSettings.CultureSetting.SelectedCulture = CultureChangeNotifier.Instance.CurrentCulture.Name;

        var installationSettings = _mainViewModel.Installer.InstallationSettings;

        if (installationSettings.OpenApplicationAfterInstallation)
            _mainViewModel.Installer.LaunchApp();

        if (installationSettings.CloseInstallerAfterInstallation)
            ExitInstallerCommand.Execute(null);
    }

    public ViewModelCommand ExitInstallerCommand { get; }
}
