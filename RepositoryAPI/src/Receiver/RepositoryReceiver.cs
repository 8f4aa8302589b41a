/*
 * Tracks progress and item counts while building repositories, and adds bundles and components to
 * existing ones. CreateNewRepository first sizes the work in Total from the bundle, component and
 * unassigned-component lists. It then creates an empty repository through a controller and exports
 * each kind of item into it in turn, checking ShouldCancel before each phase, and ends by updating
 * inventory collectors. The Exec methods turn its bool-and-error-string result into an IStatus.
 * The per-item Add methods advance Completed one step per item through UpdateProgress, which keeps
 * it at or below Total.
 */
using System.Collections.Generic;
using System.Linq;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryAPI.Commands;
using RepositoryController.Receivers;
using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;

namespace RepositoryAPI.Receiver
{
    public class RepositoryReceiver
    {
        /// <summary>
        /// One shared instance performs the per-item adds for both AddBundlesToRepository and
        /// AddComponentsToRepository.
        /// </summary>
        private readonly RepositoryActionReceiver actionReceiver = new RepositoryActionReceiver();

        private string message = string.Empty;
        /// <summary>
        /// Read only at the start of each phase and before each item, so a cancel takes effect
        /// between steps, never in the middle of an export call.
        /// </summary>
        private bool shouldCancel;

        private long completed;
        /// <summary>
        /// Progress units: bundles plus explicit components plus unassigned components, as summed
        /// by CreateNewRepository.
        /// </summary>
        private long total;

        private int bundles;
        private int components;
        private int uncomponents;
        /// <summary>
        /// Holds the number of distinct component file names across the selected bundles, not the
        /// number of bundles.
        /// </summary>
        private int components_in_bundles;

        public RepositoryReceiver()
        {
            Bundles = 0;
            Components = 0;
            Uncomponents = 0;
            components_in_bundles = 0;
        }

        public int Bundles
        {
            get { return bundles; }
            set { bundles = value; }
        }

        public int Components
        {
            get { return components; }
            set { components = value; }
        }

        public int Uncomponents
        {
            get { return uncomponents; }
            set { uncomponents = value; }
        }

        public int ComponentsInBundles
        {
            get { return components_in_bundles; }
            set { components_in_bundles = value; }
        }

        public long Completed
        {
            get { return completed; }
            set { completed = value; }
        }

        public long Total
        {
            get { return total; }
            set { total = value; }
        }

        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        public bool ShouldCancel
        {
            get { return shouldCancel; }
            set { shouldCancel = value; }
        }

        /// <summary>
        /// Returns an Ok status, or an Error status that carries the controller's message when
        /// creation fails.
        /// </summary>
        public IStatus CreateEmptyRepositoryExec(ref IRepository repository, string strName, string strLocation,
            string strDescription)
        {
            string strError = null;
            bool bCreate = CreateEmptyRepository(ref repository, strName, strLocation, strDescription, ref strError);
            IStatus status = bCreate
                             ? new RepositoryController.Objects.CommandStatus(eStatus.Ok)
                             : new RepositoryController.Objects.CommandStatus(eStatus.Error, strError);
            return status;
        }

        /// <summary>
        /// Sets Completed to Total on both success and failure, so a progress display shows the
        /// step as finished either way. The description and the location (when one is given) are
        /// applied only when the controller returns a repository.
        /// </summary>
        public bool CreateEmptyRepository(ref IRepository repository, string strName, string strLocation,
            string strDescription, ref string strError)
        {
            // A new controller is created for each call, so no controller state carries over
            // between calls.
            IController controller = Utility.CreateController();

            IStatus status = controller.CreateEmptyRepository(ref repository, strName, Utility.IsClientMode);
            if (status.Status == eStatus.Ok)
            {
                if (repository != null)
                {
                    repository.Description = strDescription;
                    // A null location keeps whatever the controller assigned, while an empty
                    // string is still applied.
                    if (strLocation != null)
                        repository.Location = strLocation;
                }
                Completed = Total;
                return true;
            }
            else
            {
                strError = status.Message;
                Completed = Total;
                return false;
            }
        }

        /// <summary>
        /// Passes null as the explicit component list, so only the selected bundles and, when
        /// AdditionalComponents is set, the unassigned components matching the OS and system-model
        /// filter are added; the created repository is written back into importData.NewRepository.
        /// </summary>
        public IStatus CreateNewRepositoryExec(ImportData importData)
        {
            Message = "Initializing repository creation...";
            SearchFilters filters = Utility.CreateSearchFilterForOSAndSystems(importData.OsFilter,
                                                                              importData.AllSystemModels,
                                                                              importData.SelectedSystemModels);

            string strError = null;
            bool bImport = CreateNewRepository(importData.Repository, ref importData.NewRepository,
                                               importData.Name, importData.Location, importData.Description,
                                               importData.SelectedBundles, null,
                                               importData.AdditionalComponents, filters, ref strError);
            IStatus status = bImport
                             ? new RepositoryController.Objects.CommandStatus(eStatus.Ok)
                             : new RepositoryController.Objects.CommandStatus(eStatus.Error, strError);
            return status;
        }

        /// <summary>
        /// Lists the components of all given bundles with an empty filter, then counts distinct
        /// file names: bundles holding {a, b} and {b, c} give 3; the lookup's message is discarded.
        /// </summary>
        private static int NumberComponents(List<IBundle> bundles)
        {
            var tcomponents = new List<IComponent>();
            var message = string.Empty;
            ComponentOperations.GetComponentsForBundles(new SearchFilters(), bundles, ref tcomponents, ref message);

            return tcomponents.Select(comp => comp.FileName).Distinct().ToList().Count;
        }

        /// <summary>
        /// Runs its phases in a fixed order: count and size the work, create the empty repository,
        /// export bundles, export explicit components, export unassigned components, then finalize.
        /// Any failure returns false at once with strError set, leaving the repository created so
        /// far in place.
        /// </summary>
        public bool CreateNewRepository(IRepository sourceRepository, ref IRepository newRepository, string strName,
            string strLocation,
            string strDescription, List<IBundle> lstBundles, List<IComponent> lstComponents,
            bool bUnAssignedComponents, SearchFilters filters, ref string strError)
        {
            // Cancelling before this point stops the run before any repository is created.
            if (shouldCancel)
            {
                strError = "Create Repository canceled.";
                return false;
            }
            if (lstBundles != null && lstBundles.Count > 0)
            {
                Bundles = lstBundles.Count; ;
                components_in_bundles = NumberComponents(lstBundles);
                // Total is assigned here and the later counts add to it: 3 bundles, 5 components
                // and 2 unassigned components give Total = 10.
                Total = lstBundles.Count;
            }
            if (lstComponents != null && lstComponents.Count > 0)
            {
                Components = lstComponents.Count;
                Total += lstComponents.Count;
            }

            // Starts empty so the count checks below work even when no unassigned lookup runs.
            List<IComponent> lstUnAssignedComponents = new List<IComponent>();
            if (bUnAssignedComponents)
            {
                // If the lookup fails, the flag stays set and the list stays empty, so the
                // unassigned phase later ends the run with this lookup's strError.
                if (ComponentOperations.GetComponents(filters, sourceRepository, (List<IBundle>)null, ref lstUnAssignedComponents, true,
                    ref strError))
                {
                    Uncomponents = lstUnAssignedComponents.Count;
                    Total += lstUnAssignedComponents.Count;
                    // Finding none leaves nothing to add, so the unassigned phase is skipped.
                    bUnAssignedComponents = lstUnAssignedComponents.Count > 0;
                }
            }

            // CreateEmptyRepository leaves Completed at Total, which is why Completed is reset to
            // 0 just after, so progress restarts for the export phases.
            if (!CreateEmptyRepository(ref newRepository, strName, strLocation, strDescription, ref strError))
            {
                return false;
            }
            Completed = 0;
            IController controller = Utility.CreateController();

            IStatus status = null;
            if (lstBundles != null && lstBundles.Count > 0)
            {
                Message = "Adding " + Bundles + " bundles ...";
                if (shouldCancel)
                {
                    strError = "Create Repository canceled.";
                    return false;
                }
                // When no source repository was passed, it is taken from the first bundle; the
                // same value is later handed to UpdateInventoryCollectors.
                if (sourceRepository == null)
                {
                    controller.GetRepositoryForBundle(lstBundles[0], ref sourceRepository);
                }
                // Passed by reference to the export, but its value afterwards is not read here.
                int index = 0;
                var exportToExistingRepoCommand = new ExportBundlesReceiver();
                // The single-element list limits the export to the new repository.
                if (!exportToExistingRepoCommand.ExportToExistingRepositories(new List<IRepository>{newRepository}, lstBundles, ref index))
                {
                    strError = exportToExistingRepoCommand.ResultError;
                    return false;
                }
                // A true return is not enough: a non-Ok progress status still fails the run, with
                // that status's message.
                status = exportToExistingRepoCommand.CurrentProgress;
                if (status != null && status.Status != eStatus.Ok)
                {
                    strError = status.Message;
                    return false;
                }
            }

            if (lstComponents != null && lstComponents.Count > 0)
            {
                Message = "Adding " + lstComponents.Count + " components ...";
                if (shouldCancel)
                {
                    strError = "Create Repository canceled.";
                    return false;
                }
                // As with bundles, the source repository is looked up only if it is still unknown,
                // here from the first component.
                if (sourceRepository == null)
                    controller.GetRepositoryForComponent(lstComponents[0], ref sourceRepository);
                AdvancedCompToRepo command = new AdvancedCompToRepo(null, null, null);
                bool bCommand = command.ExportToExistingRepositories(new List<IRepository> {newRepository}, lstComponents,
                                                                     ref strError);
                // When the export returns false, the run stops, and strError keeps the export's own
                // error text.
                if (!bCommand)
                    return false;
                // As in the bundle phase, a non-Ok progress status after a successful call fails
                // the run.
                status = command.GetProgress();
                if (status != null && status.Status != eStatus.Ok)
                {
                    strError = status.Message;
                    return false;
                }
            }

            if (bUnAssignedComponents)
            {
                Message = "Adding " + lstUnAssignedComponents.Count + " components ...";
                if (shouldCancel)
                {
                    strError = "Create Repository canceled.";
                    return false;
                }
                // An empty list here means the lookup failed, which ends the run with its error.
                if (lstUnAssignedComponents.Count == 0)
                {
                    return false;
                }
                AdvancedCompToRepo command = new AdvancedCompToRepo(null, null, null);
                bool bCommand = command.ExportToExistingRepositories(new List<IRepository> {newRepository},
                                                                     lstUnAssignedComponents, ref strError);
                if (!bCommand)
                    return false;
                status = command.GetProgress();
                if (status != null && status.Status != eStatus.Ok)
                {
                    strError = status.Message;
                    return false;
                }
            }

            // By this point every requested phase has succeeded.
            Message = "Finalizing new repository...";
            RepositoryOperations.UpdateInventoryCollectors(sourceRepository, newRepository);
            // Completed jumps straight to Total, because the export phases above do not advance it
            // item by item.
            Completed = Total;
            return true;
        }

        /// <summary>
        /// Adds the bundles one at a time and stops at the first non-Ok status or at a cancel. It
        /// returns the last status, so a cancel before the first bundle still returns Ok.
        /// </summary>
        public IStatus AddBundlesToRepository(List<IBundle> bundlesParam, IRepository destinationRepo)
        {
            IStatus status = new RepositoryController.Objects.CommandStatus(eStatus.Ok);
            // This local count is separate from the Total property and only feeds the message
            // text.
            int total = 0;
            foreach (IBundle bundle in bundlesParam)
            {
                if (shouldCancel)
                    break;
                total++;
                // The denominator is the Bundles count set by CreateNewRepository, not
                // bundlesParam.Count.
                Message = string.Format("{0} bundles of {1} imported", total, Bundles);
                UpdateProgress();
                status = actionReceiver.AddExistingBundleToRepositoryExec(bundle, destinationRepo, false);
                if (status.Status != eStatus.Ok)
                    break;
            }
            return status;
        }

        /// <summary>
        /// Kept as a field so numbering continues across calls: a first call with 4 components and
        /// a second with 2 report 1 through 6 against Components + Uncomponents.
        /// </summary>
        private int compindex;

        /// <summary>
        /// Adds the components one at a time and stops at the first non-Ok status or at a cancel,
        /// returning the last status, which is Ok if nothing was attempted.
        /// </summary>
        public IStatus AddComponentsToRepository(List<IComponent> componentsParam, IRepository desintationRepository)
        {
            IStatus status = new RepositoryController.Objects.CommandStatus(eStatus.Ok);

            foreach (IComponent component in componentsParam)
            {
                if (shouldCancel)
                    break;

                compindex++;
                Message = string.Format("{0} components of {1} imported", compindex, (Components + Uncomponents));
                // Progress is advanced before the add, so a failing item has already been counted.
                UpdateProgress();
                status = actionReceiver.AddComponentToRepositoryExec(component, desintationRepository);
                if (status.Status != eStatus.Ok)
                    break;
            }
            return status;
        }

        /// <summary>
        /// Advances Completed by one and clamps it to Total: with Total 3 and Completed 3, the
        /// increment gives 4, which is set back to 3.
        /// </summary>
        private void UpdateProgress()
        {
            Completed += 1;
            if (Completed >= Total)
                Completed = Total;
        }
    }
}
