/*
 * Fields for a device registration, mapped to snake_case JSON keys; the operating system, device
 * type, app id and source fields have initial values that are sent unless the caller overwrites
 * them.
 */
using Newtonsoft.Json;

namespace Vpn.Common.Models
{
    public sealed class RegistrationInfo
    {
        [JsonProperty("version_name")]
        public string Version { get; set; }

        [JsonProperty("uuid")]
        public string Uuid { get; set; }

        [JsonProperty("version")]
        public int IntVersion { get; set; }

        [JsonProperty("os_build")]
        public string OsBuild { get; set; }

        [JsonProperty("os")]
        public string Os { get; set; } = "Microsoft Windows";

        /// <summary>
        /// Empty by default, so the "os_uuid" key is still written when no identifier is set.
        /// </summary>
        [JsonProperty("os_uuid")]
        public string OsUuid { get; set; } = string.Empty;

        [JsonProperty("device_type")]
        public string DeviceType { get; set; } = "desktop";

        [JsonProperty("app_id")]
        public int AppId { get; set; } = 12;

        [JsonProperty("source")]
        public string Source { get; set; } = "";
    }
}
