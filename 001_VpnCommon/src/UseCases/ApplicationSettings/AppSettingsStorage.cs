/*
 * Loads the settings JSON file on first use, caches the result and writes the whole document back
 * when asked. GetSettings always returns the same cached object, so setting classes change fields
 * on it directly and then pass it to SaveSettings. Read and write errors are swallowed: a file
 * that is missing or unreadable gives defaults, and a failed write is ignored.
 */
using System;
using Newtonsoft.Json;

namespace Vpn.Common.UseCases.ApplicationSettings
{
    internal sealed class AppSettingsStorage : IAppSettingsStorage
    {
        private readonly string _filePath;
        private AppSettingsDto _appSettingsDto;
        private readonly object _lock = new object();
        /// <summary>
        /// While false, SaveSettings neither writes the file nor replaces the cached object.
        /// </summary>
        private bool _isSavingEnabled = true;

        public AppSettingsStorage(string filePath)
        {
            _filePath = filePath;
        }

        public bool IsSavingEnabled
        {
            get
            {
                return _isSavingEnabled;
            }
            set
            {
                lock (_lock)
                {
                    _isSavingEnabled = value;
                }
            }
        }

        public AppSettingsDto GetSettings()
        {
            lock (_lock)
            {
                // Loads only once; later calls return the cached instance even if the file changes
                // on disk.
                if (_appSettingsDto == null)
                {
                    // Defaults are assigned first, so a missing file, invalid JSON or an exception
                    // leaves a usable object.
                    _appSettingsDto = new AppSettingsDto();

                    if (System.IO.File.Exists(_filePath))
                    {
                        try
                        {
                            var settingsJson = System.IO.File.ReadAllText(_filePath);
                            // A file holding just the JSON literal null deserializes to null, and
                            // the fallback keeps the defaults.
                            _appSettingsDto = JsonConvert.DeserializeObject<AppSettingsDto>(settingsJson) ?? _appSettingsDto;
                        }
                        catch
                        {
                        }
                    }
                }
            }

            return _appSettingsDto;
        }

        public void SaveSettings(AppSettingsDto settingsDto)
        {
            lock (_lock)
            {
                if (_isSavingEnabled)
                {
                    try
                    {
                        // The cache is replaced before the write, so memory holds the new settings
                        // even if writing the file then fails.
                        _appSettingsDto = settingsDto;
                        string settingsJson = JsonConvert.SerializeObject(_appSettingsDto);

                        // Creates the target folder first, because WriteAllText throws when the
                        // directory does not exist.
                        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(_filePath));
                        System.IO.File.WriteAllText(_filePath, settingsJson);
                        return;
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }
            }
        }
    }
}
