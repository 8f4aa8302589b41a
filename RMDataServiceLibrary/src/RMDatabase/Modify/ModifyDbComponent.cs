using System.Linq;
using System;

namespace RMDataServiceLibrary.RMDatabase.Modify
{
	/// <summary>
	/// Changes only the stored path of an existing component.
	/// </summary>
	public class ModifyDbComponent
	{
		/// <summary>
		/// Update the path of the single component element based on component id
		/// </summary>
		/// <param name="componentId">Component id</param>
		/// <param name="path">path to be updated in the component</param>
		public void UpdateComponentPath(Guid componentId, string path)
		{
			using (RM15DatabaseEntities context = DatabaseSetup.CreateContext())
			{
				//Get the component
				Component component = (from comp in context.Components where comp.Id == componentId select comp).FirstOrDefault();
				if (component == null)
				{
					// An unknown id is ignored with no error and no save.
					return;
				}
				component.Path = path;
				//Update the component path
				context.SaveChanges();
			}
		}
	}
}
