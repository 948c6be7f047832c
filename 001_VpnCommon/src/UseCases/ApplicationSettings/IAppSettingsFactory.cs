/*
 * Creates the IAppSettings object that groups the individual settings.
 */
namespace Vpn.Common.UseCases.ApplicationSettings
{
    public interface IAppSettingsFactory
    {
        IAppSettings CreateAppSettings();
    }
}
