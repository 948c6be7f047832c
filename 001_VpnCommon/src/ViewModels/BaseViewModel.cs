/*
 * Base for view models that notify WPF bindings; RaisePropertyChanged called inside a property
 * setter fills in that property's name itself.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Vpn.Common.ViewModels
{
    public abstract class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
