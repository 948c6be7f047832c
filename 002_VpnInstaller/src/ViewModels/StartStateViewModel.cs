/*
 * The wizard's start screen: each of its four commands swaps the main view model's State for a
 * freshly built screen. Nothing is kept between visits, so returning from the terms or privacy
 * screen builds a new start screen rather than restoring this one.
 */
using Vpn.Common.ViewModels;

namespace Vpn.Installer.ViewModels;

internal sealed class StartStateViewModel : StateViewModel
{
    public StartStateViewModel(MainViewModel mainViewModel) : base(mainViewModel)
    {
        // Installs with the installer's current settings, the defaults unless the settings screen
        // replaced them.
        InstallCommand = new ViewModelCommand(_ => _mainViewModel.State = new InstallationStateViewModel(_mainViewModel));
        SettingsCommand = new ViewModelCommand(_ => _mainViewModel.State = new SettingsStateViewModel(_mainViewModel));
        // The terms and privacy screens offer a Back command that creates the new start screen.
        TermsOfServiceCommand = new ViewModelCommand(_ => _mainViewModel.State = new TermsOfServiceStateViewModel(_mainViewModel));
        PrivacyPolicyCommand = new ViewModelCommand(_ => _mainViewModel.State = new PrivacyPolicyStateViewModel(_mainViewModel));
    }

    public ViewModelCommand InstallCommand { get; }
    public ViewModelCommand SettingsCommand { get; }
    public ViewModelCommand TermsOfServiceCommand { get; }
    public ViewModelCommand PrivacyPolicyCommand { get; }
}
