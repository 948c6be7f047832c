/*
 * Terms-of-service screen whose only command, Back, returns to a newly built start screen rather
 * than the previous one.
 */
using Vpn.Common.ViewModels;

namespace Vpn.Installer.ViewModels;

internal sealed class TermsOfServiceStateViewModel : StateViewModel
{
    public TermsOfServiceStateViewModel(MainViewModel mainViewModel) : base(mainViewModel)
    {
        BackCommand = new ViewModelCommand(_ => _mainViewModel.State = new StartStateViewModel(_mainViewModel));
    }

    public ViewModelCommand BackCommand { get; }
}
