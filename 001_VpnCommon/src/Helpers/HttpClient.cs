/*
 * Exposes one System.Net.Http.HttpClient, built once by the static constructor and shared by every
 * caller.
 */
namespace Vpn.Common.Helpers
{
    public static class HttpClient
    {
        static HttpClient()
        {
            Instance = new System.Net.Http.HttpClient();
        }

        public static System.Net.Http.HttpClient Instance { get; }
    }
}
