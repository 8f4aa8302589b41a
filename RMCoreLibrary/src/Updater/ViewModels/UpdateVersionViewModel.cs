/*
 * Lists pairs of a newer source component and an older destination component it replaces. GetData
 * runs the version diff and writes the flattened pairs straight onto the shared data model's
 * ComponentList, unlike the other tabs, which keep a private list until Load. Load copies those
 * same row objects into Components, which this view model owns, and subscribes to their IsSelected
 * changes. The count and the summary tab both read ComponentList.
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
    /// Pairs of a newer source component and the destination component it supersedes.
    /// </summary>
    public class UpdateVersionViewModel : UpdateViewModelBase
    {
        private readonly UpdateVersionDataModel updateVersionDataModel = ModelManager.Instance.GetUpdateModelManager().GetUpdateVersionDataModel();

        public UpdateVersionViewModel()
        {
            Components = new ObservableCollection<UpdateVersionComponentInfo>();
            // The data model's SelectedComponents starts here as an empty list, and this class
            // never fills it.
            updateVersionDataModel.SelectedComponents = new List<ComponentDM>();
        }

        public ObservableCollection<UpdateVersionComponentInfo> Components { get; private set; }

        public override int SelectedComponents
        {
            // Counts ComponentList rather than Components, so it sees the rows GetData made even
            // before Load shows them.
            get { return updateVersionDataModel.ComponentList.Count(c => c.IsSelected); }
        }

        /// <summary>
        /// One entry per superseded destination component, so a source component replacing two
        /// destination files gives two entries.
        /// </summary>
        public override void GetData()
        {
            List<IComponent> destComponents, sourceComponents;
            var versionDiff = new Dictionary<IComponent, List<IComponent>>();
            if (GetRepositoryComponents(out destComponents, out sourceComponents))
            {
                Utility.CreateController().DiffComponentsByVersion(destComponents, sourceComponents, ref versionDiff);
            }

            // Each key is a newer source component, and its value lists the destination components
            // it supersedes. With source X superseding destinations Y and Z, two rows come out,
            // both with X's file name and version. Only the source side carries an update type. An
            // empty diff, as when a repository is missing, gives an empty list.
            updateVersionDataModel.ComponentList = (from newer in versionDiff
                                                    from older in newer.Value
                                                    select new UpdateVersionComponentInfo
                                                    {
                                                        SourceFileName = newer.Key.FileName,
                                                        SourceVersion = newer.Key.Version,
                                                        SourceDate = newer.Key.Date,
                                                        SourceUrgency = newer.Key.Urgency,
                                                        SourceUpdateType = newer.Key.UpdateType,
                                                        DestinationFileName = older.FileName,
                                                        DestinationVersion = older.Version,
                                                        DestinationDate = older.Date,
                                                        DestinationUrgency = older.Urgency
                                                    }).ToList();
        }

        public override void Load()
        {
            Components.Clear();
            foreach (UpdateVersionComponentInfo component in updateVersionDataModel.ComponentList)
            {
                component.PropertyChanged += ItemPropertyChanged;
                Components.Add(component);
            }

            SelectionChanged();
        }
    }
}
