/*
 * Collects the Local AppData folder of every user hive loaded under HKEY_USERS, reading each
 * hive's Shell Folders key. It keeps only the paths that exist on disk.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;

namespace Vpn.Common.Helpers
{
    public static class WindowsRegistryHelper
    {
        public static List<string> GetAllAppDataLocalFolderPaths()
        {
            var userSids = Registry.Users.GetSubKeyNames();
            var allAppDataLocalFolderPaths = new List<string>();

            foreach (var userSid in userSids)
            {
                // The hive name is put in place of $SID$ to build each user's key path.
                var appDataLocalFolderPath =
                    Registry.GetValue(
                            "HKEY_USERS\\$SID$\\Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Shell Folders"
                                .Replace("$SID$", userSid),
                            "Local AppData",
                            null) as
                        string;

                // Registry.GetValue returns null when the key is absent, and
                // Directory.Exists(null) is false, so subkeys that have no Shell Folders key are
                // skipped.
                if (Directory.Exists(appDataLocalFolderPath)) allAppDataLocalFolderPaths.Add(appDataLocalFolderPath);
            }

            return allAppDataLocalFolderPaths;
        }
    }
}
