/*
 * The arguments of an IPC reply, with a lookup of a value by name; the no-argument constructor
 * gives an empty sequence.
 */
using System.Collections.Generic;
using System.Linq;

namespace Vpn.Common.UseCases.IpcMessenger
{
    public sealed class ResponseData
    {
        public ResponseData()
        {
            Arguments = Enumerable.Empty<Argument>();
        }

        public ResponseData(IEnumerable<Argument> arguments)
        {
            Arguments = arguments;
        }

        public IEnumerable<Argument> Arguments { get; }

        public string? GetArgValue(string argName)
        {
            if (Arguments is null)
            {
                return null;
            }

            // Returns the first exact, case-sensitive name match, or null when no argument has
            // that name.
            return Arguments
                .FirstOrDefault(x => x.Name
                .Equals(argName))?.Value;
        }
    }
}
