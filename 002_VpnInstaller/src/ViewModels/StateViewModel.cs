using Vpn.Common.ViewModels;

namespace Vpn.Installer.ViewModels;

/// <summary>
/// Base of every screen of the wizard; a screen moves on by setting the main view model's State.
/// </summary>
internal abstract class StateViewModel : BaseViewModel
{
    protected readonly MainViewModel _mainViewModel;

    protected StateViewModel(MainViewModel mainViewModel)
    {
        _mainViewModel = mainViewModel;
    }
}
