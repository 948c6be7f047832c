/*
 * A country record read from JSON, holding an ISO code, a display name and the servers in that
 * country; the settings code persists these lists and looks up each server's country by host.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Vpn.Common.Models
{
    public sealed class CountryInfo
    {
        [JsonProperty("iso")]
        public string Iso { get; private set; }

        [JsonProperty("name")]
        public string Name { get; private set; }

        [JsonProperty("servers")]
        public List<ServerInfo> Servers { get; private set; } = new List<ServerInfo>();
    }
}
