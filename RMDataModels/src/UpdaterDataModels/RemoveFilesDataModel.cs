/*
 * Holds the components to remove as an observable collection and returns a fresh filtered list of
 * the ones marked selected each time SelectedComponents is read.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace RMDataModels.UpdaterDataModels
{
	public class RemoveFilesDataModel
	{
		private ObservableCollection<ComponentDM> removeComponents;

		internal RemoveFilesDataModel() { }

		public ObservableCollection<ComponentDM> RemoveComponents
		{
			get { return removeComponents; }
			set { removeComponents = value; }
		}

		public List<ComponentDM> SelectedComponents
		{
			get
			{
				// RemoveComponents must be assigned first, since LINQ's Where throws on a null
				// source; the returned list is a snapshot, so later selection changes don't appear
				// in it.
				return removeComponents.Where(rc => rc.IsSelected).ToList();
			}
		}
	}
}
