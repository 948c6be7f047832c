/*
 * Checks whether the current Windows identity is in the Administrators role. It can start a
 * program elevated, or hand the start of a program to explorer.exe.
 */
using System.Diagnostics;
using System.Security.Principal;

namespace Vpn.Common.Helpers
{
    public static class WindowsAdminHelper
    {
        public static bool CheckHasAdminRights()
        {
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }

        public static void RunAsAdmin(string exeFilePath, string arguments = "")
        {
            // The "runas" verb needs UseShellExecute and triggers the elevation prompt. The
            // returned handle can be null and is disposed at once, since only the launch matters.
            Process.Start(new ProcessStartInfo
            {
                FileName = exeFilePath,
                Arguments = arguments,
                UseShellExecute = true,
                Verb = "runas"
            })?.Dispose();
        }

        public static void RunExeAsCurrentUser(string exePathWithArguments)
        {
            // The whole path and its arguments go to explorer.exe as its argument, so explorer,
            // not this process, starts the program.
            Process.Start(new ProcessStartInfo
            {
                Arguments = exePathWithArguments,
                UseShellExecute = false,
                CreateNoWindow = true,
                FileName = "explorer.exe"
            })?.Dispose();
        }
    }
}
