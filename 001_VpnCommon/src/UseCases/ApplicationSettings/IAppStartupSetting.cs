/*
 * Holds whether app startup is enabled, with an event for changes.
 */
using System;

namespace Vpn.Common.UseCases.ApplicationSettings
{
    public interface IAppStartupSetting
    {
        bool IsAppStartupEnabled { get; set; }
        event Action IsAppStartupEnabledChanged;
    }
}
