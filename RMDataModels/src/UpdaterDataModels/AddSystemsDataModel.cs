/*
 * Holds no state; an instance carries nothing but its type.
 */
namespace RMDataModels.UpdaterDataModels
{
	public class AddSystemsDataModel
	{
		internal AddSystemsDataModel() { }
	}
}
