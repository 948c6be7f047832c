/*
 * Fetches the latest app version record over HTTP and turns the JSON body into an AppVersionInfo.
 */
using System.Threading.Tasks;
using Newtonsoft.Json;
using Vpn.Common.Helpers;

namespace Vpn.Common.UseCases.AppUpdate
{
    public sealed class LatestAppUpdateProvider : ILatestAppUpdateProvider
    {
        public async Task<AppVersionInfo> GetLatestUpdateAsync()
        {
            var url = "https://app-updates.example/api/v2/version";
            // The response is disposed when the method returns, after its body has been read.
            using var response = await HttpClient
                .Instance
                .GetAsync(url)
                .ConfigureAwait(false);

            // A non-success status throws here, before any body is read, so callers get an
            // exception and not an empty result.
            response.EnsureSuccessStatusCode();
            var appVersionInfoJson = await response.Content
                .ReadAsStringAsync().ConfigureAwait(false);

            // A body of the JSON literal null produces a null result, not an exception.
            return JsonConvert.DeserializeObject<AppVersionInfo>(appVersionInfoJson);
        }
    }
}
