/*
 * Code-behind for this page; it only loads the XAML layout.
 */
using System.Windows.Controls;

namespace Vpn.Installer.Views
{
    public partial class FailedInitializationView : UserControl
    {
        public FailedInitializationView()
        {
            InitializeComponent();
        }
    }
}
