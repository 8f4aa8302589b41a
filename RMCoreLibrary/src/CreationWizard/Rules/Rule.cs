/*
 * Two chained wizard rules share the creation wizard's data models through the ModelManager
 * singleton; each updates those models in Execute and then runs its NextRule if one is set,
 * returning that rule's result. GetBundlesSystemRule queries the selected source repository and
 * fills SourceRepositoryDataModel with the bundles and the platforms derived from them. In server
 * mode it filters by OS and form factor and queries bundles; in client mode it filters by OS and
 * line of business, queries components and leaves Bundles empty. GetSelectedBundlesRule reads
 * those Bundles, so it needs the first rule to have run, and attaches each bundle to the user's
 * selected systems. It then marks the bundles returned for each system as selected and latest and
 * collects them into SelectedBundles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;
using RMDataModels;

namespace RMCoreLibrary.CreationWizard.Rules
{
    using QuabeDor.Dialogs;

    /// <summary>
    /// Execute returns false only when no source repository is set or when the next rule returns
    /// false; otherwise it returns true once the lists are rebuilt.
    /// </summary>
    public class GetBundlesSystemRule : RMCore.IRmCoreRule
    {
        /// <summary>
        /// Reassigned from the model manager at the start of each Execute call and then shared with
        /// ExecClientMode.
        /// </summary>
        private SourceRepositoryDataModel sourceRepositoryDataModel;
        /// <summary>
        /// Next rule in the chain; when it is null the chain ends and Execute returns true.
        /// </summary>
        private RMCore.IRmCoreRule nextRule;
        private readonly CreationWizardModelManager cwModelManager;

        public GetBundlesSystemRule()
        {
            this.cwModelManager = ModelManager.Instance.GetCreationWizardModelManager();
        }

        public bool Execute()
        {
            this.sourceRepositoryDataModel = this.cwModelManager.GetSourceRepositoryDataModel();

            if (this.sourceRepositoryDataModel.SourceRepository == null)
            {
                return false;
            }

            // Client repositories take a separate path through ExecClientMode, which also calls
            // the next rule itself, so nothing below runs in that mode.
            if (this.sourceRepositoryDataModel.IsClient)
            {
                return ExecClientMode();
            }

            // Systems is reset before the query, so an empty or failed search leaves an empty list
            // instead of the results of an earlier run.
            this.sourceRepositoryDataModel.Systems = new List<IPlatform>();

            // create search filters
            SearchFilters searchFilters = new SearchFilters();

            // Set os filter
            OperatingSystems os = new OperatingSystems();
            FormFactor ff = new FormFactor();

            FormFactorDataModel ffDataModel = this.cwModelManager.GetFormFactorDataModel();
            OsSelectDataModel osDataModel = this.cwModelManager.GetOsSelectDataModel();

            // The selected OS is converted to an OperatingSystemFilter by its name, ignoring case;
            // Enum.Parse throws if no member has that name.
            os.OSFilter = (OperatingSystemFilter)Enum.Parse(typeof(OperatingSystemFilter), osDataModel.OSSelected.ToString(), true);
            searchFilters.AddFilter(os);

            // The three flags are copied as they are; FormFactorViewModel reports the step
            // complete only when at least one of them is set.
            ff.Blade = ffDataModel.IsBlade;
            ff.Rack = ffDataModel.IsRack;
            ff.Tower = ffDataModel.IsTower;
            searchFilters.AddFilter(ff);

            // get the systems from the selected repository
            List<IBundle> swresults = new List<IBundle>();
            string error = "";

            BundleOperations.GetBundlesForRepository(searchFilters, this.sourceRepositoryDataModel.SourceRepository, ref swresults, ref error);
            // Both lists are replaced with empty ones whatever the outcome, so
            // GetSelectedBundlesRule sees no bundles when the query failed or found nothing.
            this.sourceRepositoryDataModel.Bundles = new List<IBundle>();
            this.sourceRepositoryDataModel.SelectedBundles = new List<IBundle>();
            List<IPlatform> results = new List<IPlatform>();

            // Systems are derived only when the bundle query reported no error and returned at
            // least one bundle; the derived platforms are sorted before they are stored.
            if (error.Length == 0)
            {
                if (swresults != null && swresults.Count > 0)
                {
                    this.sourceRepositoryDataModel.Bundles = swresults;
                    BundleOperations.GetSystemsForBundles(swresults, ref results, ref error);

                    if (results != null)
                    {
                        Utility.SortList(ref results);
                        this.sourceRepositoryDataModel.Systems = results;
                    }
                }
            }

            bool result = true;

            // Flags the bundle and additional-component steps for reload; GetSelectedBundlesRule
            // checks ReloadBundles to decide whether to show its wait dialog. Client mode does not
            // set these flags.
            this.cwModelManager.GetBundleDataModel().ReloadBundles = true;
            this.cwModelManager.GetAddnComponentDataModel().ReloadAddnComps = true;

            if (this.nextRule != null)
            {
                result = this.nextRule.Execute();
            }

            return result;
        }

        /// <summary>
        /// Queries components instead of bundles, derives their platforms, keeps those whose brand
        /// name matches a selected line of business, sorts them, and then runs the next rule;
        /// Bundles and SelectedBundles stay empty.
        /// </summary>
        private bool ExecClientMode()
        {
            this.sourceRepositoryDataModel.Systems = new List<IPlatform>();

            // create search filters
            SearchFilters searchFilters = new SearchFilters();

            // Set os filter
            OperatingSystems os = new OperatingSystems();
            LineOfBusiness lineOfBusinessFilter = new LineOfBusiness();

            var lineOfBusinessDataModel = this.cwModelManager.GetLineofBusinessDataModel();
            OsSelectDataModel osDataModel = this.cwModelManager.GetOsSelectDataModel();

            os.OSFilter = (OperatingSystemFilter)Enum.Parse(typeof(OperatingSystemFilter), osDataModel.OSSelected.ToString(), true);
            searchFilters.AddFilter(os);

            lineOfBusinessFilter.Latitude = lineOfBusinessDataModel.IsLatitude;
            lineOfBusinessFilter.Optiplex = lineOfBusinessDataModel.IsOptiplex;
            lineOfBusinessFilter.Precision = lineOfBusinessDataModel.IsPrecision;
            searchFilters.AddFilter(lineOfBusinessFilter);

            // get the systems from the selected repository
            List<IComponent> componetResults = new List<IComponent>();
            string error = "";

            ComponentOperations.GetComponentsForRepository(searchFilters, this.sourceRepositoryDataModel.SourceRepository, ref componetResults, ref error);
            this.sourceRepositoryDataModel.Bundles = new List<IBundle>();
            this.sourceRepositoryDataModel.SelectedBundles = new List<IBundle>();
            List<IPlatform> results = new List<IPlatform>();

            ComponentOperations.GetSystemsForComponents(componetResults, ref results, ref error);

            // Example: with only Latitude selected, a platform whose brand name contains
            // "latitude" in any case is kept and one containing only "optiplex" is dropped; the
            // survivors are ordered by BrandName, then by ModelName.
            var filteredResults = results.Where(platform => FilterPlatforms(platform, lineOfBusinessFilter))
                .OrderBy(platform => platform.BrandName)
                .ThenBy(platform => platform.ModelName).ToList();

            // Systems is replaced and AdditionalComponents set only when at least one platform
            // survives the filter; otherwise Systems keeps the empty list assigned at the start.
            if (filteredResults.Count > 0)
            {
                this.sourceRepositoryDataModel.AdditionalComponents = true;
                this.sourceRepositoryDataModel.Systems = filteredResults;
            }

            bool result = true;

            if (this.nextRule != null)
            {
                result = this.nextRule.Execute();
            }

            return result;
        }

        /// <summary>
        /// Matches on the lower-cased BrandName against each selected line in turn; when no line is
        /// selected, every platform is rejected.
        /// </summary>
        private bool FilterPlatforms(IPlatform platform, LineOfBusiness lineOfBusinessFilter)
        {
            if (lineOfBusinessFilter.Precision && platform.BrandName.ToLower().Contains("precision"))
            {
                return true;
            }
            
            if (lineOfBusinessFilter.Optiplex && platform.BrandName.ToLower().Contains("optiplex"))
            {
                return true;
            }
            
            if (lineOfBusinessFilter.Latitude && platform.BrandName.ToLower().Contains("latitude"))
            {
                return true;
            }

            return false;
        }

        public RMCore.IRmCoreRule NextRule
        {
            get
            {
                return this.nextRule;
            }

            set
            {
                this.nextRule = value;
            }
        }
    }

    /// <summary>
    /// Execute normally returns the next rule's result, or true at the end of the chain, but
    /// returns the wait dialog's outcome when that dialog is shown.
    /// </summary>
    public class GetSelectedBundlesRule : RMCore.IRmCoreRule
    {
        private SourceRepositoryDataModel sourceRepositoryDataModel;
        private RMCore.IRmCoreRule nextRule;
        private readonly CreationWizardModelManager cwModelManager;

        public RMCore.IRmCoreRule NextRule
        {
            get
            {
                return this.nextRule;
            }

            set
            {
                this.nextRule = value;
            }
        }

        public GetSelectedBundlesRule()
        {
            this.cwModelManager = ModelManager.Instance.GetCreationWizardModelManager();
        }

        public bool Execute()
        {
            // Getting bundle Info
            this.sourceRepositoryDataModel = this.cwModelManager.GetSourceRepositoryDataModel();
            SystemDataModel systemDataModel = this.cwModelManager.GetSystemDataModel();
            BundleDataModel bDataModel = this.cwModelManager.GetBundleDataModel();
            // Bundles is empty in client mode and after a failed or empty bundle query; then the
            // bundle step's system list is only cleared and the chain continues.
            if (this.sourceRepositoryDataModel.Bundles != null && this.sourceRepositoryDataModel.Bundles.Count > 0)
            {
                IController c = Utility.CreateController();

                this.sourceRepositoryDataModel.SelectedBundles = new List<IBundle>();

                // ToList takes a fixed list of the selected PlatformDM objects; the objects
                // themselves are the ones the system model holds, so changes made below show
                // there.
                var selectedSystems = systemDataModel.SelectedSystems.ToList();

                foreach (var platformDataModel in selectedSystems)
                {
                    // Earlier links are cleared first, so running the rule again does not stack
                    // duplicate bundles onto a system.
                    if (platformDataModel.AvailableBundles != null)
                    {
                        platformDataModel.AvailableBundles.Clear();
                    }
                }

                // The bundle step keeps separate PlatformDM objects built from each selected
                // system; both sets have their AvailableBundles filled and marked below.
                var selectedBundlesList = bDataModel.SelectedSystems;
                selectedBundlesList.Clear();

                foreach (PlatformDM p in selectedSystems)
                {
                    selectedBundlesList.Add(new PlatformDM(p));
                }

                foreach (IBundle b in this.sourceRepositoryDataModel.Bundles)
                {
                    List<IPlatform> platforms = new List<IPlatform>();

                    // Each bundle is resolved on its own, so every platform returned can be
                    // credited to that single bundle.
                    IStatus s = c.GetSystemsForBundles(new List<IBundle>() { b }, ref platforms);

                    if (s.Status == eStatus.Success && platforms.Count > 0)
                    {
                        foreach (var outPlatform in platforms)
                        {
                            // A platform matches a selected system only when BiosID and ModelName
                            // are both equal; SingleOrDefault throws if two selected systems share
                            // both values.
                            PlatformDM selectedSystem = selectedSystems.SingleOrDefault(f => f.BiosID == outPlatform.BiosID && f.ModelName == outPlatform.ModelName);

                            if (selectedSystem != null)
                            {
                                selectedSystem.AvailableBundles.Add(new BundleDM(b));
                            }

                            var selectedBundle = selectedBundlesList.SingleOrDefault(f => f.BiosID ==  outPlatform.BiosID && f.ModelName == outPlatform.ModelName);

                            if (selectedBundle != null)
                            {
                                selectedBundle.AvailableBundles.Add(new BundleDM(b));
                            }
                        }
                    }
                }

                // Latest bundles are marked in both lists, and SelectedBundles gathers them across
                // all systems.
                this.SelectLatestPlatform(selectedSystems);
                this.SelectLatestPlatform(selectedBundlesList);

                // When 11G+ systems are included and bundles need reloading, a modal wait dialog
                // runs and the chain stops here: the next rule is not called, and Execute returns
                // whether the dialog completed.
                if (this.cwModelManager.GetSystemDataModel().Include11GPlus && this.cwModelManager.GetBundleDataModel().ReloadBundles)
                {
                    var disc = SharedEvents.GetBundleDisclaimer();

                    // The bundle disclaimer is switched off while the dialog is open and
                    // afterwards restored to the value saved above.
                    SharedEvents.SetBundleDisclaimer(false);
                    var loadVm = new RemoveComponentPleaseWaitViewModel() { CancelText = "Stop" };
                    var wDialog = new PleaseWaitDialog(loadVm);

                    bool? dialogResult = wDialog.ShowDialog();

                    // A null dialog result counts as completed; only an explicit false leaves
                    // ReloadBundles set, so the dialog is shown again on the next run.
                    var completed = dialogResult == null ? true : (bool)dialogResult;

                    if (completed)
                    {
                        this.cwModelManager.GetBundleDataModel().ReloadBundles = false;
                    }

                    SharedEvents.SetBundleDisclaimer(disc);
                    return completed;
                }
            }
            else
            {
                bDataModel.SelectedSystems.Clear();
            }
            bool result = true;

            if (this.nextRule != null)
            {
                result = this.nextRule.Execute();
            }

            return result;
        }

        /// <summary>
        /// For each platform that has bundles, passes them through a ComponentVersion filter via
        /// GetBundlesForBundles. It marks each returned bundle that matches an available one on ID,
        /// Name, OSType, Date and Version as selected and latest. If the call fails, nothing is
        /// marked for that platform. This relies on sourceRepositoryDataModel, so Execute must have
        /// assigned it first.
        /// </summary>
        private void SelectLatestPlatform(IList<PlatformDM> list)
        {
            foreach (var platformDataModel in list)
            {
                if (platformDataModel.AvailableBundles != null && platformDataModel.AvailableBundles.Count > 0)
                {
                    var filters = new SearchFilters();
                    ComponentVersion version = new ComponentVersion(false, true, false, "");
                    filters.AddFilter(version);
                    List<IBundle> result = new List<IBundle>();
                    string error = "";

                    bool success = BundleOperations.GetBundlesForBundles(filters, platformDataModel.AvailableBundles.Select(b => b.Bundle).ToList(), ref result, ref error);

                    if (success)
                    {
                        foreach (var b in result)
                        {
                            var bundle =
                                platformDataModel.AvailableBundles.SingleOrDefault(
                                    x => x.ID == b.ID && x.Name == b.Name && x.OSType == b.OSType && x.Date == b.Date && x.Version == b.Version);

                            if (bundle != null)
                            {
                                bundle.IsSelected = true;
                                bundle.IsLatest = true;

                                // Contains skips a bundle that is already in the list, for example
                                // one that is latest for several systems or present in both
                                // platform lists.
                                if (!this.sourceRepositoryDataModel.SelectedBundles.Contains(bundle.Bundle))
                                {
                                    this.sourceRepositoryDataModel.SelectedBundles.Add(bundle.Bundle);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
