/*
 * Provides property-change notification: RaisePropertyChangedEvent wraps a name in event args and
 * passes it to the overridable OnPropertyChanged, which calls subscribers.
 */
using System.ComponentModel;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    public abstract class BaseViewModel : INotifyPropertyChanged
    {
        #region Property Changed Events
        public void RaisePropertyChangedEvent(string PropertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(PropertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // Copying the delegate first keeps the null check and the call on the same subscriber
            // list.
            var handler = this.PropertyChanged;
            if (handler != null)
                handler(this, e);
        }
        #endregion
    }
}
