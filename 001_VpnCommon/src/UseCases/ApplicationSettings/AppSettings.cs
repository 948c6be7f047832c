/*
 * Gives one entry point to every persisted setting: the five setting objects and the storage are
 * built elsewhere and passed in with one lock object that they all share. IsSettingsChangeEnabled
 * turns writing on or off in the storage. While it is off, each setting's setter returns at once
 * without changing the value or raising an event, and the storage's SaveSettings writes nothing.
 */
namespace Vpn.Common.UseCases.ApplicationSettings
{
    internal sealed class AppSettings : IAppSettings
    {
        private readonly IAppSettingsStorage _appSettingsStorage;
        /// <summary>
        /// The same lock object the individual settings use, so switching saving on or off cannot
        /// overlap with a setter that is part way through a write.
        /// </summary>
        private readonly object _locker;

        public AppSettings(
            object locker,
            IAppSettingsStorage appSettingsStorage,
            IAppStartupSetting appStartupSetting,
            ICultureSetting cultureSetting,
            IServersSettings serversSettings,
            IShowWindowAtStartupSetting showWindowAtStartupSetting,
            IWindowSettings windowSettings)
        {
            _locker = locker;
            _appSettingsStorage = appSettingsStorage;
            AppStartupSetting = appStartupSetting;
            CultureSetting = cultureSetting;
            ServersSettings = serversSettings;
            ShowWindowAtStartupSetting = showWindowAtStartupSetting;
            WindowSettings = windowSettings;
        }

        public bool IsSettingsChangeEnabled
        {
            get
            {
                lock (_locker)
                {
                    return _appSettingsStorage.IsSavingEnabled;
                }
            }
            set
            {
                lock (_locker)
                {
                    _appSettingsStorage.IsSavingEnabled = value;
                }
            }
        }

        public IAppStartupSetting AppStartupSetting { get; }

        public ICultureSetting CultureSetting { get; }

        public IServersSettings ServersSettings { get; }

        public IShowWindowAtStartupSetting ShowWindowAtStartupSetting { get; }

        public IWindowSettings WindowSettings { get; }
    }
}
