/*
 * The single JSON document that holds all app settings; every setting class reads its field from
 * one shared instance of it and writes the whole object back.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Vpn.Common.Models;

namespace Vpn.Common.UseCases.ApplicationSettings
{
    internal sealed class AppSettingsDto
    {
        [JsonProperty("selectedHost")]
        public string SelectedHost { get; set; }

        /// <summary>
        /// Initial values are kept when the file is missing or has no matching key, because the
        /// JSON reader leaves unmatched properties unchanged.
        /// </summary>
        [JsonProperty("culture")]
        public string SelectedCulture { get; set; } = "en-US";

        [JsonProperty("countries")]
        public List<CountryInfo> Countries { get; set; } = new List<CountryInfo>();

        [JsonProperty("favorites")]
        public List<string> FavoriteHosts { get; set; } = new List<string>();

        [JsonProperty("window")]
        public WindowInfo Window { get; set; } = new WindowInfo();

        /// <summary>
        /// Both startup flags default to true for a new install.
        /// </summary>
        [JsonProperty("showWindowAtStartup")]
        public bool IsWindowShownAtStartup { get; set; } = true;

        [JsonProperty("startup")]
        public bool IsAppStartupEnabled { get; set; } = true;
    }
}
