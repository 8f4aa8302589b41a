using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Input;
using Torritix.LORMETO.UI.Core;

namespace Torritix.LORMETO.UI.ViewModel
{
    /// <summary>
    /// The import dialog of new update packages: the files picked and, when they go into bundles
    /// too, the bundles of the repository they are added to.
    /// </summary>
    public class ImportNewComponentViewModel : ViewModelBase
    {
        private bool _addToBundles;

        public ImportNewComponentViewModel()
        {
            FileList = new ObservableCollection<ImportFile>();
            Bundles = new ObservableCollection<BundleViewModel>();
        }

        public ObservableCollection<ImportFile> FileList { get; private set; }

        public ImportFile SelectedFile { get; set; }

        /// <summary>
        /// The repository's bundles, offered when the files go into bundles too.
        /// </summary>
        public ObservableCollection<BundleViewModel> Bundles { get; private set; }

        public bool AddToBundles
        {
            get { return _addToBundles; }
            set
            {
                _addToBundles = value;
                OnPropertyChanged("AddToBundles");
                OnPropertyChanged("SelectedBundleList");
            }
        }

        /// <summary>
        /// Id and name of each bundle checked, empty when the files go into the repository only.
        /// </summary>
        public Dictionary<Guid, string> SelectedBundleList
        {
            get
            {
                return AddToBundles
                    ? Bundles.Where(b => b.IsSelected).GroupBy(b => b.BundleID).ToDictionary(g => g.Key, g => g.First().Name)
                    : new Dictionary<Guid, string>();
            }
        }

        public ICommand AddFilesCommand
        {
            get
            {
                return new RelayCommand(p =>
                {
                    var dialog = new OpenFileDialog
                    {
                        Filter = @"DUP Files (*.exe;*.bin)|*.exe;*.bin",
                        Multiselect = true,
                        RestoreDirectory = true,
                        Title = @"Select DUP Files to Import"
                    };
                    if (dialog.ShowDialog() != DialogResult.OK)
                        return;
                    foreach (string file in dialog.FileNames.Where(f => FileList.All(i => !string.Equals(i.FileName, f, StringComparison.OrdinalIgnoreCase))))
                        FileList.Add(new ImportFile(file));
                });
            }
        }

        public ICommand RemoveFileCommand
        {
            get { return new RelayCommand(p => FileList.Remove(SelectedFile), p => SelectedFile != null); }
        }

        /// <summary>
        /// Lists the bundles of the repository the files are imported into.
        /// </summary>
        public void ViewLoaded(AllBundlesViewModel allBundles)
        {
            Bundles.Clear();
            if (allBundles == null)
                return;
            foreach (BundleViewModel bundle in allBundles.AllBundlesView.OfType<BundleViewModel>().Where(b => !b.IsDummy))
                Bundles.Add(new BundleViewModel(bundle.BundleObject, ApplicationLoader.RepositoryDataStore));
        }

        public void TriggerSelectedChange()
        {
            OnPropertyChanged("SelectedBundleList");
        }

        /// <summary>
        /// A file picked for import.
        /// </summary>
        public class ImportFile
        {
            public ImportFile(string fileName)
            {
                FileName = fileName;
            }

            public string FileName { get; private set; }
        }
    }
}
