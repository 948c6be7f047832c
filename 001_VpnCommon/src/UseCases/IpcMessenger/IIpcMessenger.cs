/*
 * A named IPC endpoint, started after construction as IpcLogger does. Requests block until a
 * response arrives, commands either block for a success flag or go without waiting, and events are
 * sent without waiting. Incoming traffic arrives through three events, where requests are answered
 * via IRequest.WriteResponse.
 */
using System;

namespace Vpn.Common.UseCases.IpcMessenger
{
    public interface IIpcMessenger
    {
        void Start();
        /// <summary>
        /// Blocking
        /// </summary>
        ResponseData SendRequest(RequestInfo requestInfo);
        /// <summary>
        /// Blocking
        /// </summary>
        bool SendCommand(CommandInfo commandInfo);
        /// <summary>
        /// Non-Blocking
        /// </summary>
        void SendCommandAsync(CommandInfo commandInfo);
        /// <summary>
        /// Non-Blocking
        /// </summary>
        void SendEvent(EventInfo eventInfo);
        event Action<IRequest> RequestReceived;
        event Action<CommandData> CommandReceived;
        event Action<EventData> EventReceived;
    }
}
