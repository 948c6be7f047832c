/*
 * Exposes the saved window placement and writes a new WindowInfo to storage when a different
 * instance is assigned; unlike the other settings, it raises no change event.
 */
namespace Vpn.Common.UseCases.ApplicationSettings
{
    internal sealed class WindowSettings : IWindowSettings
    {
        private readonly IAppSettingsStorage _appSettingsStorage;
        private WindowInfo _window;
        private readonly object _locker;

        public WindowSettings(IAppSettingsStorage appSettingsStorage, object locker)
        {
            _appSettingsStorage = appSettingsStorage;
            _locker = locker;
            // This is the same object as the cached settings' Window, so changing its fields in
            // place changes the cached settings, and those changes are written on the next save of
            // any setting.
            _window = _appSettingsStorage.GetSettings().Window;
        }

        public WindowInfo Window
        {
            get
            {
                lock (_locker)
                {
                    return _window;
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

                    // Only a new instance counts as a change: editing the returned object and
                    // assigning it back does not trigger a write.
                    if (ReferenceEquals(_window, value) == false)
                    {
                        _window = value;

                        var settingsDto = _appSettingsStorage.GetSettings();
                        settingsDto.Window = _window;

                        _appSettingsStorage.SaveSettings(settingsDto);
                    }
                }
            }
        }
    }
}
