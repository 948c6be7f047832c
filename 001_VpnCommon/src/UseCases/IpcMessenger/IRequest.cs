/*
 * An incoming request with its data; the handler answers through WriteResponse.
 */
namespace Vpn.Common.UseCases.IpcMessenger
{
    public interface IRequest
    {
        RequestData Data { get; }
        void WriteResponse(ResponseData response);
    }
}
