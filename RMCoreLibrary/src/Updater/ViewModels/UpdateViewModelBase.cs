using System.Collections.Generic;
using System.ComponentModel;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using IComponent = Interfaces.Applications.Objects.IComponent;
using RepositoryManager.Utilities;
using RMDataModels;
using RMDataModels.UpdaterDataModels;

namespace RMCoreLibrary.Updater.ViewModels
{
    /// <summary>
    /// Shared part of the compare tabs: the components of both repositories of the update summary
    /// and the selection count notification.
    /// </summary>
    public abstract class UpdateViewModelBase : IUpdateViewModel, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public abstract void GetData();

        public abstract void Load();

        public abstract int SelectedComponents { get; }

        /// <summary>
        /// Called by the view after the user ticks a row.
        /// </summary>
        public void SelectionChanged()
        {
            OnPropertyChanged("SelectedComponents");
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected void ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsSelected")
            {
                SelectionChanged();
            }
        }

        /// <summary>
        /// Reads all components of the destination and the source repository; false while either
        /// repository is not set.
        /// </summary>
        protected static bool GetRepositoryComponents(out List<IComponent> destComponents, out List<IComponent> sourceComponents)
        {
            UpdateSummaryDataModel summary = ModelManager.Instance.GetUpdateModelManager().GetUpdateSummaryDataModel();
            destComponents = new List<IComponent>();
            sourceComponents = new List<IComponent>();
            if (summary.SourceRepository == null || summary.DestinationRepository == null)
            {
                return false;
            }

            IController controller = Utility.CreateController();
            controller.SearchRepositoryForComponents(null, summary.DestinationRepository, ref destComponents);
            controller.SearchRepositoryForComponents(null, summary.SourceRepository, ref sourceComponents);
            return true;
        }
    }
}
