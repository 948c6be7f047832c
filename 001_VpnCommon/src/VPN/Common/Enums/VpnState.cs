/*
 * Lists the states of a VPN connection.
 */
namespace VPN.Common.Enums
{
    public enum VpnState
    {
        DISCONNECTED,
        AUTHENTICATING,
        AUTHENTICATED,
        CONNECTED,
        /// <summary>
        /// Declared last, so its underlying value is 4, one above CONNECTED.
        /// </summary>
        CONNECTING
    }
}
