using Torritix.LORMETO.UI.Core;

namespace Torritix.LORMETO.UI.ViewModel
{
    /// <summary>
    /// The certificate warnings of a job's files and the user's answer to them.
    /// </summary>
    public class FileCertViewModel : ViewModelBase
    {
        private string _certData = string.Empty;

        public string CertData
        {
            get { return _certData; }
            set { _certData = value; OnPropertyChanged("CertData"); }
        }

        /// <summary>
        /// True when the warnings were accepted, false when rejected.
        /// </summary>
        public bool Acceptance { get; set; }
    }
}
