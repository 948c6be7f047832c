/*
 * Slash-prefixed command-line switches, kept as literal strings. They cover install and uninstall,
 * desktop and Start menu shortcuts, quiet mode, the update steps (including install and uninstall
 * after a failed update), and start, status and startup.
 */
namespace Vpn.Common
{
    public static class CmdFlags
    {
        public const string Install = @"/Install";
        public const string Uninstall = @"/Uninstall";
        public const string Update = @"/Update";
        public const string Updated = @"/Updated";
        public const string DesktopShortcut = @"/DesktopShortcut";
        public const string StartMenuShortcut = @"/StartMenuShortcut";
        public const string Quiet = @"/Quiet";
        public const string InstallForUpdate = @"/InstallForUpdate";
        public const string UninstallAfterFailedUpdate = @"/UninstallAfterFailedUpdate";
        public const string InstallAfterFailedUpdate = @"/InstallAfterFailedUpdate";
        public const string Start = @"/Start";
        public const string Status = @"/Status";
        public const string Startup = @"/Startup";
    }
}
