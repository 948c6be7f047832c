/*
 * Keeps the server catalogue: the country list, the selected server, the favorite servers and a
 * host-to-country index. The constructor loads the countries and the selected host from storage
 * and then rebuilds the index and the favorites. Replacing AvailableCountries persists the list,
 * clears a selection whose host is gone, rebuilds the index and favorites, and raises events.
 * Favorites are saved to storage as host strings and rebuilt from the current servers by host. All
 * public members take the lock passed in by the caller, which is shared with the other setting
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Vpn.Common.Models;

namespace Vpn.Common.UseCases.ApplicationSettings
{
    internal sealed class ServersSettings : IServersSettings
    {
        /// <summary>
        /// Holds server objects taken from the current country list; it is refilled whenever that
        /// list changes.
        /// </summary>
        private readonly List<ServerInfo> _favoriteServers = new List<ServerInfo>();
        /// <summary>
        /// Maps each server's host to its country so that GetCountryByHost is a single lookup.
        /// </summary>
        private readonly Dictionary<string, CountryInfo> _hostToCountryMap = new Dictionary<string, CountryInfo>();
        private ServerInfo? _selectedVpnServer;

        private readonly IAppSettingsStorage _appSettingsStorage;
        private readonly object _locker;

        private List<CountryInfo> _availableCountries;

        public ServersSettings(IAppSettingsStorage appSettingsStorage, object locker)
        {
            _appSettingsStorage = appSettingsStorage;
            _locker = locker;

            var settingsDto = _appSettingsStorage.GetSettings();
            _availableCountries = settingsDto.Countries.ToList();
            var availableServers = _availableCountries.SelectMany(x => x.Servers).ToList();
            // Picks the first server whose host matches the saved one; a saved host that is not
            // among the loaded servers leaves the selection null.
            if (settingsDto.SelectedHost != null && availableServers.Any(x => settingsDto.SelectedHost.Equals(x.Host)))
            {
                _selectedVpnServer = availableServers.First(x => settingsDto.SelectedHost.Equals(x.Host));
            }

            UpdateHostToCountryMap();
            UpdateFavorites();
        }

        public IEnumerable<CountryInfo> AvailableCountries
        {
            get
            {
                lock (_locker)
                {
                    // Returns the internal list itself, not a copy.
                    return _availableCountries;
                }
            }
            set
            {
                lock (_locker)
                {
                    if (_appSettingsStorage.IsSavingEnabled == false)
                    {
                        return;
                    }

                    // A null value is ignored, and assigning the same list instance does nothing;
                    // assigning back what the getter returned is therefore a no-op.
                    if (ReferenceEquals(_availableCountries, value) == false && value != null)
                    {
                        // Copies the input so that later changes to the caller's collection do not
                        // reach this class.
                        _availableCountries = value.ToList();

                        var settingsDto = _appSettingsStorage.GetSettings();
                        settingsDto.Countries = _availableCountries.ToList();
                        _appSettingsStorage.SaveSettings(settingsDto);

                        var availableServers = _availableCountries.SelectMany(x => x.Servers).ToList();
                        if (_selectedVpnServer != null && !availableServers.Any(x => _selectedVpnServer.Host.Equals(x.Host)))
                        {
                            // Goes through the property setter, so the cleared selection is
                            // written to disk and SelectedVpnServerChanged is raised before
                            // AvailableCountriesChanged. Re-entering the lock is allowed because
                            // the same thread already holds it.
                            SelectedVpnServer = null;
                        }

                        // The index is rebuilt before the favorites, and the favorites are matched
                        // against the new server list.
                        UpdateHostToCountryMap();
                        UpdateFavorites();
                        AvailableCountriesChanged?.Invoke();
                    }
                }
            }
        }

        public int CountriesCount
        {
            get
            {
                lock (_locker)
                {
                    return _availableCountries.Count;
                }
            }
        }

        public ServerInfo? SelectedVpnServer
        {
            get
            {
                lock (_locker)
                {
                    return _selectedVpnServer;
                }
            }
            set
            {
                lock (_locker)
                {
                    if (_appSettingsStorage.IsSavingEnabled == false)
                    {
                        return;
                    }

                    // Compares with the != operator on ServerInfo; only a difference causes a
                    // write and an event.
                    if (_selectedVpnServer != value)
                    {
                        _selectedVpnServer = value;

                        var settingsDto = _appSettingsStorage.GetSettings();
                        // Only the host string is stored, and null clears the saved selection.
                        settingsDto.SelectedHost = _selectedVpnServer?.Host;
                        _appSettingsStorage.SaveSettings(settingsDto);

                        SelectedVpnServerChanged?.Invoke();
                    }
                }
            }
        }

        public IEnumerable<ServerInfo> FavoriteServers
        {
            get
            {
                lock (_locker)
                {
                    // Returns a copy, so callers can enumerate it while favorites are being added
                    // or removed.
                    return _favoriteServers.ToList();
                }
            }
        }

        public CountryInfo? GetCountryByHost(string host)
        {
            lock (_locker)
            {
                // Gives null for a host that none of the current countries list; a null host
                // throws from ContainsKey.
                if (_hostToCountryMap.ContainsKey(host))
                {
                    return _hostToCountryMap[host];
                }

                return null;
            }
        }

        public void AddFavoriteServer(ServerInfo? serverInfo)
        {
            lock (_locker)
            {
                // A null server or one already in the list is ignored, so no write and no event
                // happen.
                if (serverInfo != null && !ContainsFavoriteServer(serverInfo))
                {
                    _favoriteServers.Add(serverInfo);
                    SaveSettings();
                    FavoriteServersUpdated?.Invoke();
                }
            }
        }

        public void RemoveFavoriteServer(ServerInfo serverInfo)
        {
            lock (_locker)
            {
                // Matches with ==, the same test ContainsFavoriteServer uses.
                var favoriteServer = _favoriteServers.FirstOrDefault(x => x == serverInfo);
                if (favoriteServer != null)
                {
                    _favoriteServers.Remove(favoriteServer);
                    SaveSettings();
                    FavoriteServersUpdated?.Invoke();
                }
            }
        }

        public bool ContainsFavoriteServer(ServerInfo serverInfo)
        {
            lock (_locker)
            {
                return _favoriteServers.Any(x => x == serverInfo);
            }
        }

        /// <summary>
        /// Called with the lock already held by its callers. It rewrites the whole favorite host
        /// list from the in-memory servers, in the order they were added.
        /// </summary>
        private void SaveSettings()
        {
            if (_appSettingsStorage.IsSavingEnabled == false)
            {
                return;
            }

            var settingsDto = _appSettingsStorage.GetSettings();
            settingsDto.FavoriteHosts = new List<string>();
            foreach (var favoriteServer in _favoriteServers)
            {
                settingsDto.FavoriteHosts.Add(favoriteServer.Host);
            }

            _appSettingsStorage.SaveSettings(settingsDto);
        }

        /// <summary>
        /// Rebuilds the favorites from the saved host list, keeping only hosts that still exist
        /// among the current servers, and writes the trimmed list back.
        /// </summary>
        private void UpdateFavorites()
        {
            lock (_locker)
            {
                _favoriteServers.Clear();

                var settingsDto = _appSettingsStorage.GetSettings();
                var favoriteHosts = settingsDto.FavoriteHosts;

                var availableServers = _availableCountries.SelectMany(x => x.Servers).ToList();

                int count = 0;
                // Removing at the index and stepping back keeps the scan correct. For example,
                // with hosts [a, x, b] where x is unknown, at count 1 x is removed, count drops to
                // 0 and then returns to 1, which now holds b.
                while (count < favoriteHosts.Count)
                {
                    if (availableServers.All(x => x.Host != favoriteHosts[count]))
                    {
                        // This changes the cached settings object directly, so the stale hosts are
                        // gone from memory even while saving is off.
                        favoriteHosts.RemoveAt(count);
                        --count;
                    }
                    ++count;
                }

                foreach (var favoriteHost in favoriteHosts)
                {
                    var serverInfo = availableServers.FirstOrDefault(x => x.Host == favoriteHost);
                    // Favorite hosts that appear twice collapse to one entry.
                    if (serverInfo != null && !ContainsFavoriteServer(serverInfo))
                    {
                        _favoriteServers.Add(serverInfo);
                    }
                }

                _appSettingsStorage.SaveSettings(settingsDto);
                // Raised on every rebuild, including the one in the constructor and even when
                // nothing changed.
                FavoriteServersUpdated?.Invoke();
            }
        }

        public event Action? FavoriteServersUpdated;

        private void UpdateHostToCountryMap()
        {
            // Dictionary.Add throws when a host appears twice, so hosts must be unique across all
            // countries or the constructor and the AvailableCountries setter throw.
            _hostToCountryMap.Clear();

            foreach (var country in _availableCountries)
            {
                foreach (var server in country.Servers)
                {
                    _hostToCountryMap.Add(server.Host, country);
                }
            }
        }

        public event Action SelectedVpnServerChanged;
        public event Action AvailableCountriesChanged;
    }
}
