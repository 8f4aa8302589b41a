/*
 * Holds the component list and the selected components for an update version. The internal
 * constructor means only this assembly creates instances.
 */
using System.Collections.Generic;

namespace RMDataModels.UpdaterDataModels
{
    public class UpdateVersionDataModel
    {
        private List<UpdateVersionComponentInfo> componentList;

        /// <summary>
        /// Stays null until assigned, since the constructor creates only the component list.
        /// </summary>
        private List<ComponentDM> selectedComponents;

        internal UpdateVersionDataModel()
        {
            componentList = new List<UpdateVersionComponentInfo>();
        }

        public List<UpdateVersionComponentInfo> ComponentList
        {
            get { return componentList; }
            set
            {
                componentList = value;
            }
        }

        public List<ComponentDM> SelectedComponents
        {
            get { return selectedComponents; }
            set { selectedComponents = value; }
        }
    }

}
