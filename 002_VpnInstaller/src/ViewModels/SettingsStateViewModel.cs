/*
 * Installation settings screen: it copies the installer's current settings into editable
 * properties, validates the chosen folder, and on Install writes a new InstallationSettings back
 * to the installer before switching to the installation state. Folder validity is recomputed on
 * every read. The Install command is enabled only while the installer reports ReadyToInstall and
 * the folder passes both checks.
 */
using Vpn.Common.Helpers;
using Vpn.Common.ViewModels;
using Vpn.Installer.Models;
using Vpn.Installer.Properties;

namespace Vpn.Installer.ViewModels;

internal sealed class SettingsStateViewModel : StateViewModel
{
    private string _installationFolderPath;
    private string _invalidInstallationFolderPathMessage;
    private readonly IInstaller _installer;

    public SettingsStateViewModel(MainViewModel mainViewModel) : base(mainViewModel)
    {
        _installer = _mainViewModel.Installer;

        // Edits stay local to this screen until Install builds a new settings object.
        InstallationFolderPath = _installer.InstallationSettings.InstallationFolderPath;
        CreateDesktopShortcut = _installer.InstallationSettings.CreateDesktopShortcut;
        CreateStartMenuShortcut = _installer.InstallationSettings.CreateStartMenuShortcut;
        OpenApplicationAfterInstallation = _installer.InstallationSettings.OpenApplicationAfterInstallation;
        CloseInstallerAfterInstallation = _installer.InstallationSettings.CloseInstallerAfterInstallation;
        
        InstallCommand = new ViewModelCommand(_ =>
            {
                // The new object replaces the installer's settings wholesale, carrying all five
                // values from this screen.
                _installer.InstallationSettings =
                    new InstallationSettings(_installationFolderPath, CreateDesktopShortcut, CreateStartMenuShortcut, OpenApplicationAfterInstallation, CloseInstallerAfterInstallation);

                _mainViewModel.State = new InstallationStateViewModel(_mainViewModel);
            },
            _ => IsReadyForInstallation);

        // Whenever the command reports a change in executability, IsInstallationFolderValid is
        // re-raised so its binding re-reads it, which also re-runs the checks that set the error
        // message.
        InstallCommand.CanExecuteChanged += (sender, args) => RaisePropertyChanged(nameof(IsInstallationFolderValid));
    }

    public ViewModelCommand InstallCommand { get; }

    /// <summary>
    /// Получает или задает значение папки установки приложения
    /// </summary>
    public string InstallationFolderPath
    {
        get => _installationFolderPath;
        set
        {
            // Only a real change notifies; validity is raised too because it is computed from this
            // path.
            if (_installationFolderPath != value)
            {

                _installationFolderPath = value;
                RaisePropertyChanged(nameof(InstallationFolderPath));
                RaisePropertyChanged(nameof(IsInstallationFolderValid));
            }
        }
    }

    /// <summary>
    /// Возвращает значение валидности папки установки приложения
    /// </summary>
    public bool IsInstallationFolderValid => CheckInstallationFolderPathFormatValid() && CheckInstallationFolderPathIsNotRootPath();

    /// <summary>
    /// Возвращает значение готовности установки
    /// </summary>
    public bool IsReadyForInstallation => _installer.InstallationStatus == Models.InstallationStatus.ReadyToInstall && IsInstallationFolderValid;

    /// <summary>
    /// Получает или задает сообщение о невалидности выбранной папки установки приложения
    /// </summary>
    public string InvalidInstallationFolderPathMessage
    {
        // Set only by the two check methods, so it holds the text of the most recent failing
        // check.
        get => _invalidInstallationFolderPathMessage;
        private set
        {
            if (_invalidInstallationFolderPathMessage != value)
            {
                _invalidInstallationFolderPathMessage = value;
                RaisePropertyChanged(nameof(InvalidInstallationFolderPathMessage));
            }
        }
    }

    /// <summary>
    /// Получает или задает значение создания значка на рабочем столе
    /// </summary>
    public bool CreateDesktopShortcut { get; set; }

    /// <summary>
    /// Получает или задает значение создания значка в меню Пуск
    /// </summary>
    public bool CreateStartMenuShortcut { get; set; }

    /// <summary>
    /// Получает или задает значение запуска приложения после установки
    /// </summary>
    public bool OpenApplicationAfterInstallation { get; set; }
    
    /// <summary>
    /// Получает или задает значение закрытия установщика после установки
    /// </summary>
    public bool CloseInstallerAfterInstallation { get; set; }
    
    /// <summary>
    /// Runs first; since the validity expression uses &amp;&amp;, a bad format skips the root check
    /// and the message shows the format error.
    /// </summary>
    private bool CheckInstallationFolderPathFormatValid()
    {
        if (!FileSystemHelper.ValidateDirectoryPathFormat(_installationFolderPath))
        {
            // The message is written as a side effect of reading validity.
            InvalidInstallationFolderPathMessage = Resource.InvalidFolderPathFormat;
            return false;
        }

        return true;
    }

    /// <summary>
    /// Rejects a path the helper reports as a root, setting the matching message; reached only
    /// after the format check has passed.
    /// </summary>
    private bool CheckInstallationFolderPathIsNotRootPath()
    {
        if (FileSystemHelper.CheckDirectoryPathIsRootPath(_installationFolderPath))
        {
            InvalidInstallationFolderPathMessage = Resource.RootFolderCannotBeUsedForInstallation;
            return false;
        }

        return true;
    }
}
