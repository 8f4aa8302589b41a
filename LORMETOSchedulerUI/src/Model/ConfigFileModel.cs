/*
 * Holds the scheduler's saved settings as one object that XmlSerializer writes and reads under a
 * Configuration root element, with the search filter choices nested inside as a
 * SearchOptionsModel. Each flag and path is a plain field-backed value, and none of the setters
 * raise PropertyChanged, so a bound view is not told when these values change. The field
 * initializers act as defaults: XmlSerializer builds the object through the implicit parameterless
 * constructor first, so any element absent from the file keeps its initial value.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using RMCoreLibrary.NewUpdates.ViewModels;
using RepositoryManager.Utilities;

namespace LORMETOSchedulerUI.Model
{
    [XmlRoot("Configuration", IsNullable = false)]
    public class ConfigFileModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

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
        /// Stays null until assigned, or until deserialization finds its element in the file.
        /// </summary>
        public SearchOptionsModel SearchFilters { get; set; }

        //Application Flags
        public bool ServerMode = true;

        private bool _createLocalRepo = false;
        public bool CreateLocalRepo
        {
            get 
            { 
                return _createLocalRepo; 
            }
            set
            {
                _createLocalRepo = value;
            }
        }

        private string _createRepoPath = "";
        public string CreateLocalRepoPath
        {
            get { return _createRepoPath; }
            set
            {
                _createRepoPath = value;
            }
        }

        private bool _createLWDP = false;
        public bool CreateLWDP
        {
            get { return _createLWDP; }
            set
            {
                _createLWDP = value;
            }
        }

        private string _createLWDPPath = "";
        public string CreateLWDPPath
        {
            get { return _createLWDPPath; }
            set
            {
                _createLWDPPath = value;
            }
        }

        /// <summary>
        /// Of the three creation targets, only this one defaults to on.
        /// </summary>
        private bool _createRepoInDB = true;
        public bool CreateRepoInDB
        {
            get { return _createRepoInDB; }
            set
            {
                _createRepoInDB = value;
            }
        }

        private string _createRepoInDBPrefix = "Found-New-Updates-Repository";
        public string CreateRepoInDBPrefix
        {
            get { return _createRepoInDBPrefix; }
            set
            {
                _createRepoInDBPrefix = value;
            }
        }

        private Guid _importExistintgRepoID = new Guid();
        public Guid importExistingRepoID
        {
            get { return _importExistintgRepoID; }
            set
            {
                _importExistintgRepoID = value;
            }
        }
    }
}
