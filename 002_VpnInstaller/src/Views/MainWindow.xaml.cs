/*
 * Main window that binds to the root view model and refuses to close while the installer is busy
 * by cancelling the closing event.
 */
using System.ComponentModel;
using Vpn.Installer.ViewModels;
using Wpf.Controls.RoundCornerWindow;

namespace Vpn.Installer.Views;

internal partial class MainWindow : RoundCornerWindow
{
    private readonly MainViewModel _viewModel;

    internal MainWindow(MainViewModel viewModel)
    {
        InitializeComponent();

        _viewModel = viewModel;
        DataContext = _viewModel;
    }

    protected override void OnClosing(CancelEventArgs e)
    {
        if (!_viewModel.CanExit)
            e.Cancel = true;
    }
}
