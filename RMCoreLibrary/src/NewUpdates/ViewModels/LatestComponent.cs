using System;
using System.ComponentModel;

namespace RMCoreLibrary.NewUpdates.ViewModels
{
    /// <summary>
    /// One file found on the support site for a model. Lists of these are also written to and read
    /// from XML (one file per model), so every stored value is a public read/write property.
    /// </summary>
    public class LatestComponent : INotifyPropertyChanged
    {
        private bool isSelected;

        public event PropertyChangedEventHandler PropertyChanged;

        public string FileName { get; set; }

        public string FileTitle { get; set; }

        public string FileVersion { get; set; }

        /// <summary>
        /// Category of the file, e.g. "BIOS", "Firmware", "Driver".
        /// </summary>
        public string FileType { get; set; }

        /// <summary>
        /// Importance, e.g. "Urgent", "Recommended", "Optional".
        /// </summary>
        public string FileImp { get; set; }

        /// <summary>
        /// File type code of the site: "LWXP"/"LW64" (Windows package), "LLXP"/"LL64" (Linux package), ...
        /// </summary>
        public string FileOSType { get; set; }

        public string FileOSName { get; set; }

        /// <summary>
        /// "Yes" for an update package, "No" for any other file.
        /// </summary>
        public string FormatType { get; set; }

        public DateTime FileDate { get; set; }

        /// <summary>
        /// Size for display, e.g. "1.5 MB".
        /// </summary>
        public string FileSize { get; set; }

        public long FileBytes { get; set; }

        public string FileLink { get; set; }

        /// <summary>
        /// Link of the signature file of a Linux package; empty when there is none.
        /// </summary>
        public string SignFileLink { get; set; }

        public string MD5Hash { get; set; }

        public string DriverID { get; set; }

        /// <summary>
        /// The model the file was found for; results are grouped by it.
        /// </summary>
        public string ModelName { get; set; }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// Only a file with a download link can be picked.
        /// </summary>
        public bool IsAvailable
        {
            get { return !string.IsNullOrEmpty(FileLink); }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
