/*
 * Wizard step that shows the repository's bundles in a tree grouped by system model, and keeps the
 * import data's SelectedBundles in step with the checkboxes. PopulateTree rebuilds the Platforms
 * collection from the selected system models, asking BundleOperations for the grouping and for the
 * bundles that match a component-version filter. AddBundleToPlat decides each bundle's starting
 * check state and subscribes HandleIsSelect, which then adds or removes bundles as the user
 * toggles them. Next is enabled only while at least one bundle is selected.
 */
using System.Windows;
using System.Windows.Controls;
using RM = Torritix.LORMETO.UI.Forms.Wizards;
using RepositoryManager.Utilities;
using System;
using System.Collections.Generic;
using InterfacesApp = Interfaces.Applications.Objects;
using Torritix.LORMETO.UI.ViewModel;
using System.Windows.Data;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Torritix.LORMETO.UI.Core;
using System.Linq;
using Filters = RepositoryManager.Utilities.Filters;

namespace Torritix.LORMETO.UI.Forms.Wizards.StepControls
{
    /// <summary>
    /// Interaction logic for ctrlSelectBundles.xaml
    /// </summary>
    public partial class ctrlSelectBundles : UserControl
    {
        private IWizard m_parent = null;
        private ImportData m_RepData = null;

        public ctrlSelectBundles(IWizard parent)
        {
            InitializeComponent();
            m_parent = parent;
        }

        /// <summary>
        /// Starts in most-recent mode with an empty selection, discarding any SelectedBundles the
        /// import data held before this step was created.
        /// </summary>
        public ctrlSelectBundles(ref ImportData repData, IWizard parent)
            : this(parent)
        {
            m_RepData = repData;
            m_RepData.MostRecentBundles = true;
            m_RepData.SelectedBundles = new List<InterfacesApp.IBundle>();
        }

        /// <summary>
        /// Rebuilds the tree on each load, so the checked bundles are recomputed from the current
        /// mode.
        /// </summary>
        void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            m_parent.SetTitle("Select Bundle(s)");
            PopulateTree();
            EnableDisableNextButton();
        }

        /// <summary>
        /// Switching to most recent rebuilds the tree with the filter's bundles checked and locks
        /// it. Switching to manual only unlocks the tree and keeps the current checks.
        /// </summary>
        private void RbtClick(object sender, RoutedEventArgs e)
        {
            if (rbtIncludeRecent.IsChecked == true)
            {
                m_RepData.MostRecentBundles = true;
                PopulateTree();
                bundlesTree.IsEnabled = false;
            }
            else
            {
                m_RepData.MostRecentBundles = false;
                bundlesTree.IsEnabled = true;
            }
            EnableDisableNextButton();
        }

        private void EnableDisableNextButton()
        {
            m_parent.EnableNextButton(m_RepData.SelectedBundles.Count > 0);
        }

        /// <summary>
        /// A plain auto-property with no change notification. PopulateTree clears and then restores
        /// the tree's DataContext so the binding reads the new collection.
        /// </summary>
        public ObservableCollection<PlatformViewModel> Platforms { get; set; }

        private void PopulateTree()
        {
            bundlesTree.DataContext = null;
           

            // With no selected system models, Platforms and SelectedBundles are left as they were.
            if (m_RepData.SelectedSystemModels != null)
            {
                // A copy is taken before clearing, so in manual mode AddBundleToPlat can recheck
                // bundles that were selected before the rebuild.
                List<InterfacesApp.IBundle> m_copyOfSelectedBundles = new List<InterfacesApp.IBundle>(m_RepData.SelectedBundles);
                
                m_RepData.SelectedBundles.Clear();

                string rtnMsg = "";
                Dictionary<string, List<InterfacesApp.IBundle>> groupBundles = new Dictionary<string, List<InterfacesApp.IBundle>>();
                List<InterfacesApp.IBundle> userBundles = null;

                //create the groups of bundles for different types of systems
                BundleOperations.GroupBundlesForSystems(m_RepData.SelectedSystemModels, m_RepData.Bundles, ref groupBundles, ref userBundles, ref rtnMsg);

                Filters.SearchFilters searchFilter = new Filters.SearchFilters();
                Filters.ComponentVersion componentSearchFilter = new Filters.ComponentVersion(false, true, false, "");
                searchFilter.AddFilter(componentSearchFilter);

                List<InterfacesApp.IBundle> recentBundlesInst = new List<InterfacesApp.IBundle>();
                rtnMsg = "";
                // Bundles matching the component-version filter become the checked set in
                // most-recent mode. rtnMsg is reset before the call and not read afterwards.
                BundleOperations.GetBundlesForBundles(searchFilter, m_RepData.Bundles, ref recentBundlesInst, ref rtnMsg);

                Platforms = new ObservableCollection<PlatformViewModel>();

                foreach (var sysModel in m_RepData.SelectedSystemModels)
                {
                    PlatformViewModel plt = new PlatformViewModel(sysModel, ApplicationLoader.RepositoryDataStore);
                    // Groups are matched to system models by display name. A model with no group
                    // gets no node in the tree.
                    if (groupBundles.ContainsKey(plt.DisplayName))
                    {
                        Platforms.Add(plt);

                        List<InterfacesApp.IBundle> bundles = groupBundles[plt.DisplayName];
                        foreach (InterfacesApp.IBundle bundle in bundles)
                        {
                            AddBundleToPlat(plt, bundle, recentBundlesInst,  m_copyOfSelectedBundles);
                        }
                    }
                }   

                //////create user catalogs
                if (userBundles != null && userBundles.Count > 0)
                {
                    // Bundles returned outside the system groups go under one extra node, which is
                    // added only when there is at least one such bundle.
                    PlatformViewModel userBundlePlt = new PlatformViewModel("User Created Bundles");
                    Platforms.Add(userBundlePlt);

                    foreach (InterfacesApp.IBundle bundle in userBundles)
                    {
                        AddBundleToPlat(userBundlePlt, bundle, recentBundlesInst,  m_copyOfSelectedBundles);
                    }

                }
            }//end if(m_RepData.SelectedSytemModels != null)


            bundlesTree.DataContext = this;
        }

        /// <summary>
        /// Keeps SelectedBundles equal to the set of checked bundle view models. A check adds the
        /// bundle once, an uncheck removes it, and changes to other properties are ignored.
        /// </summary>
        private void HandleIsSelect(object s, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsSelected")
            {
                BundleViewModel vm = s as BundleViewModel;
                if (vm == null)
                    return;

                if (vm.IsSelected && (!m_RepData.SelectedBundles.Contains(vm.BundleObject)))
                    m_RepData.SelectedBundles.Add(vm.BundleObject);

                if (!vm.IsSelected)
                    m_RepData.SelectedBundles.Remove(vm.BundleObject);

                //Multiple controls are bound to SelectedPlatformViewModels, update bindings
                BindingExpression binding = BindingOperations.GetBindingExpression(bundlesTree, TreeView.DataContextProperty);
                if (binding != null)
                    binding.UpdateTarget();

                // Re-evaluated on every toggle, so unchecking the last bundle disables Next.
                EnableDisableNextButton();
            }
        }

        /// <summary>
        /// In most-recent mode a bundle starts checked only if the filter returned it. In manual
        /// mode it starts checked only if it was in the selection copied before the rebuild.
        /// </summary>
        private void AddBundleToPlat(PlatformViewModel plt, InterfacesApp.IBundle bundle, List<InterfacesApp.IBundle>  lstRecentBundles,  List<InterfacesApp.IBundle> prevSelectedBundles)
        {
            bool isSelected = false;        

            // If we want the list of most recent bundles, select them if they are in existence
            if (m_RepData.MostRecentBundles && lstRecentBundles.Count > 0 && lstRecentBundles.Contains(bundle))
                isSelected = true;

            // If we don't want the most recent list, select the ones that were previously selected
            if ((!m_RepData.MostRecentBundles) && prevSelectedBundles.Contains(bundle))
                isSelected = true;

            // IsSelected is set before HandleIsSelect is subscribed, so this starting state raises
            // nothing. That is why a checked bundle must be added to SelectedBundles here.
            BundleViewModel bundleViewModel = new BundleViewModel(bundle, ApplicationLoader.RepositoryDataStore) { IsSelected = isSelected };

            if (isSelected  && (!m_RepData.SelectedBundles.Contains(bundle)))
                m_RepData.SelectedBundles.Add(bundle);

            bundleViewModel.PropertyChanged += new PropertyChangedEventHandler(HandleIsSelect);
            plt.AvailableBundles.Add(bundleViewModel);
        }
    }
}
