/*
 * Wraps a list of DsQueryObject entries that starts empty. The getter returns that same list
 * instance, so callers add to it directly.
 */
using System.Collections.Generic;

namespace RMDataServiceLibrary.DataServiceAPI
{
	public class DsQuerySet
	{
		private readonly List<DsQueryObject> dsQueryObjects;

		public DsQuerySet()
		{
			dsQueryObjects = new List<DsQueryObject>();
		}

		public List<DsQueryObject> DsQueryObjects
		{
			get
			{
				return dsQueryObjects;
			}
		}
	}
}
