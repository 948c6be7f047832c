/*
 * Runs the installation once the view loads, with the Sentry SDK initialized around the call;
 * disposing the returned handle when the using block ends shuts the SDK down.
 */
using System.Windows;
using Sentry;
using Vpn.Installer.ViewModels;

namespace Vpn.Installer.Views;

public partial class InstallationView
{
    public InstallationView()
    {
        InitializeComponent();
        Loaded += OnLoaded;
    }

    private async void OnLoaded(object sender, RoutedEventArgs e)
    {
        using (SentrySdk.Init(o =>
        {
            o.Dsn = "https://PUBLIC_KEY@sentry.example/0";
            o.Debug = true;
            o.TracesSampleRate = 1.0;

            o.IsGlobalModeEnabled = true;
        }))
        {
            await ((InstallationStateViewModel)DataContext).InstallAsync();
        }

    }
}
