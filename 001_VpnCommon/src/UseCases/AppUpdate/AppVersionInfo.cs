/*
 * Holds the latest app version and its download address as read from the update service's JSON.
 */
using Newtonsoft.Json;

namespace Vpn.Common.UseCases.AppUpdate
{
    public sealed class AppVersionInfo
    {
        [JsonProperty("versionCode")]
        public string Version { get; private set; }

        [JsonProperty("downloadUrl")]
        public string DownloadUrl { get; private set; }
    }
}
