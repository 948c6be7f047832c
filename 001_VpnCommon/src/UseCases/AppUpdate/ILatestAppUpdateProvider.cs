/*
 * Fetches information about the newest available app version asynchronously.
 */
using System.Threading.Tasks;

namespace Vpn.Common.UseCases.AppUpdate
{
    public interface ILatestAppUpdateProvider
    {
        Task<AppVersionInfo> GetLatestUpdateAsync();
    }
}
