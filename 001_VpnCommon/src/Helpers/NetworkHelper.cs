/*
 * Fetches this machine's public IP address as plain text from the ipify service over HTTP, using
 * the shared client. A non-success status throws.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace Vpn.Common.Helpers
{
    public static class NetworkHelper
    {
        public static async Task<string> GetComputerPublicIpAsync()
        {
            using (var response = await HttpClient.Instance
                .GetAsync("http://api.ipify.org")
                .ConfigureAwait(false))
            {
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            }
        }
    }
}
