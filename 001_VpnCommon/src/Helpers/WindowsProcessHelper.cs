using System.Diagnostics;
using System.Linq;

namespace Vpn.Common.Helpers
{
    public static class WindowsProcessHelper
    {
        /// <summary>
        ///     Process name for example: "MyProcess" (without ".exe" extension).
        /// </summary>
        public static bool CheckProcessExists(string processName)
        {
            // An empty array, meaning no matching process, gives null.
            return Process.GetProcessesByName(processName).FirstOrDefault() != null;
        }

        /// <summary>
        ///     Process name for example: "MyProcess" (without ".exe" extension).
        /// </summary>
        public static void KillProcess(string processName)
        {
            foreach (var process in Process.GetProcessesByName(processName))
                try
                {
                    // Kill fails for processes that have already exited or that lack access; those
                    // are skipped.
                    process.Kill();
                }
                catch
                {
                    // ignored
                }
        }

        public static Process StartChildProcess(string exePath, string arguments = "")
        {
            // Not shell-executed, so exePath must be an executable file, not a document or URL.
            return Process.Start(new ProcessStartInfo
            {
                FileName = exePath,
                Arguments = arguments,
                UseShellExecute = false,
                CreateNoWindow = true
            });
        }

        /// <summary>
        ///     This detached process will continue to run, when parent process exits. So the child process is created detached
        ///     from the parent process.
        /// </summary>
        public static Process StartDetachedProcess(string exePath, string arguments = "")
        {
            // This code creates detached process that will continue to run, when parent process exits. 
            return Process.Start(new ProcessStartInfo(exePath)
            {
                UseShellExecute = true,
                Arguments = arguments,
                CreateNoWindow = true
            });
        }
    }
}
