using System.Diagnostics;

namespace Vpn.Common.Helpers
{
    public static class WindowsCmdHelper
    {
        /// <summary>
        ///     Working directory path must be without the '\' at the end.
        /// </summary>
        public static void ExecuteCommand(string commandWithArguments, string workingDirectory = "")
        {
            // Not awaited: the command runs asynchronously and its exit code is never seen; only
            // the handle is released. An empty working directory means the current one.
            Process.Start(new ProcessStartInfo
            {
                WorkingDirectory = workingDirectory,
                Arguments = "/C " + commandWithArguments,
                UseShellExecute = false,
                CreateNoWindow = true,
                FileName = "cmd.exe"
            })?.Dispose();
        }

        /// <summary>
        ///     Delayed command is executed in a separate pseudo-console host ("conhost") process attached to "cmd.exe" process.
        ///     In fact, there are two processes attached to each other when "cmd.exe" process is executed. Working directory path
        ///     must be without the '\' at the end.
        /// </summary>
        public static void ExecuteDelayedCommand(string commandWithArguments, int delayInSeconds,
            string workingDirectory = "")
        {
            Process.Start(new ProcessStartInfo
            {
                WorkingDirectory = workingDirectory,
                Arguments = $"/C timeout /t {delayInSeconds} /nobreak & " + commandWithArguments,
                UseShellExecute = false,
                CreateNoWindow = true,
                FileName = "cmd.exe"
            })?.Dispose();
        }
    }
}
