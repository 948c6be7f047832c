/*
 * Defines the callbacks a listener implements to receive VPN connection events, each with its own
 * argument type.
 */
using VPN.Common.EventArgs;

namespace VPN.Common.Interfaces
{
    public interface IEventListener
    {
        void OnConnected(ConnectedEventArgs args);
        void OnStateChanged(StateChangedEventArgs args);
        void OnDialError(ErrorEventArgs args);
        void OnDisconnected(DisconnectedEventArgs args);
        /// <summary>
        /// A cancelled connection reuses the disconnect argument type.
        /// </summary>
        void OnCancelled(DisconnectedEventArgs args);
        void OnConnecting(ConnectingEventArgs args);
    }
}
