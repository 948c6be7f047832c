/*
 * An incoming IPC request that its handler answers once: the response is built as a message with a
 * header and arguments and sent over a named pipe to the pipe named by the request's sender.
 */
using System.IO.Pipes;
using System.Text;

namespace Vpn.Common.UseCases.IpcMessenger
{
    public sealed class Request : IRequest
    {
        /// <summary>
        /// The connect timeout in milliseconds; a receiver that is not listening within this time
        /// causes the reply to be dropped.
        /// </summary>
        private const int MSEC_TIMEOUT = 1000;
        private readonly string _id;
        private readonly string _sender;
        private bool _isResponseWritten;

        public Request(string id, string sender, RequestData data)
        {
            _id = id;
            _sender = sender;
            Data = data;
        }

        public RequestData Data { get; }

        public void WriteResponse(ResponseData response)
        {
            if (!_isResponseWritten) //only 1 response is allowed
            {
                StringBuilder messageBuilder = new StringBuilder();
                // The header carries this request's id, the local sender name as the source, and
                // the original sender as the receiver.
                MessageBuilderExtensions.AppendMessageHeader(messageBuilder, _id, _sender, Data.Sender, "RESPONSE");
                MessageBuilderExtensions.AppendMessageArguments(messageBuilder, response.Arguments);
                SendMessage(messageBuilder.ToString(), Data.Sender);
                // The flag is set even when SendMessage failed, because send errors are swallowed,
                // so a failed reply cannot be retried through this object.
                _isResponseWritten = true;
            }
        }

        private void SendMessage(string message, string receiver)
        {
            try
            {
                // "." targets the local machine, and the pipe is write-only because no answer is
                // read back.
                using (var pipeReceiver = new NamedPipeClientStream(".", receiver, PipeDirection.Out))
                {
                    pipeReceiver.Connect(MSEC_TIMEOUT);
                    pipeReceiver.WriteString(message);
                }
            }
            catch { /*there might be no parent process*/ };
        }
    }
}
