/*
 * Holds window information as a readable and writable WindowInfo value.
 */
using Vpn.Common.Models;

namespace Vpn.Common.UseCases.ApplicationSettings
{
    public interface IWindowSettings
    {
        WindowInfo Window { get; set; }
    }
}
