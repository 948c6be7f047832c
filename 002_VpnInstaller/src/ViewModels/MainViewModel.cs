/*
 * Root view model that owns the shared installer and settings and holds the current screen state,
 * which each state replaces to navigate; construction starts at language selection.
 */
using Vpn.Common.ViewModels;
using Vpn.Installer.Models;
using Vpn.Common.UseCases.ApplicationSettings;

namespace Vpn.Installer.ViewModels;

internal sealed class MainViewModel : BaseViewModel
{
    private StateViewModel? _state;

    internal MainViewModel(IInstaller installer, IAppSettings appSettings)
    {
        Installer = installer;
        AppSettings = appSettings;

        State = new LanguageSelectionStateViewModel(this);
    }

    public IInstaller Installer { get; private set; }
    public IAppSettings AppSettings { get; }

    public StateViewModel? State
    {
        get => _state;
        internal set
        {
            // Assigning the same instance raises no notification.
            if (_state != value)
            {
                _state = value;
                RaisePropertyChanged();
            }
        }
    }

    /// <summary>
    /// Once Exit has cleared the installer, closing is allowed.
    /// </summary>
    public bool CanExit => Installer == null || !Installer.IsBusy;

    public void Exit()
    {
        if (Installer != null)
        {
            Installer.Dispose();
            // Clearing the reference makes a second Exit call do nothing.
            Installer = null!;
        }
    }
}
