/*
 * Screen state for failed initialization, whose only command shuts down the whole WPF application
 * through Application.Current.
 */
using System.Windows;
using Vpn.Common.ViewModels;

namespace Vpn.Installer.ViewModels;

internal sealed class FailedInitializationStateViewModel : StateViewModel
{
    public FailedInitializationStateViewModel(MainViewModel mainViewModel) : base(mainViewModel)
    {
        ExitInstallerCommand = new ViewModelCommand(_ => Application.Current.Shutdown());
    }

    public ViewModelCommand ExitInstallerCommand { get; }
}
