/*
 * Lists the cultures on offer and holds the selected one, raising CultureChanged when it changes.
 */
using System;
using System.Collections.Generic;

namespace Vpn.Common.UseCases.ApplicationSettings
{
    public interface ICultureSetting
    {
        IEnumerable<string> AvailableCultures { get; }
        string SelectedCulture { get; set; }
        event Action CultureChanged;
    }
}
