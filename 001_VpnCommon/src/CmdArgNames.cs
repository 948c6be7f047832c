/*
 * Argument names for the old and new version, each equal to its own identifier through nameof.
 */
namespace Vpn.Common
{
    public static class CmdArgNames
    {
        public const string OldVersion = nameof(OldVersion);
        public const string NewVersion = nameof(NewVersion);
    }
}
