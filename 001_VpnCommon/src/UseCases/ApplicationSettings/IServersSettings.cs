using System;
using System.Collections.Generic;
using Vpn.Common.Models;

namespace Vpn.Common.UseCases.ApplicationSettings
{
    /// <summary>
    /// Country and server lists, selection and favorites, each with a change event.
    /// </summary>
    public interface IServersSettings
    {
        /// <summary>
        /// List of vpn servers grouped by countries. If disabled servers account is pressed,
        /// it's not shown in servers collection - will be removed
        /// </summary>
        IEnumerable<CountryInfo> AvailableCountries { get; set; }

        /// <summary>
        /// Counts all countries, even if disabled servers counts are pressed
        /// </summary>
        int CountriesCount { get; }

        /// <summary>
        /// Vpn server selected. Is <c>null</c> if no one is selected.
        /// If selected server is disabled, it's removed.
        /// </summary>
        ServerInfo SelectedVpnServer { get; set; }

        /// <summary>
        /// Changed only through the add and remove methods below.
        /// </summary>
        IEnumerable<ServerInfo> FavoriteServers { get; }

        void AddFavoriteServer(ServerInfo serverInfo);
        void RemoveFavoriteServer(ServerInfo serverInfo);
        bool ContainsFavoriteServer(ServerInfo serverInfo);
        /// <summary>
        /// Finds the country that owns a host.
        /// </summary>
        CountryInfo GetCountryByHost(string host);

        /// <summary>
        /// Subscribers rely on these events to refresh after a change.
        /// </summary>
        event Action SelectedVpnServerChanged;
        event Action AvailableCountriesChanged;
        event Action FavoriteServersUpdated;
    }
}
