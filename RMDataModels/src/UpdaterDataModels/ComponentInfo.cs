using System.Collections.Generic;
using System.ComponentModel;
using Interfaces.Applications.Objects;

namespace RMDataModels.UpdaterDataModels
{
	/// <summary>
	/// A device or system group in the updater: its name and the upper-cased file names of the
	/// components that belong to it.
	/// </summary>
	public class ComponentInfo : INotifyPropertyChanged
	{
		private bool isSelected;

		public ComponentInfo(string filterName)
		{
			FilterName = filterName;
		}

		public string FilterName { get; private set; }

		public List<string> ComponentList { get; set; }

		public bool IsSelected
		{
			get { return isSelected; }
			set
			{
				isSelected = value;
				OnPropertyChanged("IsSelected");
			}
		}

		protected void OnPropertyChanged(string property)
		{
			var eh = PropertyChanged;
			if (eh != null)
				eh(this, new PropertyChangedEventArgs(property));
		}

		public event PropertyChangedEventHandler PropertyChanged;
	}

	/// <summary>
	/// Orders system groups (named "Brand Model") by the position of their platform in an already
	/// sorted platform list; groups with no matching platform go last.
	/// </summary>
	public class SortComponentInfo : IComparer<ComponentInfo>
	{
		private readonly List<string> sortedNames = new List<string>();

		public SortComponentInfo(IEnumerable<IPlatform> sortedPlatforms)
		{
			foreach (var platform in sortedPlatforms)
				sortedNames.Add(platform.BrandName + " " + platform.ModelName);
		}

		public int Compare(ComponentInfo x, ComponentInfo y)
		{
			return Position(x).CompareTo(Position(y));
		}

		private int Position(ComponentInfo info)
		{
			int index = sortedNames.IndexOf(info.FilterName);
			return index < 0 ? int.MaxValue : index;
		}
	}
}
