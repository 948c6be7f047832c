/*
 * Privacy policy screen whose only command goes back by creating a fresh start state rather than
 * restoring a stored one.
 */
using Vpn.Common.ViewModels;

namespace Vpn.Installer.ViewModels;

internal sealed class PrivacyPolicyStateViewModel : StateViewModel
{
    public PrivacyPolicyStateViewModel(MainViewModel mainViewModel) : base(mainViewModel)
    {
        BackCommand = new ViewModelCommand(_ => _mainViewModel.State = new StartStateViewModel(_mainViewModel));
    }

    public ViewModelCommand BackCommand { get; }
}
