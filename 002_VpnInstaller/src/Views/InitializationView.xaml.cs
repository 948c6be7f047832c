/*
 * Starts installer initialization once the view loads; the direct cast requires its DataContext to
 * be an InitializationStateViewModel.
 */
using System.Windows;
using Vpn.Installer.ViewModels;

namespace Vpn.Installer.Views;

public partial class InitializationView
{
    public InitializationView()
    {
        InitializeComponent();
        Loaded += OnLoaded;
    }

    private async void OnLoaded(object sender, RoutedEventArgs e)
    {
        await ((InitializationStateViewModel)DataContext).InitializeAsync();
    }
}
