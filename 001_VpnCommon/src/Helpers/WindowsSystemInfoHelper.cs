/*
 * Reads the machine's SMBIOS UUID from wmic and the OS version from cmd's ver command. Each value
 * is taken from the text output with a regular expression. Any failure, including a missing tool
 * or no match, returns an empty string.
 */
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace Vpn.Common.Helpers
{
    public static class WindowsSystemInfoHelper
    {
        public static string GetMachineUuid()
        {
            try
            {
                using var process = Process.Start(new ProcessStartInfo
                {
                    FileName = "wmic.exe",
                    Arguments = "csproduct get uuid",
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    RedirectStandardOutput = true
                });

                // This process is never waited on; ReadToEnd returns when wmic closes its output.
                var output = process.StandardOutput.ReadToEnd();

                // Unanchored and upper-case hex only, so the "UUID" header line is skipped and
                // only an 8-4-4-4-12 value in upper case matches.
                var match = Regex.Match(output, @"[0-9A-F]{8}-[0-9A-F]{4}-[0-9A-F]{4}-[0-9A-F]{4}-[0-9A-F]{12}");

                if (match.Success) return match.Value;
            }
            catch
            {
                // Ignored.
            }

            return string.Empty;
        }

        /// <summary>
        ///     Returns result in format: "x.x.x.x" where "x" are numbers - example "10.0.19042.1466".
        /// </summary>
        public static string GetOsVersion()
        {
            try
            {
                using var process = Process.Start(new ProcessStartInfo
                {
                    FileName = "cmd.exe",
                    Arguments = "/C ver",
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    RedirectStandardOutput = true
                });

                // As with wmic, ReadToEnd returns once cmd closes its output.
                var output = process.StandardOutput.ReadToEnd();

                // The first four-part number wins. For example, output ending in "[Version
                // 10.0.19042.1466]" yields "10.0.19042.1466".
                var match = Regex.Match(output, @"\d{1,}\.\d{1,}\.\d{1,}\.\d{1,}");

                if (match.Success) return match.Value;
            }
            catch
            {
                // Ignored.
            }

            return string.Empty;
        }
    }
}
