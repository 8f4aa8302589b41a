/*
 * Holds the changed components as an observable collection and returns a fresh filtered list of
 * the ones marked selected each time SelectedComponents is read.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace RMDataModels.UpdaterDataModels
{
	public class ChangedFilesDataModel
	{
		private ObservableCollection<ComponentDM> changedComponents;

		internal ChangedFilesDataModel() { }

		public ObservableCollection<ComponentDM> ChangedComponents
		{
			get { return changedComponents; }
			set { changedComponents = value; }
		}

		public List<ComponentDM> SelectedComponents
		{
			get
			{
				// ChangedComponents must be assigned first, since LINQ's Where throws on a null
				// source; the returned list is a snapshot, so later selection changes don't appear
				// in it.
				return changedComponents.Where(cc => cc.IsSelected).ToList();
			}
		}
	}
}
