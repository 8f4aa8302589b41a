/*
 * Wraps the shared ConfigFileModel for the actions part of the view and relays save availability
 * to whatever subscribes to OnActionsAvailable.
 */
using LORMETOSchedulerUI.ViewModel;
using System.ComponentModel;
using System.Xml.Serialization;
using RMCoreLibrary.NewUpdates.ViewModels;
using LORMETOSchedulerUI.Model;

namespace LORMETOSchedulerUI.ViewModel
{
    public class ActionsViewModel: INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public delegate void RaisePropertyChangeEvent(bool bAvailable);

        public event RaisePropertyChangeEvent OnActionsAvailable;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }

        /// <summary>
        /// Holds the same configuration instance passed to the constructor, not a copy, so edits
        /// through it reach every holder of that object.
        /// </summary>
        public ConfigFileModel ActionsModel
        {
            get;
            set;
        }

        public ActionsViewModel(ConfigFileModel model)
        {
            this.ActionsModel = model;           
        }

        /// <summary>
        /// Passes the value straight to OnActionsAvailable subscribers; with none attached, the
        /// call does nothing.
        /// </summary>
        public void EnableSave(bool value)
        {
            if (OnActionsAvailable != null)
            {
                OnActionsAvailable(value);
            }
        }
    }
}
