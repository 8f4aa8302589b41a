/*
 * Builds the compare summary as one text from the models shared with the other tabs: the two
 * repositories from the update summary model and, for each tab, how many rows were found and how
 * many are ticked. It keeps no lists of its own, so the text is only as current as the last
 * TabSelected call.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using RMDataModels;
using RMDataModels.UpdaterDataModels;

namespace RMCoreLibrary.Updater.ViewModels
{
    /// <summary>
    /// Summary tab of the repository compare: the counts found and picked on the other tabs.
    /// </summary>
    public class UpdateSummaryViewModel : INotifyPropertyChanged
    {
        private Visibility enableResults;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Hidden until a comparison has run.
        /// </summary>
        public Visibility EnableResults
        {
            get { return enableResults; }
            set
            {
                enableResults = value;
                OnPropertyChanged("EnableResults");
            }
        }

        /// <summary>
        /// Has no notifying setter; TabSelected raises its change by hand after each rebuild.
        /// </summary>
        public string SummaryText { get; private set; }

        /// <summary>
        /// Rebuilds the summary from the update models each time the tab is shown.
        /// </summary>
        public void TabSelected()
        {
            UpdaterModelManager models = ModelManager.Instance.GetUpdateModelManager();
            UpdateSummaryDataModel summary = models.GetUpdateSummaryDataModel();
            var versions = models.GetUpdateVersionDataModel().ComponentList;
            var changed = models.GetChangedFilesDataModel().ChangedComponents;
            var removed = models.GetRemoveFilesDataModel().RemoveComponents;
            var added = models.GetAddDevicesDataModel().DeviceComponents;

            // The destination is shown as the base and the source as the comparison. Each line
            // reads found, then ticked; for example, three changed files with one ticked gives
            // Changed files: 3 (1 selected). Missing changed and removed collections count as
            // zero; the version and device lists are read without a check.
            SummaryText = summary.SourceRepository == null || summary.DestinationRepository == null
                ? "Select a repository to compare with and click Compare."
                : string.Format("Base repository: {0}\nComparison repository: {1}\n\n" +
                                "Newer versions: {2} ({3} selected)\nChanged files: {4} ({5} selected)\n" +
                                "Files to remove: {6} ({7} selected)\nNew devices: {8} ({9} selected)",
                                summary.DestinationRepository.Name, summary.SourceRepository.Name,
                                versions.Count, versions.Count(c => c.IsSelected),
                                changed == null ? 0 : changed.Count, changed == null ? 0 : changed.Count(c => c.IsSelected),
                                removed == null ? 0 : removed.Count, removed == null ? 0 : removed.Count(c => c.IsSelected),
                                added.Count, added.Count(c => c.IsSelected));
            OnPropertyChanged("SummaryText");
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
