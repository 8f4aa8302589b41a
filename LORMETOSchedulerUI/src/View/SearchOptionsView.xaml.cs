using System.Threading;
using System.Windows;
using System.Windows.Controls;
using LORMETOSchedulerUI.ViewModel;
using System.Windows.Input;
using System.Threading.Tasks;

namespace LORMETOSchedulerUI.View
{
    /// <summary>
    /// Interaction logic for SearchOptionsView.xaml
    /// </summary>
    public partial class SearchOptionsView : UserControl
    {

        #region Private Fields

        private Task tskBrandCollection;           // Task collecting the brand list
        /// <summary>
        /// Set to false when a selection change is skipped; Brand_SelectionChanged checks it before
        /// loading models.
        /// </summary>
        private bool isModelPopulated = false;     // When True the models list is being populated
        /// <summary>
        /// Captured in the constructor, which runs on the UI thread, so continuations can touch the
        /// ComboBox.
        /// </summary>
        TaskScheduler uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
        #endregion

        #region Constructor

        public SearchOptionsView(SearchOptionsViewModel model)
        {
            searchViewModel = model;
            // The DataContext is set before InitializeComponent so bindings resolve against the
            // filters as soon as the controls are built.
            this.DataContext = model.SearchFilters;

            InitializeComponent();
            AddTorritixBrandList();
        }

        #endregion

        #region Properties
        private SearchOptionsViewModel searchViewModel { get; set; }
        #endregion

        #region Control Events

        private void PlatformBorder_MouseDown(object sender, MouseButtonEventArgs e)
        {
            rdBrand.IsChecked = true;
        }
        private void SvcTagBorder_MouseDown(object sender, MouseButtonEventArgs e)
        {
            rdSvcTag.IsChecked = true;
        }

        // Drop Down Brand Changed
        private void Brand_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (searchViewModel.SearchFilters != null)
            {
                // Get models for the selected brand
                if (!isModelPopulated && Brand.Items.Count > 1)
                {
                    // SelectedItem is used without a null check; clearing the items raises this
                    // handler with no selection, which this branch must not reach.
                    searchViewModel.GetTorritixModels(Brand.SelectedItem.ToString());
                    searchViewModel.SearchFilters.SelectedBrand = (sender as ComboBox).SelectedItem as string;
                    searchViewModel.SelectedText = string.Empty;
                }
                else
                {
                    isModelPopulated = false;
                }
            }
        }

        #endregion

        #region Private Methods

        // Clear the filter values that do not apply to the selected search option
        public void SelectedOptions()
        {
            // IsChecked is a nullable bool; the cast throws if it is null.
            if ((bool)rdBrand.IsChecked)
            {
                // Service tag does not apply
                searchViewModel.SearchFilters.ServiceTag = null;
            }
            else
            {
                // Brand and models do not apply
                searchViewModel.SearchFilters.SelectedBrand = null;
                searchViewModel.SearchFilters.SelectedModels = null;
            }
        }

        #endregion

        private void AddTorritixBrandList()
        {
            // Skips a new request while one is running so two loads do not fill the list at once.
            if (tskBrandCollection == null || tskBrandCollection.Status != TaskStatus.Running)
            {   //Get the brand list
                // The brand list is fetched off the UI thread; the continuation runs on
                // uiScheduler because it changes Brand.Items.
                this.tskBrandCollection = Task.Factory.StartNew(() => { return searchViewModel.GetBrandList(); })
                                                  .ContinueWith(t => { if (t.Result.Count > 0)
                                                                       {
                                                                           // Clearing first removes the placeholder added in
                                                                           // Brand_PreviewMouseDown.
                                                                           Brand.Items.Clear();
                                                                           foreach (var brand in t.Result)
                                                                           {
                                                                               Brand.Items.Add(brand);
                                                                           }
                                                                       }
                                                                     }, CancellationToken.None, TaskContinuationOptions.None, uiScheduler);
            }
        }

        // Collect the brand list if it has not been collected yet
        private void Brand_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The placeholder is added before the dropdown opens so the user sees that loading is
            // in progress.
            if (Brand.Items.Count == 0)
            {   //Update combo box with message and select it
                Brand.Items.Add("Collecting information...");
                Brand.SelectedIndex = 0;
            }
               

            // 1. Task Continuation is not defined.
            // 2. If not previously called and has completed
            // This condition ensures brand list is cached after download is completed.

            if (tskBrandCollection == null || tskBrandCollection.Status != TaskStatus.Running)
            {
                // Don't get brand information if previously downloaded.
                if (Brand.Items.Count == 1)
                    AddTorritixBrandList();
                }
            
                   
        }
    }
}
