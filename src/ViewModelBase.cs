/*
 * Base for view models that report property changes.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Othello.Main.ViewModel
{
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged even when the value is unchanged; the name defaults to that of
        /// the calling property.
        /// </summary>
        protected void Set<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
