using System;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Vpn.Common.Helpers
{
    public static class AppHelper
    {
        public static IApplicationStartInfo GetAppStartInfo(string appGuid)
        {
            return new ApplicationStartInfo(appGuid);
        }

        /// <summary>
        ///     Returns result in format: "C:\Folder\App.exe"
        /// </summary>
        public static string GetAppExePath()
        {
            // Null when there is no managed entry assembly, for example when hosted from unmanaged
            // code.
            return Assembly.GetEntryAssembly()?.Location;
        }

        /// <summary>
        ///     Returns result in format: "C:\Folder"
        /// </summary>
        public static string GetAppExeDirectoryPath()
        {
            // GetDirectoryName passes a null path through as null, so a missing entry assembly
            // yields null, not an exception.
            return System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly()?.Location);
        }

        /// <summary>
        ///     Returns result in format: "x.x.x.x" where "x" are numbers - example "1.1.1.1"
        /// </summary>
        public static string GetFullAppVersion()
        {
            var version = Assembly.GetEntryAssembly()?.GetName().Version.ToString();

            if (version != null)
            {
                // Version.ToString always yields two to four parts, so a build with fewer than
                // four parts returns an empty string here.
                var match = Regex.Match(version, @"^\d{1,}\.\d{1,}\.\d{1,}\.\d{1,}$");

                if (match.Success) return match.Value;
            }

            return string.Empty;
        }

        /// <summary>
        ///     Returns result in format: "x.x.x" where "x" are numbers - example "1.1.1"
        /// </summary>
        public static string GetAppVersionWithoutRevision()
        {
            var version = Assembly.GetEntryAssembly()?.GetName().Version.ToString();

            if (version != null)
            {
                var match = Regex.Match(version, @"^\d{1,}\.\d{1,}\.\d{1,}");

                if (match.Success) return match.Value;
            }

            return string.Empty;
        }

        /// <summary>
        ///     Returns result in format: "x.x.x.x" where "x" are numbers - example "1.1.1.1"
        /// </summary>
        public static string GetFullAssemblyVersion(string assemblyPath)
        {
            // GetAssemblyName reads the version without loading the assembly, so its file stays
            // free; Version is non-null, so the check below always passes.
            var version = AssemblyName.GetAssemblyName(assemblyPath).Version.ToString();

            if (version != null)
            {
                var match = Regex.Match(version, @"^\d{1,}\.\d{1,}\.\d{1,}\.\d{1,}$");

                if (match.Success) return match.Value;
            }

            return string.Empty;
        }

        /// <summary>
        ///     Returns result in format: "x.x.x" where "x" are numbers - example "1.1.1"
        /// </summary>
        public static string GetAssemblyVersionWithoutRevision(string assemblyPath)
        {
            var version = AssemblyName.GetAssemblyName(assemblyPath).Version.ToString();

            if (version != null)
            {
                // Same prefix match as GetAppVersionWithoutRevision: the revision part is dropped
                // and a two-part version returns empty.
                var match = Regex.Match(version, @"^\d{1,}\.\d{1,}\.\d{1,}");

                if (match.Success) return match.Value;
            }

            return string.Empty;
        }
    }
}
