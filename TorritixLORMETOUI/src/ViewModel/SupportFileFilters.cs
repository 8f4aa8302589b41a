using RMCoreLibrary.NewUpdates.ViewModels;

namespace Torritix.LORMETO.UI.ViewModel
{
    /// <summary>
    /// Which support-site search results are shown: the rules of SupportFileFilterRules, applied
    /// to the view again whenever a filter changes.
    /// </summary>
    public class SupportFileFilters : SupportFileFilterRules
    {
        public SupportFilesViewModel FilesViewModel { get; set; }

        /// <summary>
        /// Applies the filters to the search results shown.
        /// </summary>
        public void FilterUpdates()
        {
            if (FilesViewModel == null)
                return;
            FilesViewModel.NewUpdatesView.Refresh();
            FilesViewModel.UpdateTotals();
        }

        protected override void Changed(string name)
        {
            base.Changed(name);
            FilterUpdates();
        }
    }
}
