/*
 * Compares dotted version strings part by part as integers, and checks that a version has exactly
 * three numeric parts. The comparisons parse with int.Parse, so an empty or non-numeric part
 * throws.
 */
using System.Text.RegularExpressions;

namespace Vpn.Common.Helpers
{
    public static class VersionHelper
    {
        /// <summary>
        ///     Versions has a format like this: 1.0.0.1
        /// </summary>
        public static bool CheckMajorVersionsAreEqual(string version1, string version2)
        {
            var version1Splitted = version1.Split('.');
            var version2Splitted = version2.Split('.');

            return int.Parse(version1Splitted[0]) == int.Parse(version2Splitted[0]);
        }

        /// <summary>
        ///     Versions must has a format like this: 1.0.0.1
        /// </summary>
        public static bool CheckMajorVersion1IsGreaterThanMajorVersion2(string version1, string version2)
        {
            var version1Splitted = version1.Split('.');
            var version2Splitted = version2.Split('.');

            return int.Parse(version1Splitted[0]) > int.Parse(version2Splitted[0]);
        }

        /// <summary>
        ///     Versions must has a format like this: 1.0.0.1
        /// </summary>
        public static bool CheckVersion1IsGreaterThanVersion2(string version1, string version2)
        {
            var version1Splitted = version1.Split('.');
            var version2Splitted = version2.Split('.');

            for (var i = 0; i < version1Splitted.Length; i++)
            {
                var part1 = int.Parse(version1Splitted[i]);
                var part2 = int.Parse(version2Splitted[i]);

                if (part1 > part2)
                    return true;

                if (part1 < part2)
                    return false;
            }

            // All compared parts are equal, so the versions are equal and the result is false.
            return false;
        }

        /// <summary>
        ///     Version must has a format like this: 1.0.0
        /// </summary>
        public static bool CheckVersionIsWithoutRevision(string version)
        {
            return version != null && Regex.Match(version, @"^\d{1,}\.\d{1,}\.\d{1,}$").Success;
        }
    }
}
