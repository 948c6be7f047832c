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
            var args = Arguments;
            if (args is null)
            {
                return null;
            }

            return args
                .FirstOrDefault(x => x.Name
                .Equals(argName))?.Value;
        }
    }
}
