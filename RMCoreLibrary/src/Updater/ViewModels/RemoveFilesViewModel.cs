/*
 * Lists destination components the source no longer has and is built like the changed-files tab:
 * GetData diffs into a private list, and Load moves that list into the data model's collection,
 * which the constructor creates and the summary tab counts.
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
    /// Destination components whose file is no longer in the source.
    /// </summary>
    public class RemoveFilesViewModel : UpdateViewModelBase
    {
        private readonly RemoveFilesDataModel removeFilesDataModel = ModelManager.Instance.GetUpdateModelManager().GetRemoveFilesDataModel();
        private List<ComponentDM> removeList = new List<ComponentDM>();

        public RemoveFilesViewModel()
        {
            // Replaces any earlier collection on the shared model with an empty one, so the
            // summary counts zero until Load runs.
            removeFilesDataModel.RemoveComponents = new ObservableCollection<ComponentDM>();
        }

        public ObservableCollection<ComponentDM> Components
        {
            get { return removeFilesDataModel.RemoveComponents; }
        }

        public override int SelectedComponents
        {
            get { return Components.Count(c => c.IsSelected); }
        }

        public override void GetData()
        {
            List<IComponent> destComponents, sourceComponents;
            List<IComponent> added = new List<IComponent>();
            List<IComponent> removed = new List<IComponent>();
            if (GetRepositoryComponents(out destComponents, out sourceComponents))
            {
                // The same diff also yields the added components; this tab discards them and keeps
                // only the removed ones.
                Utility.CreateController().DiffComponentsByAddedAndRemoved(destComponents, sourceComponents, ref added, ref removed);
            }

            removeList = removed.Select(c => new ComponentDM(c)).ToList();
        }

        public override void Load()
        {
            Components.Clear();
            foreach (ComponentDM component in removeList)
            {
                // Each row raises the count again whenever it is ticked or unticked.
                component.PropertyChanged += ItemPropertyChanged;
                Components.Add(component);
            }

            SelectionChanged();
        }
    }
}
