/*
 * Holds the launch-at-startup flag in memory, persists changes through the shared storage and
 * raises IsAppStartupEnabledChanged after each change is saved.
 */
using System;

namespace Vpn.Common.UseCases.ApplicationSettings
{
    internal sealed class AppStartupSetting : IAppStartupSetting
    {
        private bool _isAppStartupEnabled;
        private readonly IAppSettingsStorage _appSettingsStorage;
        private readonly object _locker;

        public AppStartupSetting(IAppSettingsStorage appSettingsStorage, object locker)
        {
            _appSettingsStorage = appSettingsStorage;
            // The starting value comes from the loaded settings and defaults to true when the file
            // does not have it.
            _isAppStartupEnabled = _appSettingsStorage.GetSettings().IsAppStartupEnabled;
            _locker = locker;
        }

        public bool IsAppStartupEnabled
        {
            get
            {
                lock (_locker)
                {
                    return _isAppStartupEnabled;
                }
            }
            set
            {
                lock (_locker)
                {
                    // While saving is off, the assignment is dropped entirely: the value is not
                    // changed and no event is raised.
                    if (_appSettingsStorage.IsSavingEnabled == false)
                    {
                        return;
                    }

                    // Setting the current value again does nothing, so repeated assignments
                    // neither write the file nor raise the event.
                    if (_isAppStartupEnabled != value)
                    {
                        _isAppStartupEnabled = value;

                        var settingsDto = _appSettingsStorage.GetSettings();
                        settingsDto.IsAppStartupEnabled = _isAppStartupEnabled;

                        _appSettingsStorage.SaveSettings(settingsDto);
                        // Handlers run while the shared lock is still held.
                        IsAppStartupEnabledChanged?.Invoke();
                    }
                }
            }
        }

        public event Action IsAppStartupEnabledChanged;
    }
}
