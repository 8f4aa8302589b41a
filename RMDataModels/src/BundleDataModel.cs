using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace RMDataModels
{
    /// <summary>
    /// Model for bundles section which has right set of platform and corresponding bundle.
    /// </summary>
    public class BundleDataModel
    {
        //Constructor is internal to avoid outside construction
        internal BundleDataModel()
        {
            SelectedSystems = new ObservableCollection<PlatformDM>();
        }

        /// <summary>
        /// All the systems that are selected in the previous step
        /// </summary>
        public ObservableCollection<PlatformDM> SelectedSystems { get; set; }

        #region Notify Model
        bool _reloadBundles;
        /// <summary>
        /// Flag to indicate if we need to reload bundles (Version and latest flag may have changed in the for the platform)
        /// by loading from server
        /// Default is to not reload to avoid performance issue as reloading bundles could get cut down on the server time the webpage
        /// </summary>
        public bool ReloadBundles
        {
            get { return _reloadBundles; }

            set
            {
                // Assigning the current value does nothing; no change notification is raised
                // either way.
                if (value == _reloadBundles) return;
                _reloadBundles = value;
            }
        }
        #endregion

        public override string ToString()
        {
            // Stays empty when nothing is selected, so the text becomes "None" rather than a blank
            // block.
            string selectionText = "";
            // Joins the names of the selected bundles of every system, one per line; a bundle
            // selected under two systems is listed twice.
            selectionText += SelectedSystems.Aggregate("", (c, plat) => c + plat.SelectedBundles.Aggregate("", (current, bundle) => current + (bundle.Name + Environment.NewLine)));
            //Remove endline
            if (selectionText.Length == 0)
                selectionText = "None";
            else
                if (selectionText.EndsWith(Environment.NewLine) && selectionText.Length > 1)
                    selectionText = selectionText.Remove(selectionText.Length - 2, 2);
            return Util.Helper.GetFormattedTextBlock("Bundle(s)", selectionText);
        }
    }


    /// <summary>
    /// Wraps an IBundle and reads through to it, so changes made to the wrapped bundle show here,
    /// but only Name, Version and IsSelected raise PropertyChanged.
    /// </summary>
    public class BundleDM : Interfaces.Applications.Objects.IBundle , System.ComponentModel.INotifyPropertyChanged
    {
        Interfaces.Applications.Objects.IBundle bundle;
        public BundleDM(Interfaces.Applications.Objects.IBundle bundle)
        {
            // Rejecting null here lets every member below use bundle without a check.
            if (bundle == null)
                throw new ArgumentNullException("bundle");
            this.bundle = bundle;
        }

        public string Name
        {
            get { return bundle.Name; }
            set { bundle.Name = value; OnPropertyChanged("Name"); }
        }

        public string ID
        {
            get { return bundle.ID; }
        }

        public Guid BundleId
        {
            get { return bundle.BundleId; }
        }

        public string Description
        {
            get { return bundle.Description; }
        }

        public string Date
        {
            get { return bundle.Date; }
        }

        public string Version
        {
            get { return bundle.Version; }
            set { bundle.Version = value; OnPropertyChanged("Version"); }
        }

        public string OSType
        {
            get { return bundle.OSType; }
        }

        public long Size
        {
            get
            {
                return bundle.Size;
            }
            set
            {
                // Writes through to the wrapped bundle without raising PropertyChanged, unlike
                // Name and Version.
                bundle.Size = value;
            }
        }

        public string Generation
        {
            get { return bundle.Generation; }
        }

        public string Brand
        {
            get { return bundle.Brand; }
        }

        public string Author
        {
            get { return bundle.Author; }
        }

        protected void OnPropertyChanged(string property)
        {
            // Copying the handler first means a subscriber removed after the null check cannot
            // cause a NullReferenceException.
            var eh = PropertyChanged;
            if (eh != null)
                eh(this, new System.ComponentModel.PropertyChangedEventArgs(property));
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        bool isSelected;
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }

            set
            {
                isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }
        /// <summary>
        /// Raises no PropertyChanged, so a bound view will not see later changes.
        /// </summary>
        public bool IsLatest { get; set; }


        public Interfaces.Applications.Objects.IBundle Bundle
        {
            get { return bundle; }
        }
        public void UpdateValues()
        {
        }
    }
}
