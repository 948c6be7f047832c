/*
 * First installer screen: it builds one list item per entry of a fixed culture table and its Next
 * command moves to the initialization state. Choosing an item changes the shared culture directly,
 * so no selection is stored here.
 */
using System.Collections.Generic;
using Vpn.Common.ViewModels;

namespace Vpn.Installer.ViewModels;

internal sealed class LanguageSelectionStateViewModel : StateViewModel
{
    /// <summary>
    /// Keys are culture names later passed to CultureInfo; values are the labels shown in the list.
    /// </summary>
    private readonly IDictionary<string, string> _availableCultures = new Dictionary<string, string>
    {
        {"en-US", "English"},
        {"ru-RU", "Русский"}
    };

    public LanguageSelectionStateViewModel(MainViewModel mainViewModel) : base(mainViewModel)
    {
        var availableLanguages = new List<LanguageListItemViewModel>();

        foreach (var availableCulture in _availableCultures)
        {
            availableLanguages.Add(new LanguageListItemViewModel(availableCulture.Key, availableCulture.Value));
        }

        AvailableLanguages = availableLanguages;

        NextCommand = new ViewModelCommand(_ =>
        {
            _mainViewModel.State = new InitializationStateViewModel(_mainViewModel);
        });
    }

    public IEnumerable<LanguageListItemViewModel> AvailableLanguages { get; }
    public ViewModelCommand NextCommand { get; }
}
