/*
 * Internal type tags telling requests, responses, blocking commands, non-blocking commands and
 * events apart.
 */
namespace Vpn.Common.UseCases.IpcMessenger
{
    static class MessageTypes
    {
        public const string Request = "REQUEST";
        public const string Response = "RESPONSE";
        public const string Command = "COMMAND";
        public const string AsyncCommand = "ASYNC_COMMAND";
        public const string Event = "EVENT";
    }
}
