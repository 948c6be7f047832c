/*
 * Registers an app to start at Windows logon in two ways. One is a named value under the Run
 * registry key, per user in HKCU or for all users in HKLM. The other is a .lnk shortcut in the
 * user's Startup folder or in the common one. The add, remove and check methods are keyed by
 * appTitle, which is the registry value name or the shortcut name without ".lnk". Ten of the
 * twelve methods catch every exception and return false, so a missing entry and a denied write
 * look the same. The two folder checks let exceptions through.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using IWshRuntimeLibrary;
using Microsoft.Win32;

namespace Vpn.Common.Helpers
{
    public static class WindowsAppStartupHelper
    {
        /// <summary>
        ///     Value must be in format: "C:\Programs\MyApp.exe"
        /// </summary>
        public static bool AddAppToStartupInRegistryForCurrentUser(string appTitle, string appPath)
        {
            try
            {
                // OpenSubKey returns null when the key is missing. The SetValue call then throws,
                // and that exception is caught and gives false.
                using (var registryKey = Registry.CurrentUser.OpenSubKey(
                    "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true))
                {
                    // An existing value with the same name is replaced, so adding twice keeps one
                    // entry with the latest path.
                    registryKey.SetValue(appTitle, appPath);

                    return true;
                }
            }
            catch
            {
                // ignored
            }

            return false;
        }

        /// <summary>
        ///     Value must be in format: "C:\Programs\MyApp.exe"
        /// </summary>
        public static bool AddAppToStartupInRegistryForAllUsers(string appTitle, string appPath)
        {
            try
            {
                // Opening HKLM for writing usually needs administrator rights. A denied open
                // throws and ends in false.
                using (var registryKey = Registry.LocalMachine.OpenSubKey(
                    "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true))
                {
                    registryKey.SetValue(appTitle, appPath);

                    return true;
                }
            }
            catch
            {
                // ignored
            }

            return false;
        }

        public static bool RemoveAppFromStartupInRegistryForCurrentUser(string appTitle)
        {
            try
            {
                using (var registryKey = Registry.CurrentUser.OpenSubKey(
                    "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true))
                {
                    // DeleteValue throws when the value doesn't exist, so removing an absent entry
                    // also returns false.
                    registryKey.DeleteValue(appTitle);

                    return true;
                }
            }
            catch
            {
                // ignored
            }

            return false;
        }

        public static bool RemoveAppFromStartupInRegistryForAllUsers(string appTitle)
        {
            try
            {
                using (var registryKey = Registry.LocalMachine.OpenSubKey(
                    "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true))
                {
                    // The same as the per-user removal, but writes under HKLM, so a denied open
                    // also ends in false.
                    registryKey.DeleteValue(appTitle);

                    return true;
                }
            }
            catch
            {
                // ignored
            }

            return false;
        }

        public static bool CheckAppIsInStartupInRegistryForCurrentUser(string appTitle)
        {
            try
            {
                // The key is opened read-only, since reading a value needs no write access.
                using (var registryKey = Registry.CurrentUser.OpenSubKey(
                    "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", false))
                {
                    // Any value stored under this name counts, whatever path it holds. A missing
                    // name gives null and so false.
                    return registryKey.GetValue(appTitle) != null;
                }
            }
            catch
            {
                // ignored
            }

            return false;
        }

        public static bool CheckAppIsInStartupInRegistryForAllUsers(string appTitle)
        {
            try
            {
                // A read-only open, so that non-admin users can check the entry too.
                using (var registryKey = Registry.LocalMachine.OpenSubKey(
                    "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", false))
                {
                    // A missing HKLM key makes registryKey null, and the exception that follows is
                    // caught and gives false.
                    return registryKey.GetValue(appTitle) != null;
                }
            }
            catch
            {
                // ignored
            }

            return false;
        }

        public static bool AddAppToStartupFolderForCurrentUser(string appTitle, string appPath)
        {
            try
            {
                // The same WSH Shell COM object that ShortcutHelper uses, created from its class
                // id.
                var windowsShell = (WshShell) Activator.CreateInstance(
                    Marshal.GetTypeFromCLSID(new Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8")));

                var startupFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.Startup);

                // The shortcut file is appTitle + ".lnk". For example, "MyVpn" gives
                // ...\Startup\MyVpn.lnk, the name that the remove and check methods look for.
                var shortcut = (IWshShortcut) windowsShell.CreateShortcut(Path.Combine(startupFolderPath,
                    appTitle + ".lnk"));

                // Only the target is set, so the per-user shortcut passes no arguments, unlike the
                // all-users one.
                shortcut.TargetPath = appPath;
                shortcut.Save();

                return true;
            }
            catch
            {
                // ignored
            }

            return false;
        }

        public static bool RemoveAppFromStartupFolderForCurrentUser(string appTitle)
        {
            try
            {
                var filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Startup),
                    appTitle + ".lnk");

                // A missing shortcut returns false, the same as a failed delete.
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);

                    return true;
                }
            }
            catch
            {
                // ignored
            }

            return false;
        }

        public static bool CheckAppIsInStartupFolderForCurrentUser(string appTitle)
        {
            // No try block, so an exception from the path calls reaches the caller.
            var filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Startup),
                appTitle + ".lnk");

            return File.Exists(filePath);
        }

        public static bool AddAppToStartupFolderForAllUsers(string appTitle, string appPath, string arguments = "")
        {
            try
            {
                var windowsShell = (WshShell) Activator.CreateInstance(
                    Marshal.GetTypeFromCLSID(new Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8")));

                // CommonStartup is the Startup folder shared by all users. Writing to it usually
                // needs administrator rights.
                var startupFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonStartup);

                // Creates the common Startup folder if it is absent, so that Save has a directory
                // to write into.
                Directory.CreateDirectory(startupFolderPath);

                var shortcut = (IWshShortcut) windowsShell.CreateShortcut(Path.Combine(startupFolderPath,
                    appTitle + ".lnk"));

                shortcut.TargetPath = appPath;
                shortcut.Arguments = arguments;
                shortcut.Save();

                return true;
            }
            catch
            {
                // ignored
            }

            return false;
        }

        public static bool RemoveAppFromStartupFolderForAllUsers(string appTitle)
        {
            try
            {
                var filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonStartup),
                    appTitle + ".lnk");

                if (File.Exists(filePath))
                {
                    File.Delete(filePath);

                    return true;
                }
            }
            catch
            {
                // ignored
            }

            return false;
        }

        public static bool CheckAppIsInStartupFolderForAllUsers(string appTitle)
        {
            // Like the per-user check, this lets exceptions through instead of returning false.
            var filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonStartup),
                appTitle + ".lnk");

            return File.Exists(filePath);
        }
    }
}
