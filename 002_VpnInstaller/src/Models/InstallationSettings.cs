/*
 * Immutable record of the installer's options: the target folder and four switches for the two
 * shortcuts, launching the app and closing the installer. The installer's InstallationSettings
 * setter rejects null and a drive-root folder, as the tests show. The finish screen reads the last
 * two flags once installation completes.
 */
namespace Vpn.Installer.Models;

/// <summary>
/// The user's installation choices; a change means a new object.
/// </summary>
internal sealed class InstallationSettings
{
    public InstallationSettings(string installationFolderPath, bool createDesktopShortcut, bool createStartMenuShortcut,
        bool openApplicationAfterInstallation, bool closeInstallerAfterInstallation)
    {
        InstallationFolderPath = installationFolderPath;
        CreateDesktopShortcut = createDesktopShortcut;
        CreateStartMenuShortcut = createStartMenuShortcut;
        OpenApplicationAfterInstallation = openApplicationAfterInstallation;
        CloseInstallerAfterInstallation = closeInstallerAfterInstallation;
    }

    public string InstallationFolderPath { get; }
    public bool CreateDesktopShortcut { get; }
    public bool CreateStartMenuShortcut { get; }
    public bool OpenApplicationAfterInstallation { get; }
    public bool CloseInstallerAfterInstallation { get; }
}
