/*
 * Lists source components whose counterpart in the destination has a different hash. GetData
 * compares the two repositories and keeps the results in a private list; Load then copies them
 * into the collection the constructor placed on the shared data model, where the summary tab also
 * reads it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;
using RMDataModels;
using RMDataModels.UpdaterDataModels;

namespace RMCoreLibrary.Updater.ViewModels
{
    /// <summary>
    /// Source components whose file is also in the destination but with another hash.
    /// </summary>
    public class ChangedFilesViewModel : UpdateViewModelBase
    {
        private readonly ChangedFilesDataModel changedFilesDataModel = ModelManager.Instance.GetUpdateModelManager().GetChangedFilesDataModel();
        private List<ComponentDM> changedList = new List<ComponentDM>();

        public ChangedFilesViewModel()
        {
            changedFilesDataModel.ChangedComponents = new ObservableCollection<ComponentDM>();
        }

        public ObservableCollection<ComponentDM> Components
        {
            get { return changedFilesDataModel.ChangedComponents; }
        }

        public override int SelectedComponents
        {
            get { return Components.Count(c => c.IsSelected); }
        }

        public override void GetData()
        {
            List<IComponent> destComponents, sourceComponents;
            List<IComponent> changed = new List<IComponent>();
            // Without both repositories the list stays empty, so the next Load clears the tab.
            if (GetRepositoryComponents(out destComponents, out sourceComponents))
            {
                Utility.CreateController().DiffComponentsByHashCode(destComponents, sourceComponents, ref changed);
            }

            changedList = changed.Select(c => new ComponentDM(c)).ToList();
        }

        public override void Load()
        {
            Components.Clear();
            foreach (ComponentDM component in changedList)
            {
                // Each row reports its IsSelected changes, and each change raises the selection
                // count.
                component.PropertyChanged += ItemPropertyChanged;
                Components.Add(component);
            }

            // Raised once after refilling, because adding rows alone raises no count change.
            SelectionChanged();
        }
    }
}
