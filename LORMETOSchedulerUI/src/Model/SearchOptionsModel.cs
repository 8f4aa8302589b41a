/*
 * Holds the search criteria for finding updates: either a brand with a list of chosen models or a
 * single service tag, plus a set of update-type and time filters. One flag, bBrandChecked, backs
 * both BrandOptionSelected and SvcTagSelected, so setting one always flips the other. Subscribers
 * learn which side is usable through the OnSelectedModelAvailable and OnSvcTagAvailable events.
 * These are raised as a side effect when SelectedModelList or ServiceTag is read or changed, and
 * when the add and remove commands run. Members marked XmlIgnore serve the view only; the rest are
 * written out when the enclosing configuration is serialized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Input;
using Torritix.LORMETO.UI.Core;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using RMCoreLibrary.NewUpdates.ViewModels;

namespace LORMETOSchedulerUI.Model
{
    public class SearchOptionsModel : System.ComponentModel.INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Handler shape for the two availability events; the argument is true when that side of
        /// the search can be used.
        /// </summary>
        public delegate void RaisePropertyChangeEvent(bool bAvailable);
        /// <summary>
        /// Item chosen in the list of models to add; SelectModelCommand adds it and can execute
        /// only while it is non-null.
        /// </summary>
        private ModelCollection p_SelectedAddItem;
        public event RaisePropertyChangeEvent OnSelectedModelAvailable;
        public event RaisePropertyChangeEvent OnSvcTagAvailable;

        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }

        /// <summary>
        /// Raising SelectedModelList makes a bound view read that getter again, and the getter is
        /// what reports model availability, so switching to the brand option refreshes those
        /// events.
        /// </summary>
        public bool BrandOptionSelected
        {
            get
            {
                return bBrandChecked;
            }
            set
            {
                bBrandChecked = value;
                OnPropertyChanged("SelectedModelList");
            }
        }

        /// <summary>
        /// Inverse view of the same flag as BrandOptionSelected: setting this true sets
        /// bBrandChecked false. Both are serialized, and because they read one field they always
        /// agree when written together.
        /// </summary>
        public bool SvcTagSelected
        {
            get
            {
                return !bBrandChecked;
            }
            set
            {
                bBrandChecked = !value;
                OnPropertyChanged("ServiceTag");
            }
        }

        private string _svcTag = string.Empty;
        /// <summary>
        /// Service Tag value
        /// </summary>
        public string ServiceTag
        {
            // Reading the tag also re-runs validation, so each binding refresh re-fires the
            // availability events.
            get
            {
                ValidateSvcTag();
                return _svcTag;
            }
            set
            {
                _svcTag = value;
                OnPropertyChanged("SvcTag");
                ValidateSvcTag();
            }
        }

        /// <summary>
        /// Acts only while the service tag option is chosen; with the brand option chosen it does
        /// nothing. An empty or null tag reports the tag side unavailable, and any other text
        /// reports it available, e.g. a five-character tag raises OnSvcTagAvailable(true). Nothing
        /// is raised unless OnSvcTagAvailable has a subscriber.
        /// </summary>
        private void ValidateSvcTag()
        {
            //if the Service tag has been entered disable the SelectModel button
            if (!bBrandChecked)
            {
                if (string.IsNullOrEmpty(_svcTag))
                {
                    if (OnSvcTagAvailable != null)
                    {
                        OnSvcTagAvailable(false);
                        // Inside this branch BrandOptionSelected is always false, so the model
                        // side is reported unavailable whenever a tag is in use.
                        if (!BrandOptionSelected)
                        {
                            OnSelectedModelAvailable(false);
                        }
                    }
                }
                else
                {
                    if (OnSvcTagAvailable != null)
                    {
                        OnSvcTagAvailable(true);
                        if (!BrandOptionSelected)
                        {
                            OnSelectedModelAvailable(false);
                        }                        
                    }
                }
            }
        }
        
        /// <summary>
        /// True means the brand option; it starts true, so a new model searches by brand and model
        /// list.
        /// </summary>
        private bool bBrandChecked = true;
        public string SelectedBrand { get; set; }
        
        /// <summary>
        /// Owns the chosen models; SelectedModelList returns this same instance, and the commands
        /// add to and remove from it directly.
        /// </summary>
        private ObservableCollection<ModelCollection> _selectedModels = new ObservableCollection<ModelCollection>();
        public ObservableCollection<ModelCollection> SelectedModels
        {
            get { return _selectedModels; }
            set
            {
                _selectedModels = value;
            }
        }

        /// <summary>
        /// Collection view assigned from outside for the UI; not serialized.
        /// </summary>
        [XmlIgnore]
        public ICollectionView ModelCollectionView { get; set; }
        /// <summary>
        /// Includes Selected Models and ModelFamily
        /// </summary>
        [XmlIgnore]
        public ObservableCollection<ModelCollection> SelectedModelList
        {
            // With the brand option chosen, reading the list reports the model side available when
            // it holds at least one model and unavailable when it is empty, and always reports the
            // tag side unavailable. With the service tag option chosen, it returns the list
            // without raising anything.
            get
            {
                if (bBrandChecked)
                {
                    if (_selectedModels.Count > 0)
                    {
                        if (OnSelectedModelAvailable != null)
                        {
                            OnSelectedModelAvailable(true);
                            OnSvcTagAvailable(false);
                        }
                    }
                    else
                    {
                        if (OnSelectedModelAvailable != null)
                        {
                            OnSelectedModelAvailable(false);
                            OnSvcTagAvailable(false);
                        }
                    }
                }
                return _selectedModels;
            }   
        }

        /// <summary>
        /// Not serialized; it tracks only the current list selection.
        /// </summary>
        [XmlIgnore]
        public ModelCollection SelectedAddItem
        {
            get
            {
                return p_SelectedAddItem;
            }
            set
            {
                p_SelectedAddItem = value;
                OnPropertyChanged("SelectedAddItem");
            }
        }

        private ModelCollection p_SelectedRemoveItem;
        [XmlIgnore]
        public ModelCollection SelectedRemoveItem
        {
            get
            {
                return p_SelectedRemoveItem;
            }
            set
            {
                p_SelectedRemoveItem = value;
                OnPropertyChanged("SelectedRemoveItem");
            }
        }
        //Update Filters
        private bool bwinOSfilter = false;
        /// <summary>
        /// The update filter flags are plain storage and raise no change notification; all start
        /// false except _ballfilesFilter.
        /// </summary>
        private bool bwin64OSfilter= false;
        private bool blinOSfilter= false;
        private bool blin64OSfilter= false;
        private bool bbiosfilter= false;
        private bool bfirmfilter= false;
        private bool bdriverfilter= false;
        private bool bappfilter= false;
        private bool butilfilter= false;
        private bool burgentfilter= false;
        private bool boptfilter= false;
        private bool brecomfilter= false;
        private bool _bnewFilesFilter = false;
        private bool _bmissingFilter = false;
        private bool _ballfilesFilter = true;

        #region - Properties
        /// <summary>
        /// Each read builds a new RelayCommand; the command holds no state of its own and works on
        /// the shared collection and selected item.
        /// </summary>
        public ICommand SelectModelCommand
        {
            get
            {
                return new RelayCommand(param =>
                    {
                        // Contains keeps each model in the list at most once; a repeated add
                        // leaves the list unchanged but still raises SelectedModelList.
                        if (!_selectedModels.Contains(p_SelectedAddItem))
                        {
                            _selectedModels.Add(p_SelectedAddItem);
                            if (OnSelectedModelAvailable != null)
                            {
                                OnSelectedModelAvailable(true);
                                OnSvcTagAvailable(false);
                            }
                        }
                        OnPropertyChanged("SelectedModelList");
                    }, 
                    param => this.p_SelectedAddItem != null
                );
            }
        }

        /// <summary>
        /// Removes p_SelectedRemoveItem and reports availability from what is left. With two models
        /// chosen, removing one leaves a count of 1 and raises OnSelectedModelAvailable(true);
        /// removing the last leaves 0 and raises false. The tag side is reported unavailable either
        /// way.
        /// </summary>
        public ICommand RemoveModelCommand
        {
            get
            {
                return new RelayCommand(param =>
                {
                    // An item not in the list is ignored, but SelectedModelList is still raised
                    // below.
                    if (_selectedModels.Contains(p_SelectedRemoveItem))
                    {
                        _selectedModels.Remove(p_SelectedRemoveItem);
                        if (_selectedModels.Count > 0)
                        {
                            if (OnSelectedModelAvailable != null)
                            {
                                OnSelectedModelAvailable(true);
                                OnSvcTagAvailable(false);
                            }
                        }
                        else
                        {
                            if (OnSelectedModelAvailable != null)
                            {
                                OnSelectedModelAvailable(false);
                                OnSvcTagAvailable(false);
                            }
                        }
                    }
                    OnPropertyChanged("SelectedModelList");
                },
                param => this.p_SelectedRemoveItem != null
                );
            }
        }

        public bool WinOSFilter
        {
            get
            {
                return bwinOSfilter;
            }
            set
            {
                bwinOSfilter = value;
            }
        }

        public bool Win64OSFilter
        {
            get
            {
                return bwin64OSfilter;
            }
            set
            {
                bwin64OSfilter = value;
            }
        }

        public bool LinOSFilter
        {
            get
            {
                return blinOSfilter;
            }
            set
            {
                blinOSfilter = value;
            }
        }

        public bool Lin64OSFilter
        {
            get
            {
                return blin64OSfilter;
            }
            set
            {
                blin64OSfilter = value;
            }
        }

        public bool BIOSFilter
        {
            get
            {
                return bbiosfilter;
            }
            set
            {
                bbiosfilter = value;
            }
        }

        public bool FirmwareFilter
        {
            get
            {
                return bfirmfilter;
            }
            set
            {
                bfirmfilter = value;
            }
        }

        public bool DriverFilter
        {
            get
            {
                return bdriverfilter;
            }
            set
            {
                bdriverfilter = value;
            }
        }

        public bool AppFilter
        {
            get
            {
                return bappfilter;
            }
            set
            {
                bappfilter = value;
            }
        }

        public bool UtilFilter
        {
            get
            {
                return butilfilter;
            }
            set
            {
                butilfilter = value;
            }
        }

        public bool UrgentFilter
        {
            get
            {
                return burgentfilter;
            }
            set
            {
                burgentfilter = value;
            }
        }

        public bool OPTFilter
        {
            get
            {
                return boptfilter;
            }
            set
            {
                boptfilter = value;
            }
        }

        public bool RecommendFilter
        {
            get
            {
                return brecomfilter;
            }
            set
            {
                brecomfilter = value;
            }
        }

        public bool NewFilesFilter
        {
            get
            {
                return _bnewFilesFilter;
            }
            set
            {
                _bnewFilesFilter = value;
            }
        }

        /// <summary>
        /// Backed by _bmissingFilter, so it persists under the property name NewRepoFilter.
        /// </summary>
        public bool NewRepoFilter
        {
            get
            {
                return _bmissingFilter;
            }
            set
            {
                _bmissingFilter = value;
            }
        }

        /// <summary>
        /// The one filter that starts set.
        /// </summary>
        public bool AnyTimeFilter
        {
            get
            {
                return _ballfilesFilter;
            }
            set
            {
                _ballfilesFilter = value;
            }
        }

        /// <summary>
        /// Not serialized; it is false again whenever the configuration is read back into a new
        /// object.
        /// </summary>
        [XmlIgnore]
        public bool NoFilterApplied { get; set; }
        #endregion
    }
}
