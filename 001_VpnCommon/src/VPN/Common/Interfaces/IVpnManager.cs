/*
 * Declares operations for connecting, disconnecting or cancelling a VPN session and for changing
 * which applications use split tunnelling.
 */
using VPN.Common.Models;

namespace VPN.Common.Interfaces
{
    public interface IVpnManager
    {
        void ConnectVpn(VpnProperties vpnProperties, Credentials credentials);
        void DisconnectVpn();
        void CancelVpnConnection();
        /// <summary>
        /// Takes any number of application names, including none.
        /// </summary>
        void AddSplitTunnelingApplications(params string[] applicationNames);
        void RemoveSplitTunnelingApplications(params string[] applicationNames);
        void DisableIKS();
    }
}
