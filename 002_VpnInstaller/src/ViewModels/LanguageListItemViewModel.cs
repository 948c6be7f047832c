/*
 * One entry in the language list, whose selection is read from and written to the culture held by
 * the shared CultureChangeNotifier instance.
 */
using System.Globalization;
using Vpn.Common.ViewModels;
using Wpf.Localization;

namespace Vpn.Installer.ViewModels;

internal sealed class LanguageListItemViewModel : BaseViewModel
{
    private readonly string _culture;

    public LanguageListItemViewModel(string culture, string language)
    {
        _culture = culture;
        Language = language;
    }

    public string Language { get; }

    public bool IsSelected
    {
        get => CultureChangeNotifier.Instance.CurrentCulture.Name == _culture;
        set
        {
            // Setting false is ignored; an item becomes unselected only when another culture is
            // chosen.
            if (value)
                CultureChangeNotifier.Instance.CurrentCulture = new CultureInfo(_culture);
        }
    }
}
