/*
 * Holds one server entry read from JSON; Newtonsoft.Json fills the attributed private setters
 * during deserialization, and two entries count as equal when their Host and Ip match.
 */
using System;
using Newtonsoft.Json;

namespace Vpn.Common.Models
{
    public sealed class ServerInfo : IEquatable<ServerInfo>
    {
        [JsonProperty("city")]
        public string City { get; private set; }

        [JsonProperty("host")]
        public string Host { get; private set; }

        [JsonProperty("ip")]
        public string Ip { get; private set; }

        [JsonProperty("weight")]
        public int Weight { get; private set; }

        [JsonProperty("load")]
        public int ClientsCount { get; private set; }

        /// <summary>
        /// Stored as an int from the "accessibility" field, not as a bool.
        /// </summary>
        [JsonProperty("accessibility")]
        public int IsAvailable { get; private set; }

        [JsonProperty("nearly")]
        public bool IsBestLocation { get; private set; }

        public bool Equals(ServerInfo other)
        {
            if (other is null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Only Host and Ip decide equality, so entries differing in city, weight or load
            // compare equal, which matches the hash below.
            return Host == other.Host && Ip == other.Ip;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            return obj is ServerInfo i && Equals(i);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Unchecked lets the multiply wrap instead of throwing; a null Host and null Ip
                // each add 0, giving hash 0.
                return (Host != null ? Host.GetHashCode() : 0) * 397 ^ (Ip != null ? Ip.GetHashCode() : 0);
            }
        }

        public static bool operator ==(ServerInfo left, ServerInfo right)
        {
            // Static object.Equals handles null on either side first, so null == null is true.
            return Equals(left, right);
        }

        public static bool operator !=(ServerInfo left, ServerInfo right)
        {
            return !Equals(left, right);
        }
    }
}
