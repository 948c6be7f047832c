using Vpn.Common.Models;

namespace Vpn.Common.UseCases.ApplicationSettings
{
    /// <summary>
    /// Reads and writes the whole settings set at once.
    /// </summary>
    internal interface IAppSettingsStorage
    {
        /// <summary>
        /// Saving of settings are not enabled when user is connected via custom client
        /// </summary>
        bool IsSavingEnabled { get; set; }

        AppSettingsDto GetSettings();
        void SaveSettings(AppSettingsDto settingsDto);
    }
}
