/*
 * Converts a string to an int with Convert.ToInt32, which gives 0 for null.
 */
using System;

namespace Vpn.Common.Helpers
{
    public static class StringExtensions
    {
        public static int ToInt(this string str)
        {
            return Convert.ToInt32(str);
        }
    }
}
