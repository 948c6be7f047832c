/*
 * Builds the settings graph so that every setting object shares one storage and one lock.
 */
namespace Vpn.Common.UseCases.ApplicationSettings
{
    public sealed class AppSettingsFactory : IAppSettingsFactory
    {
        public IAppSettings CreateAppSettings()
        {
            // Passing this single lock to every setting makes changes to different settings take
            // turns with each other, not only with themselves.
            var locker = new object();
            var filePath = PresetValues.APP_SETTINGS_FILE_PATH;
            var appSettingsStorage = new AppSettingsStorage(filePath);
            // Each constructor calls GetSettings; the first call loads the file and the later ones
            // reuse the same cached object, so the file is read once.
            var appStartupSetting = new AppStartupSetting(appSettingsStorage, locker);
            var cultureSetting = new CultureSetting(appSettingsStorage, locker);
            var serversSettings = new ServersSettings(appSettingsStorage, locker);
            var showWindowAtStartupSetting = new ShowWindowAtStartupSetting(appSettingsStorage, locker);
            var windowSettings = new WindowSettings(appSettingsStorage, locker);

            return new AppSettings(
                locker,
                appSettingsStorage,
                appStartupSetting,
                cultureSetting,
                serversSettings,
                showWindowAtStartupSetting,
                windowSettings);
        }
    }
}
