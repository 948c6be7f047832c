/*
 * Drives the Windows rasdial tool to create, check, dial and hang up VPN entries.
 * CreateVpnConnectionFile writes an embedded phone-book template with the entry name and server
 * filled in, and ConnectVpn then dials that entry from the file. Each rasdial run is built by
 * PrepareNewRasdialProcess. Connect and disconnect first call CheckVpnConnectionIsActive, so each
 * starts one listing run of rasdial before its own run.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Vpn.Common.Properties;

namespace Vpn.Common.Helpers
{
    public static class RasDialHelper
    {
        public static void CreateVpnConnectionFile(string vpnConnectionFilePath, string vpnConnectionName,
            string serverAddress)
        {
            // Create required directories.
            Directory.CreateDirectory(Path.GetDirectoryName(vpnConnectionFilePath));

            // Write embedded file to phone book path.
            File.WriteAllBytes(vpnConnectionFilePath, Resources.ConnectionFile);

            // The template is read back line by line so that the edited lines can be written over
            // the same file.
            var lines = File.ReadAllLines(vpnConnectionFilePath);

            // Modify the entry name and modify PhoneNumber value.
            for (var i = 0; i < lines.Length; i++)
            {
                // Every line shaped like a section header is renamed, so each section in the
                // template gets the same entry name.
                if (lines[i].StartsWith("[") && lines[i].EndsWith("]"))
                    lines[i] = "[" + vpnConnectionName + "]";

                if (lines[i].StartsWith("PhoneNumber="))
                    lines[i] = "PhoneNumber=" + serverAddress;
            }

            File.WriteAllLines(vpnConnectionFilePath, lines);
        }


        public static bool CheckVpnConnectionIsActive(string vpnConnectionName)
        {
            using (var rasdialProcess = PrepareNewRasdialProcess())
            {
                // rasdial with no arguments lists the connected entries, one name a line, and dials
                // nothing; an entry name alone would dial it from the default phone book.
                rasdialProcess.StartInfo.RedirectStandardOutput = true;

                rasdialProcess.Start();
                var output = rasdialProcess.StandardOutput.ReadToEnd();
                rasdialProcess.WaitForExit();

                // Splitting on '\n' and trimming removes the '\r' of CRLF output. The match
                // ignores case, so "MyVpn" matches a listed "myvpn". A non-zero exit gives false.
                if (rasdialProcess.ExitCode == 0 && output.Split('\n').Any(x =>
                        string.Equals(x.Trim(), vpnConnectionName, StringComparison.OrdinalIgnoreCase))) return true;
            }

            return false;
        }

        public static bool ConnectVpn(string vpnConnectionName, string userName, string password,
            string vpnConnectionFilePath, out int errorCode)
        {
            errorCode = 0;

            // An entry that is already connected returns false with errorCode left at 0. A failed
            // dial returns false with a non-zero code.
            if (!CheckVpnConnectionIsActive(vpnConnectionName))
                using (var rasdialProcess = PrepareNewRasdialProcess())
                {
                    // Each value is quoted through QuoteArgument, so names or paths with spaces
                    // stay single arguments. /phonebook makes rasdial read the file written by
                    // CreateVpnConnectionFile.
                    rasdialProcess.StartInfo.Arguments =
                        $"{QuoteArgument(vpnConnectionName)} {QuoteArgument(userName)} {QuoteArgument(password)} /phonebook:{QuoteArgument(vpnConnectionFilePath)}";

                    rasdialProcess.Start();
                    rasdialProcess.WaitForExit();

                    errorCode = rasdialProcess.ExitCode;

                    // On a non-zero exit code, the code stays in errorCode and the method returns
                    // false.
                    if (errorCode == 0) return true;
                }

            return false;
        }

        public static bool DisconnectVpn(string vpnConnectionName)
        {
            if (CheckVpnConnectionIsActive(vpnConnectionName))
                using (var rasdialProcess = PrepareNewRasdialProcess())
                {
                    rasdialProcess.StartInfo.Arguments = $"{QuoteArgument(vpnConnectionName)} /d";

                    rasdialProcess.Start();
                    rasdialProcess.WaitForExit();

                    // A connection that isn't active returns false without running rasdial /d.
                    if (rasdialProcess.ExitCode == 0) return true;
                }

            return false;
        }

        /// <summary>
        /// DisconnectVpn repeats the active check, so this runs the listing twice. Its result is
        /// discarded.
        /// </summary>
        public static void KillVpnConnectionIfActive(string vpnConnectionName)
        {
            if (CheckVpnConnectionIsActive(vpnConnectionName))
                DisconnectVpn(vpnConnectionName);
        }

        private static Process PrepareNewRasdialProcess()
        {
            return new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    FileName = "rasdial.exe",
                    UseShellExecute = false,
                    CreateNoWindow = true
                }
            };
        }

        private static string QuoteArgument(string value)
        {
            // Follows the Windows command-line quoting rules. Each quote becomes \" and the
            // backslashes before it are doubled. For example, a\"b becomes a\\\"b, and null
            // becomes empty, which gives "".
            var escaped = Regex.Replace(value ?? string.Empty, @"(\\*)""", @"$1$1\""");
            // Trailing backslashes are doubled so that they don't escape the closing quote. For
            // example, C:\dir\ becomes "C:\dir\\".
            escaped = Regex.Replace(escaped, @"(\\+)$", "$1$1");

            return "\"" + escaped + "\"";
        }
    }
}
