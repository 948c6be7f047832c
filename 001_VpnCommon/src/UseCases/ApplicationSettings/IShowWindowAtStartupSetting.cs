/*
 * Holds whether the window is shown at startup, with a change event.
 */
using System;

namespace Vpn.Common.UseCases.ApplicationSettings
{
    public interface IShowWindowAtStartupSetting
    {
        bool IsWindowShownAtStartup { get; set; }
        event Action IsWindowShownAtStartupChanged;
    }
}
