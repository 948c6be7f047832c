/*
 * Holds the bin folder path that AppRegistryHelper reads from the uninstall key; immutable.
 */
namespace Vpn.Common.Models
{
    public sealed class AppRegistryInfo
    {
        public AppRegistryInfo(string appBinFolderPath)
        {
            AppBinFolderPath = appBinFolderPath;
        }

        public string AppBinFolderPath { get; }
    }
}
