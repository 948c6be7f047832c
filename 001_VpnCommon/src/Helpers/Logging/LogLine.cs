/*
 * JSON shape of one log line, with short property names to keep each line compact; exc is left out
 * when null, but the other fields are written even when null.
 */
using Newtonsoft.Json;

namespace Vpn.Common.Helpers.Logging
{
    public sealed class LogLine
    {
        [JsonProperty(@"dt")]
        public string DateTime { get; set; }
        [JsonProperty(@"lvl")]
        public string Level { get; set; }
        [JsonProperty(@"src")]
        public string Source { get; set; }
        [JsonProperty(@"ver")]
        public string SourceVersion { get; set; }
        [JsonProperty(@"msg")]
        public string Message { get; set; }
        [JsonProperty(@"exc", NullValueHandling = NullValueHandling.Ignore)]
        public string Exception { get; set; }
    }
}
