/*
 * Drives the support-file search form. The Brands control is filled from viewModel.GetBrandList on
 * a background task, the result is applied on the UI thread through uiScheduler, and an empty
 * result offers one retry. Picking a brand loads models synchronously, again with one optional
 * retry. The radio buttons, checkboxes and text boxes push the search mode, group choices and
 * typed text into SupportFilesViewModel.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Torritix.LORMETO.UI.ViewModel;
using ControlLibrary.Controls.Dialog;
using System.Threading;
using System.Threading.Tasks;


namespace Torritix.LORMETO.UI.View
{
    /// <summary>
    /// Interaction logic for SupportFilesSearchView.xaml
    /// </summary>
    public partial class SupportFilesSearchView : UserControl
    {
        SupportFilesViewModel viewModel;
        /// <summary>
        /// Holds the continuation task rather than the fetch itself, so the Running checks below
        /// test that continuation's state.
        /// </summary>
        Task tskBrandsCollection = null;
        Task retryTask = null;
        /// <summary>
        /// Captured while the view is being constructed, so continuations scheduled on it run on
        /// that thread's synchronization context and can change Brands.Items.
        /// </summary>
        private TaskScheduler uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
        public SupportFilesSearchView()
        {
            InitializeComponent();
            viewModel = new SupportFilesViewModel();
            this.DataContext = viewModel;
            AddTorritixBrandsList();
        }

        private void AddTorritixBrandsList()
        {
            if (tskBrandsCollection == null || tskBrandsCollection.Status != TaskStatus.Running)
            {
                tskBrandsCollection = Task.Factory.StartNew(() => viewModel.GetBrandList())
                    .ContinueWith(t =>
                    {
                        // A non-empty list replaces whatever is shown, including the "Collecting
                        // information..." placeholder.
                        if (t.Result.Count > 0)
                        {
                            this.Brands.Items.Clear();
                            foreach (string brand in t.Result)
                            {
                                this.Brands.Items.Add(brand);
                            }
                        }
                        else
                        {
                            // An empty list counts as failure. The user is offered one retry, and
                            // the prompt is skipped while an earlier retry task is still Running.
                            if (retryTask == null || retryTask.Status != TaskStatus.Running)
                            {
                                if (ControlLibrary.Controls.Dialog.Torritix_MessageBox.Show("There was an unknown error while retrieving the list of brands.\nDo you want to retry the operation?", "Error", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Hand) == System.Windows.MessageBoxResult.Yes)
                                {
                                    this.Brands.Items.Clear();
                                    // The placeholder stays selected while the retry runs; as the
                                    // only item, Brands_SelectionChanged does not treat it as a
                                    // brand.
                                    this.Brands.Items.Add("Collecting information...");
                                    this.Brands.SelectedIndex = 0;
                                    // The retry runs GetBrandList on the thread pool explicitly
                                    // and returns to the UI thread through uiScheduler.
                                    this.retryTask = Task.Factory.StartNew(() => viewModel.GetBrandList(), CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).ContinueWith(p =>
                                    {
                                        if (p.Result.Count > 0)
                                        {
                                            this.Brands.Items.Clear();
                                            foreach (string brand in p.Result)
                                            {
                                                this.Brands.Items.Add(brand);
                                            }
                                        }
                                        else
                                        {
                                            // After a second empty result the placeholder remains,
                                            // so a later mouse press on Brands starts another
                                            // fetch.
                                            ControlLibrary.Controls.Dialog.Torritix_MessageBox.Show("There was an unknown error while retrieving the list of brands.\nPlease retry the operation later.", "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                                        }

                                        return;
                                    }, uiScheduler);
                                }
                            }
                        }
                        return ;
                    }, uiScheduler);
            }
        }

        private void Brands_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Requiring more than one item keeps the lone placeholder from being looked up as a
            // brand; SelectedIndex -1, as set by ClearBtn_Click, is skipped too.
            if (viewModel != null && this.Brands.Items.Count > 1 && this.Brands.SelectedIndex != -1)
            {
                
                viewModel.GetTorritixModels(this.Brands.SelectedItem.ToString());
                // The model lookup runs on the UI thread, and an empty ModelList afterwards is
                // read as failure.
                if (viewModel.ModelList.Count == 0)
                {
                    if (ControlLibrary.Controls.Dialog.Torritix_MessageBox.Show("There was an unknown error while retrieving the list of models.\nDo you want to retry the operation?", "Error", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Hand) == System.Windows.MessageBoxResult.Yes)
                    {
                        viewModel.GetTorritixModels(this.Brands.SelectedItem.ToString());

                        if (viewModel.ModelList.Count == 0)
                        {
                            ControlLibrary.Controls.Dialog.Torritix_MessageBox.Show("There was an unknown error while retrieving the list of models.\nPlease retry the operation later.", "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        }
                    }
                }
            }
        }

        private void Brands_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // An empty list gets the placeholder first, so something is shown while brands load.
            if (this.Brands.Items.Count == 0)
            {
                this.Brands.Items.Add("Collecting information...");
                this.Brands.SelectedIndex = 0;
            }

            if (tskBrandsCollection == null || tskBrandsCollection.Status != TaskStatus.Running)
            {
                // A count of one means only the placeholder or a single entry is present, so the
                // brands are fetched again.
                if (this.Brands.Items.Count == 1)
                {
                    AddTorritixBrandsList();
                }
            }
        }

        private void rdServiceTag_Checked(object sender, RoutedEventArgs e)
        {
            if (viewModel != null)
            {
                // Each handler sets all three mode flags, which keeps the search modes exclusive.
                viewModel.ByDateChecked = false;
                viewModel.SericeTagChecked = true;
                viewModel.BrandChecked = false;
            }
        }

        private void rdByBrand_Checked(object sender, RoutedEventArgs e)
        {
            if (viewModel != null)
            {
                viewModel.ByDateChecked = false;
                viewModel.SericeTagChecked = false;
                viewModel.BrandChecked = true;
            }
        }

        private void ClearBtn_Click(object sender, RoutedEventArgs e)
        {
            // If the button was not already checked, setting IsChecked raises rdByBrand_Checked,
            // which puts the view model in brand mode before its parameters are cleared.
            rdByBrand.IsChecked = true ;
            this.Brands.SelectedIndex = -1;
            if (viewModel != null)
            {
                viewModel.ClearSearchParams();
            }
        }

        #region PART_TextBox Methods
        private void PART_TextBox_KeyUp(object sender, KeyEventArgs e)
        {
            TextBox tbox = sender as TextBox;
            if (e.Key == Key.Return)
            {
                // Enter pushes the typed text into the bound property; the box needs a Text
                // binding, because GetBindingExpression returns null without one.
                BindingExpression binding = tbox.GetBindingExpression(TextBox.TextProperty);
                binding.UpdateSource();
            }
        }
        private void PART_TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox tbox = sender as TextBox;
            // Leaving the box commits the text the same way Enter does.
            BindingExpression binding = tbox.GetBindingExpression(TextBox.TextProperty);
            binding.UpdateSource();
        }
        #endregion

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            CheckBox box = sender as CheckBox;

            if (box != null && viewModel != null && box.Content != null )
            {
                // The checkbox content text names the group, and an indeterminate (null) IsChecked
                // is passed as false.
                viewModel.CheckGroup(box.Content.ToString(), box.IsChecked==null?false:(bool)box.IsChecked);
            }

        }

        private void SystemGroupCheckBox_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox box = sender as CheckBox;

            if (box != null && viewModel != null)
            {
                // Each system group checkbox registers itself with the view model when it loads.
                viewModel.AddSystemGroupCheckBox(box);
            }

        }
    }
}
