/*
 * A base class that gives view models a PropertyChanged event and two protected helpers to raise
 * it: one builds the event args from a property name, and the other passes prebuilt args through.
 */
using System.ComponentModel;

namespace RMCoreLibrary.CreationWizard.ViewModels
{
    public class NotifyPropertyChangedViewModel : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
    
        protected void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null, so raising it does nothing.
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }

        #endregion
    }
}
