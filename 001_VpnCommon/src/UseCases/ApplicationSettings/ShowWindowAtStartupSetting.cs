/*
 * Holds the show-window-at-startup flag in memory, persists each change through the shared storage
 * and raises IsWindowShownAtStartupChanged after the write.
 */
using System;

namespace Vpn.Common.UseCases.ApplicationSettings
{
    internal sealed class ShowWindowAtStartupSetting : IShowWindowAtStartupSetting
    {
        private bool _isWindowShownAtStartup;

        private readonly IAppSettingsStorage _appSettingsStorage;
        private readonly object _locker;

        public ShowWindowAtStartupSetting(IAppSettingsStorage appSettingsStorage, object locker)
        {
            _appSettingsStorage = appSettingsStorage;
            _locker = locker;

            // Starts from the saved value, which defaults to true when the file does not have it.
            _isWindowShownAtStartup = _appSettingsStorage.GetSettings().IsWindowShownAtStartup;
        }

        public bool IsWindowShownAtStartup
        {
            get
            {
                lock (_locker)
                {
                    return _isWindowShownAtStartup;
                }
            }

            set
            {
                lock (_locker)
                {
                    // While saving is off, the assignment is dropped: the field keeps its old
                    // value and no event is raised.
                    if (_appSettingsStorage.IsSavingEnabled == false)
                    {
                        return;
                    }

                    // Writes and notifies only when the value actually changes; handlers run while
                    // the shared lock is held.
                    if (_isWindowShownAtStartup != value)
                    {
                        _isWindowShownAtStartup = value;

                        var settingsDto = _appSettingsStorage.GetSettings();
                        settingsDto.IsWindowShownAtStartup = _isWindowShownAtStartup;

                        _appSettingsStorage.SaveSettings(settingsDto);
                        IsWindowShownAtStartupChanged?.Invoke();
                    }
                }
            }
        }

        public event Action IsWindowShownAtStartupChanged;
    }
}
