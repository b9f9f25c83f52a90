using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace WelneRel.Core
{
    /// <summary>
    /// Property change notification base for view models and services.
    /// </summary>
    public class BasePropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
