using System;
using System.Collections.Generic;
using System.Linq;

using RMCoreLibrary.RMCore;

using RMDataModels;
using Interfaces.Applications.Objects;
using Interfaces.Applications;

using RepositoryManager.Utilities;
using RepositoryController.Objects;

using QuabeDor.Dialogs;
using RollingLog;

namespace RMCoreLibrary.CreationWizard.Rules
{
    /// <summary>
    /// Gathers the selected bundles of every chosen system into one list with duplicates removed,
    /// for the next rule, and returns the next rule's result.
    /// </summary>
    public class SetSelectedBundlesRule : IRmCoreRule
    {
        // This is the data model used to pass repositories between pages and rules
        // A data model will be used instead of variables because using a data model defines a contract
        //    between the rules ensuring we know what we need to pass instead of creating long lists of parameters
        private SourceRepositoryDataModel sourceRepositoryDataModel;

        private IRmCoreRule nextRule;

        public IRmCoreRule NextRule
        {
            get { return nextRule; }
            set { nextRule = value; }
        }

        private readonly CreationWizardModelManager cwModelManager;

        public SetSelectedBundlesRule()
        {
            cwModelManager = ModelManager.Instance.GetCreationWizardModelManager();
        }

        public bool Execute()
        {
            sourceRepositoryDataModel = cwModelManager.GetSourceRepositoryDataModel();

            BundleDataModel newRepoModel = cwModelManager.GetBundleDataModel();

            // Collect all selected updates from ALL systems.
            // The next step will determine what will be in the final repository
            if (newRepoModel.SelectedSystems != null && newRepoModel.SelectedSystems.Count > 0)
            {
                IController target = Utility.CreateController();

                if (sourceRepositoryDataModel.SelectedBundles == null)
                {
                    sourceRepositoryDataModel.SelectedBundles = new List<IBundle>();
                }

                List<PlatformDM> inventoriedSystemList = newRepoModel.SelectedSystems.ToList();
                // The list is cleared on each run so that returning to this step does not keep
                // stale selections.
                sourceRepositoryDataModel.SelectedBundles.Clear();

                foreach (var eachInvSystem in inventoriedSystemList)
                {
                    // A system's selections are counted only when it has available bundles.
                    // Duplicates are found by IBundle equality.
                    if (eachInvSystem.AvailableBundles != null && eachInvSystem.AvailableBundles.Count > 0)
                    {
                        foreach (BundleDM eachSelUpdate in eachInvSystem.SelectedBundles)
                        {
                            if (!sourceRepositoryDataModel.SelectedBundles.Contains(eachSelUpdate.Bundle))
                            {
                                sourceRepositoryDataModel.SelectedBundles.Add(eachSelUpdate.Bundle);
                            }
                        }
                    }
                }
            }

            // With no selected systems, the existing selection is left as it is and the chain
            // still continues.
            bool bStatus = true;
            if (nextRule != null)
            {
                bStatus = nextRule.Execute();
            }
            return bStatus;
        }
    }
}
