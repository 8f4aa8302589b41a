using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace RMDataModels.UpdaterDataModels
{
	public class AddDevicesDataModel
	{
		internal AddDevicesDataModel()
		{
			DeviceComponents = new ObservableCollection<ComponentDM>();
		}

		/// <summary>
		/// Components found in the source repository but missing from the destination.
		/// </summary>
		public ObservableCollection<ComponentDM> DeviceComponents { get; set; }

		public List<ComponentDM> SelectedComponents
		{
			get { return DeviceComponents.Where(c => c.IsSelected).ToList(); }
		}
	}
}
