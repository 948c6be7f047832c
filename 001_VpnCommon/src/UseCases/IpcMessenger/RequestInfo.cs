/*
 * Describes an outgoing IPC request: the action, the receiver's name and the arguments, which
 * default to an empty sequence when none are given.
 */
using System.Collections.Generic;
using System.Linq;

namespace Vpn.Common.UseCases.IpcMessenger
{
    public sealed class RequestInfo
    {
        public RequestInfo(string action, string receiver, IEnumerable<Argument> arguments)
        {
            Action = action;
            Receiver = receiver;
            Arguments = arguments;
        }

        public RequestInfo(string action, string receiver)
        {
            Action = action;
            Receiver = receiver;
            // Empty and not null, so callers can enumerate the arguments without a check.
            Arguments = Enumerable.Empty<Argument>();
        }

        public string Action { get; }

        public string Receiver { get; }

        public IEnumerable<Argument> Arguments { get; }
    }
}
