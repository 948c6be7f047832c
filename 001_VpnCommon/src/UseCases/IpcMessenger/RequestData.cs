/*
 * Data received with an IPC request: the sender's pipe name, the action and the named arguments.
 */
using System.Collections.Generic;
using System.Linq;

namespace Vpn.Common.UseCases.IpcMessenger
{
    public sealed class RequestData
    {
        public RequestData(string sender, string action, IEnumerable<Argument> arguments)
        {
            Sender = sender;
            Action = action;
            Arguments = arguments;
        }

        public RequestData(string sender, string action)
        {
            Sender = sender;
            Action = action;
            // The two-argument constructor sets an empty sequence, so only the other constructor
            // can leave Arguments null.
            Arguments = Enumerable.Empty<Argument>();
        }

        public string Sender { get; }

        public string Action { get; }

        public IEnumerable<Argument> Arguments { get; }

        public string? GetArgValue(string argName)
        {
            if (Arguments is null)
            {
                return null;
            }

            // Returns the value of the first argument whose name matches exactly (ordinal,
            // case-sensitive), or null when none does.
            return Arguments.FirstOrDefault(x => x.Name.Equals(argName))?.Value;
        }
    }
}
