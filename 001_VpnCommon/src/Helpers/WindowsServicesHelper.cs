/*
 * Installs, starts, stops, deletes and queries Windows services by running sc.exe hidden, waiting
 * for it to exit and reading its exit code. Each method rethrows every exception wrapped in a new
 * Exception that names the operation. A non-zero exit is turned into an exception inside the try
 * block, so the system error code appears in the inner exception's message. Service names are
 * appended without quotes, so they must not contain spaces. CheckServiceInstalled maps one exit
 * code to false.
 */
using System;

namespace Vpn.Common.Helpers
{
    public static class WindowsServicesHelper
    {
        /// <summary>
        ///     Starts delayed auto (that is alias for "delayed-auto") or just auto.
        /// </summary>
        public static void InstallService(string serviceName, string serviceExeFilePath, string start = "auto")
        {
            try
            {
                var processStartInfo = new System.Diagnostics.ProcessStartInfo();
                // sc.exe requires a space after "start=" and "BinPath="; the path goes in escaped
                // quotes, so that sc.exe stores it quoted and a path with spaces can't run a
                // shorter one.
                processStartInfo.Arguments = "create " + serviceName + " start= " + start + " BinPath= \"\\\"" +
                                             serviceExeFilePath + "\\\"\"";
                processStartInfo.UseShellExecute = false;
                processStartInfo.CreateNoWindow = true;
                processStartInfo.FileName = "sc.exe";

                // A null result from Process.Start would throw on the next line. Like every other
                // exception here, it is caught and wrapped.
                using var serviceProcess = System.Diagnostics.Process.Start(processStartInfo);
                serviceProcess.WaitForExit();

                // The exit code is the system error code that sc.exe reports. For example, a
                // failed create with code 5 gives "... system error code: 5." inside the outer
                // exception.
                if (serviceProcess.ExitCode != 0)
                    throw new Exception($"Failed to install the service. The system error code: {serviceProcess.ExitCode}.");
            }
            catch (Exception ex)
            {
                // This also catches the exception thrown just above, so callers always get "Failed
                // to install the service." with the detail in InnerException.
                throw new Exception("Failed to install the service.", ex);
            }
        }

        public static void StartService(string serviceName)
        {
            try
            {
                using var serviceProcess =
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                    {
                        Arguments = "start " + serviceName,
                        UseShellExecute = false,
                        CreateNoWindow = true,
                        FileName = "sc.exe"
                    });

                serviceProcess.WaitForExit();

                if (serviceProcess.ExitCode != 0)
                    throw new Exception($"Failed to start the service. The system error code: {serviceProcess.ExitCode}.");
            }
            catch (Exception ex)
            {
                // A failed start from sc.exe reaches callers as the inner exception of this one.
                throw new Exception("Failed to start the service.", ex);
            }
        }

        public static void StopService(string serviceName)
        {
            try
            {
                using var serviceProcess =
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                    {
                        Arguments = "stop " + serviceName,
                        UseShellExecute = false,
                        CreateNoWindow = true,
                        FileName = "sc.exe"
                    });

                serviceProcess.WaitForExit();

                if (serviceProcess.ExitCode != 0)
                    throw new Exception($"Failed to stop the service. The system error code: {serviceProcess.ExitCode}.");
            }
            catch (Exception ex)
            {
                // As with start, the sc.exe exit code is kept in the inner exception.
                throw new Exception("Failed to stop the service.", ex);
            }
        }

        public static void UninstallService(string serviceName)
        {
            try
            {
                using var serviceProcess =
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                    {
                        Arguments = "delete " + serviceName,
                        UseShellExecute = false,
                        CreateNoWindow = true,
                        FileName = "sc.exe"
                    });

                serviceProcess.WaitForExit();

                if (serviceProcess.ExitCode != 0)
                    throw new Exception($"Failed to uninstall the service. The system error code: {serviceProcess.ExitCode}.");
            }
            catch (Exception ex)
            {
                // A failed delete ends here, wrapped like the other operations.
                throw new Exception("Failed to uninstall the service.", ex);
            }
        }

        public static bool CheckServiceStopped(string serviceName)
        {
            try
            {
                using var serviceProcess =
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                    {
                        Arguments = "query " + serviceName,
                        UseShellExecute = false,
                        CreateNoWindow = true,
                        RedirectStandardOutput = true,
                        FileName = "sc.exe"
                    });

                // The output is read to its end before WaitForExit, so a full output pipe can't
                // stall sc.exe. Converting it to upper case makes the search ignore case.
                var output = serviceProcess.StandardOutput.ReadToEnd().ToUpper();
                serviceProcess.WaitForExit();

                if (serviceProcess.ExitCode != 0)
                    throw new Exception(
                        $"Failed to check if the service is stopped. The system error code: {serviceProcess.ExitCode}.");

                // Any "STOPPED" in the output counts. A state line reading "1  STOPPED" gives
                // true, while RUNNING or STOP_PENDING gives false.
                return output.Contains("STOPPED");
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to check if the service is stopped.", ex);
            }
        }

        public static bool CheckServiceInstalled(string serviceName)
        {
            try
            {
                // Only the exit code is used here, so the output isn't redirected.
                using var serviceProcess =
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                    {
                        Arguments = "query " + serviceName,
                        UseShellExecute = false,
                        CreateNoWindow = true,
                        FileName = "sc.exe"
                    });

                serviceProcess.WaitForExit();

                if (serviceProcess.ExitCode == 0)
                    return true;

                // 1060 is the Windows error that sc.exe reports for a service name that doesn't
                // exist, so it means "not installed" rather than a failure.
                if (serviceProcess.ExitCode == 1060)
                    return false;

                // Any other non-zero code, such as a denied query, is an error and not an answer.
                throw new Exception(
                    $"Failed to check if the service is installed. The system error code: {serviceProcess.ExitCode}.");
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to check if the service is installed.", ex);
            }
        }
    }
}
