/*
 * The window's state, position and hidden flag as stored in the settings JSON.
 */
using Newtonsoft.Json;

namespace Vpn.Common.UseCases.ApplicationSettings
{
    public sealed class WindowInfo
    {
        [JsonProperty("state")]
        public string State { get; set; } = "Normal";

        [JsonProperty("left")]
        public int Left { get; set; }

        [JsonProperty("top")]
        public int Top { get; set; }

        [JsonProperty("hidden")]
        public bool IsHidden { get; set; }
    }
}
