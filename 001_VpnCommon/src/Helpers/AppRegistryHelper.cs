using Microsoft.Win32;
using Vpn.Common.Models;

namespace Vpn.Common.Helpers
{
    public static class AppRegistryHelper
    {
        private const string APP_UNINSTALL_KEY_PATH = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\Vpn";

        /// <summary>
        ///     Returns null when no app is installed.
        /// </summary>
        public static AppRegistryInfo GetAppRegistryInfo()
        {
            using (var registryKey = Registry.LocalMachine.OpenSubKey(APP_UNINSTALL_KEY_PATH))
            {
                // A key without the bin folder value can't be uninstalled, so it counts as absent.
                if (registryKey?.GetValue(RegistryKeyNames.APP_BIN_DIRECTORY) is string appBinFolderPath)
                    return new AppRegistryInfo(appBinFolderPath);
            }

            return null;
        }
    }
}
