/*
 * Holds one property name and value pair as plain strings, used in DsQuerySet.
 */
namespace RMDataServiceLibrary.DataServiceAPI
{
	public class DsQueryObject
	{
		public string Property { get; set; }

		public string Value { get; set; }
	}
}
