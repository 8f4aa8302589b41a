/*
 * Describes one component's source and destination file, version, date and urgency for display,
 * and notifies listeners when its selection, success or completion state changes. The status
 * image, availability and status width are derived from those flags, so their setters also
 * announce the derived names.
 */
using System;
using System.ComponentModel;

namespace RMDataModels.UpdaterDataModels
{
	public class UpdateVersionComponentInfo : INotifyPropertyChanged
	{
		private const string SUCCESS_IMAGE = "/RMCoreLibrary;component/Media/alertSuccess.png";
		private const string ERROR_IMAGE = "/RMCoreLibrary;component/Media/alertFailure.png";

		private string srcFileName;
		private string destFileName;
		private string srcVersion;
		private string destVersion;
		private string srcDate;
		private string destDate;
		private string srcUrgency;
		private string destUrgency;
		private string srcUpdateType;

		public string SourceFileName
		{
			get { return srcFileName; }
			set { srcFileName = value; }
		}

		public string DestinationFileName
		{
			get { return destFileName; }
			set { destFileName = value; }
		}

		public string SourceUpdateType
		{
			get { return srcUpdateType; }
			set { srcUpdateType = value; }
		}
		
		public string SourceVersion
		{
			get { return srcVersion; }
			set { srcVersion = value; }
		}

		public string DestinationVersion
		{
			get { return destVersion; }
			set { destVersion = value; }
		}

		public string SourceDate
		{
			get { return srcDate; }
			set { srcDate = value; }
		}

		public string DestinationDate
		{
			get { return destDate; }
			set { destDate = value; }
		}

		public string SourceUrgency
		{
			get { return srcUrgency; }
			set { srcUrgency = value; }
		}

		public string DestinationUrgency
		{
			get { return destUrgency; }
			set { destUrgency = value; }
		}

		public UpdateVersionComponentInfo()
		{
		}

		/// <summary>
		/// Parses with the current culture; a null string gives DateTime.MinValue and text that
		/// cannot be parsed throws FormatException.
		/// </summary>
		public DateTime SourceDateConverted
		{
			get
			{
				return Convert.ToDateTime(SourceDate);
			}
		}

		public DateTime DestinationDateConverted
		{
			get
			{
				return Convert.ToDateTime(DestinationDate);
			}
		}

		/// <summary>
		/// The handler is tested for null first because invoking an event with no subscribers would
		/// throw.
		/// </summary>
		protected void OnPropertyChanged(string property)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(property));
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		private bool isSelected;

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
		/// Derived from isSuccessful, so it is announced from the IsSuccessful setter rather than
		/// having its own.
		/// </summary>
		public bool IsAvailable
		{
			get { return !isSuccessful; }
		}

		private bool isSuccessful;

		public bool IsSuccessful
		{
			get { return isSuccessful; }
			set
			{
				// StatusImage and IsAvailable both read this flag, so one change raises three
				// notifications to keep all bindings current.
				isSuccessful = value;
				OnPropertyChanged("IsSuccessful");
				OnPropertyChanged("StatusImage");
				OnPropertyChanged("IsAvailable");
			}
		}

		private bool isCompleted;

		public bool IsCompleted
		{
			get { return isCompleted; }
			set
			{
				isCompleted = value;
				// Listeners are told StatusWidth changed, because its value comes from this flag.
				OnPropertyChanged("StatusWidth");
			}
		}

		/// <summary>
		/// Returns 0 until completion, so the status icon takes no space, then 16 once completed.
		/// </summary>
		public int StatusWidth
		{
			get
			{
				if (!IsCompleted) return 0;
				return 16;
			}
		}

		public string StatusImage
		{
			get
			{
				// An item not yet marked successful shows the failure image.
				if (!IsSuccessful) return ERROR_IMAGE;
				return SUCCESS_IMAGE;
			}
		}
	}
}
