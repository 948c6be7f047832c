namespace Vpn.Common.UseCases.ApplicationSettings
{
    /// <summary>
    /// Groups all user settings behind one object.
    /// </summary>
    public interface IAppSettings
    {
        // Information whether settings can be changed or not
        // for example if user is not connected, settings change is enabled
        // if user is connected, disabled.
        bool IsSettingsChangeEnabled { get; set; }

        /// <summary>
        /// Each setting is a separate object with its own change event.
        /// </summary>
        IAppStartupSetting AppStartupSetting { get; }
        ICultureSetting CultureSetting { get; }
        IServersSettings ServersSettings { get; }
        IShowWindowAtStartupSetting ShowWindowAtStartupSetting { get; }
        IWindowSettings WindowSettings { get; }
    }
}
