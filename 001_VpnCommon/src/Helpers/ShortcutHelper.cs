/*
 * Creates a Windows .lnk shortcut through the WSH Shell COM object, which is found by its class
 * id. The shortcut is saved at shortcutPath, targets exePath and passes the given arguments.
 */
using System;
using System.Runtime.InteropServices;
using IWshRuntimeLibrary;

namespace Vpn.Common.Helpers
{
    public static class ShortcutHelper
    {
        /// <summary>
        ///     The required references:
        ///     using System;
        ///     using System.Runtime.InteropServices;
        ///     using IWshRuntimeLibrary;
        /// </summary>
        public static void CreateShortcut(string shortcutPath, string exePath, string arguments = "")
        {
            var windowsShell = (WshShell) Activator.CreateInstance(
                Marshal.GetTypeFromCLSID(new Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8")));

            var shortcut = (IWshShortcut) windowsShell.CreateShortcut(shortcutPath);
            shortcut.TargetPath = exePath;
            shortcut.Arguments = arguments;
            shortcut.Save();
        }
    }
}
