/*
 * Stores the selected UI culture name and offers a fixed list of choices. The setter checks the
 * name by constructing a CultureInfo, then, under the shared lock, stores it, writes it to the
 * settings file and raises CultureChanged. Any name that CultureInfo accepts is stored, not only
 * those in AvailableCultures.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Vpn.Common.UseCases.ApplicationSettings
{
    internal sealed class CultureSetting : ICultureSetting
    {
        private const string DEFAULT_CULTURE = "en-US";

        private readonly IAppSettingsStorage _appSettingsStorage;
        private readonly object _locker;

        private string _selectedCulture = DEFAULT_CULTURE;

        /// <summary>
        /// A fixed list of three names that is built once; nothing in this class adds to it.
        /// </summary>
        public IEnumerable<string> AvailableCultures { get; } = new List<string>()
            { DEFAULT_CULTURE, "en-GB", "ru-RU" };

        public CultureSetting(IAppSettingsStorage appSettingsStorage, object locker)
        {
            _appSettingsStorage = appSettingsStorage;
            _locker = locker;

            var settingsDto = _appSettingsStorage.GetSettings();

            try
            {
                // A file that sets "culture" to null leaves this field null, so the getter can
                // return null.
                _selectedCulture = settingsDto.SelectedCulture;
            }
            catch { }
        }

        public string SelectedCulture
        {
            get
            {
                lock (_locker)
                {
                    return _selectedCulture;
                }
            }
            set
            {
                // Validation runs before the lock and before the saving check, so an invalid name
                // throws even while saving is turned off.
                try
                {
                    _ = new CultureInfo(value);
                }
                catch
                {
                    // Replaces whatever CultureInfo threw for null or unknown names with a single
                    // ArgumentException.
                    throw new ArgumentException("Invalid culture.");
                }

                lock (_locker)
                {
                    if (_appSettingsStorage.IsSavingEnabled == false)
                    {
                        return;
                    }

                    // The comparison is ordinal and case-sensitive, so changing "en-US" to "en-us"
                    // counts as a change and is saved.
                    if (!string.Equals(_selectedCulture, value))
                    {
                        _selectedCulture = value;

                        var settingsDto = _appSettingsStorage.GetSettings();
                        settingsDto.SelectedCulture = _selectedCulture;

                        _appSettingsStorage.SaveSettings(settingsDto);
                        CultureChanged?.Invoke();
                    }
                }
            }
        }

        public event Action CultureChanged;
    }
}
