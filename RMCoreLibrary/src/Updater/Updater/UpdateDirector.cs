/*
 * Runs a repository update in four phases: changed files, new versions, removed components, then
 * added components. Each phase builds its ComponentUpdater list from a factory fed by one of the
 * data models taken from the shared update model manager, then calls RunActions on the updaters.
 * Progress goes through the SetCurrentStatusType callback. Each phase owns a quarter of the 0-100
 * range, tracked in currentStatus, and the run ends by reporting 100. After Update, the four
 * updater lists can be read through properties, and AnyErrors checks them for recorded action
 * errors.
 */
using System.Collections.Generic;
using System.Linq;
using RMDataModels.UpdaterDataModels;
using RepositoryManager.Utilities;

namespace RMCoreLibrary.Updater.Updater
{
    public class UpdateDirector
    {
        /// <summary>
        /// Fetched once in the constructor; their selections are read only when each phase runs.
        /// </summary>
        AddDevicesDataModel addComponentsDataModel;
        ChangedFilesDataModel changedFilesDataModel;
        RemoveFilesDataModel removeFilesDataModel;
        UpdateVersionDataModel updateVersionDataModel;
        UpdateSummaryDataModel updateSummaryDataModel;

        /// <summary>
        /// These start empty so the properties and AnyErrors work before Update replaces them with
        /// factory results.
        /// </summary>
        IList <ComponentUpdater> addComponentsComponentUpdaters = new List<ComponentUpdater>();
        IList <ComponentUpdater> changedFilesComponentUpdaters = new List<ComponentUpdater>();
        IList <ComponentUpdater> removeFilesComponentUpdaters = new List<ComponentUpdater>();
        IList <ComponentUpdater> updateVersionComponentUpdaters = new List<ComponentUpdater>();

        SetCurrentStatusType setCurrentStatus;
        /// <summary>
        /// The progress base for the running phase, raised by 25 as each phase ends. It is not
        /// reset in this class, so after one Update it holds 100.
        /// </summary>
        long currentStatus;

        /// <summary>
        /// Stores the progress callback and pulls the five data models from the model manager
        /// singleton.
        /// </summary>
        public UpdateDirector(SetCurrentStatusType setCurrentStatusType)
        {
            setCurrentStatus = setCurrentStatusType; 
            var modelManager = RMDataModels.ModelManager.Instance.GetUpdateModelManager();

            addComponentsDataModel = modelManager.GetAddDevicesDataModel();
            changedFilesDataModel = modelManager.GetChangedFilesDataModel();
            removeFilesDataModel = modelManager.GetRemoveFilesDataModel();
            updateVersionDataModel = modelManager.GetUpdateVersionDataModel();
            updateSummaryDataModel = modelManager.GetUpdateSummaryDataModel();
        }

        /// <summary>
        /// Phases run in this fixed order, and each adds 25 to currentStatus, so they report within
        /// 0-24, 25-49, 50-74 and 75-99 before the final 100.
        /// </summary>
        public void Update()
        {
            RunChangedFiles(setCurrentStatus);
            RunNewVersions(setCurrentStatus);
            RunRemoveComponents(setCurrentStatus);
            RunAddComponents(setCurrentStatus);

            //Add this destination repo to the changed repositories list - so that the repository
            //manager refreshes the repository upon completion.
            ChangedRepositories.AddRepository(updateSummaryDataModel.DestinationRepository);

            RepositoriesToRefresh.AddRepository(updateSummaryDataModel.DestinationRepository);

            // The final report uses an empty message.
            setCurrentStatus(100, "");
        }

        private void RefreshData()
        {
        }

        private void RunAddComponents(SetCurrentStatusType setCurrentStatusType)
        {
            var i = 0;
            var factory = new AddComponentUpdaterFactory(addComponentsDataModel.SelectedComponents, updateSummaryDataModel.DestinationRepository);

            addComponentsComponentUpdaters = factory.GetComponentUpdaters();

            var total = addComponentsComponentUpdaters.Count;

            foreach (var addComponentsComponentUpdater in addComponentsComponentUpdaters)
            {
                // Integer math: with total 3 and currentStatus 75, i = 0, 1, 2 gives 75, 83, 91
                // (100/3=33, /4=8; 200/3=66, /4=16). The loop body only runs when the list has
                // items, so total is never zero here.
                var cs = currentStatus + (i++ * 100 / total / 4);
                // Falls back to "component" when the source file name is null.
                setCurrentStatusType(cs, string.Format("Adding: {0} ...", addComponentsComponentUpdater.SourceComponent.FileName ?? "component"));
                addComponentsComponentUpdater.RunActions();
            }

            // Added even when the list was empty, so later phases keep their own quarter of the
            // range.
            currentStatus += 25;
        }

        private void RunRemoveComponents(SetCurrentStatusType setCurrentStatusType)
        {
            var i = 0;
            // The remove factory gets only the destination repository, and its progress messages
            // name the destination component.
            var factory = new RemoveComponentUpdaterFactory(removeFilesDataModel.SelectedComponents, updateSummaryDataModel.DestinationRepository);

            removeFilesComponentUpdaters = factory.GetComponentUpdaters();
            var total = removeFilesComponentUpdaters.Count;

            foreach (var removeFilesComponentUpdater in removeFilesComponentUpdaters)
            {
                var cs = currentStatus + (i++ * 100 / total / 4);
                setCurrentStatusType(cs, string.Format("Removing: {0} ...", removeFilesComponentUpdater.DestComponent.FileName ?? "component"));
                removeFilesComponentUpdater.RunActions();
            }

            currentStatus += 25;
        }

        private void RunChangedFiles(SetCurrentStatusType setCurrentStatusType)
        {
            var i = 0;
            // Changed files need both repositories: destination first, then source.
            var factory = new ChangedFileUpdaterFactory(changedFilesDataModel.SelectedComponents, updateSummaryDataModel.DestinationRepository, updateSummaryDataModel.SourceRepository);

            changedFilesComponentUpdaters = factory.GetComponentUpdaters();
            var total = changedFilesComponentUpdaters.Count;

            foreach (var changedFilesComponentUpdater in changedFilesComponentUpdaters)
            {
                var cs = currentStatus + (i++ * 100 / total / 4);
                setCurrentStatusType(cs, string.Format("Changing: {0} ...", changedFilesComponentUpdater.SourceComponent.FileName ?? "component"));
                // An updater without a destination component was already marked failed by the
                // factory; running its empty action list would mark it successful.
                if (changedFilesComponentUpdater.DestComponent != null)
                    changedFilesComponentUpdater.RunActions();
            }

            currentStatus += 25;
        }

        private void RunNewVersions(SetCurrentStatusType setCurrentStatusType)
        {
            var i = 0;

            // Materialised with ToList and handed to the factory alongside SelectedComponents.
            var unchangedVersionComponents = updateVersionDataModel.ComponentList
                                            .Where(comp => comp.IsSelected)
                                            .ToList();

            var factory = new NewVersionUpdaterFactory(updateVersionDataModel.SelectedComponents, 
                                                                updateSummaryDataModel.DestinationRepository, 
                                                                unchangedVersionComponents, 
                                                                updateSummaryDataModel.SourceRepository);

            updateVersionComponentUpdaters = factory.GetComponentUpdaters();
            var total = updateVersionComponentUpdaters.Count;

            foreach (var updateVersionComponentUpdater in updateVersionComponentUpdaters)
            {
                var cs = currentStatus + (i++ * 100 / total / 4);

                // Updaters missing either component report a generic message and their actions are
                // not run, though they still count toward total.
                if (updateVersionComponentUpdater.SourceComponent != null && updateVersionComponentUpdater.DestComponent != null)
                {
                    // Each name falls back to a generic label when its file name is null.
                    setCurrentStatusType(cs, string.Format("Update: {0} to {1} ...", updateVersionComponentUpdater.SourceComponent.FileName ?? "source component", updateVersionComponentUpdater.DestComponent.FileName ?? "destination component"));
                    updateVersionComponentUpdater.RunActions();
                }
                else
                {
                    setCurrentStatusType(cs, string.Format("Updating..."));
                }
            }

            currentStatus += 25;
        }

        /// <summary>
        /// These return the updater lists from the last run; before Update they are the empty
        /// initial lists.
        /// </summary>
        public IList <ComponentUpdater> AddComponentsComponentUpdaters
        {
            get { return addComponentsComponentUpdaters; }
        }

        public IList <ComponentUpdater> ChangedFilesComponentUpdaters
        {
            get { return changedFilesComponentUpdaters; }
        }

        public IList <ComponentUpdater> RemoveFilesComponentUpdaters
        {
            get { return removeFilesComponentUpdaters; }
        }

        public IList <ComponentUpdater> UpdateVersionComponentUpdaters
        {
            get { return updateVersionComponentUpdaters; }
        }

        /// <summary>
        /// Exposes the summary model that holds the source and destination repositories used by
        /// every phase.
        /// </summary>
        public UpdateSummaryDataModel Summary
        {
            get { return updateSummaryDataModel; }
        }

        /// <summary>
        /// Returns true if any updater in any of the four lists holds at least one ActionErrors
        /// entry. It checks the add, remove, version and changed lists in turn and stops at the
        /// first hit. Before Update, every list is empty, so it returns false.
        /// </summary>
        public bool AnyErrors()
        {
            if (addComponentsComponentUpdaters.Any(addComponentsComponentUpdater => addComponentsComponentUpdater.ActionErrors.Count > 0))
                return true;

            if (removeFilesComponentUpdaters.Any(removeFilesComponentUpdater => removeFilesComponentUpdater.ActionErrors.Count > 0))
                return true;

            if (updateVersionComponentUpdaters.Any(updateVersionComponentUpdater => updateVersionComponentUpdater.ActionErrors.Count > 0))
                return true;

            return changedFilesComponentUpdaters.Any(changedFilesComponentUpdater => changedFilesComponentUpdater.ActionErrors.Count > 0);
        }
    }
}
