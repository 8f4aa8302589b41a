using System.ComponentModel;

namespace RMCoreLibrary.NewUpdates.ViewModels
{
    /// <summary>
    /// A system model of the support site: its product id and display text. Saved with the
    /// scheduler's search options (XML).
    /// </summary>
    public class ModelCollection : INotifyPropertyChanged
    {
        private bool isSelected;

        public event PropertyChangedEventHandler PropertyChanged;

        public string ModelID { get; set; }

        public string ModelText { get; set; }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs("IsSelected"));
                }
            }
        }

        public override string ToString()
        {
            return ModelText;
        }
    }
}
