/*
 * Code-behind for this page; it only loads its layout.
 */
using System.Windows.Controls;

namespace Vpn.Installer.Views
{
    public partial class PrivacyPolicyView : UserControl
    {
        public PrivacyPolicyView()
        {
            InitializeComponent();
        }
    }
}
