/*
 * Lets the user pick an installation folder with a folder dialog and writes the choice into the
 * bound SettingsStateViewModel.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Vpn.Installer.ViewModels;
using Vpn.Installer.Properties;
using UserControl = System.Windows.Controls.UserControl;

namespace Vpn.Installer.Views
{
    public partial class SettingsView : UserControl
    {
        public SettingsView()
        {
            InitializeComponent();
        }

        private void OnBrowseFolderButtonClick(object sender, RoutedEventArgs e)
        {
            // The dialog always opens at LocalApplicationData\Programs, not at the current
            // setting, and is disposed after use.
            using (var openFolderDialog = new FolderBrowserDialog
            {
                Description = Resource.InstallationFolderSelection,
                SelectedPath = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    "Programs"
                ),
                ShowNewFolderButton = true
            })
            {
                if (openFolderDialog.ShowDialog() == DialogResult.OK)
                {
                    // Runs only on OK, so a cancelled dialog changes nothing. DataContext must be
                    // a SettingsStateViewModel or this cast throws.
                    var settingsStateViewModel = (SettingsStateViewModel)DataContext;
                    // Setting the value to empty first means the next assignment is a change even
                    // when the same path is chosen again, so a setter that ignores equal values
                    // still handles it.
                    settingsStateViewModel.InstallationFolderPath = string.Empty;
                    settingsStateViewModel.InstallationFolderPath = openFolderDialog.SelectedPath;
                }
            }
        }
    }
}
