/*
 * Reads component models for a repository. It looks first in the RMDatabaseCache singleton and
 * falls back to ReadComponents with an empty component id when the cached list is empty or lacks
 * the requested component.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using Utilities;

namespace RMDataServiceLibrary.RMDatabase.Read
{
    public partial class ReadDbComponent
    {
        public static int SIZES_UPDATING = -3;
        public List<RMDataStructure.ComponentCoreModel> ReadAllComponents(Guid repositoryId)
        {
            RMDatabaseCache cache = RMDatabaseCache.Instance;
            List<RMDataStructure.ComponentCoreModel> comps = cache.GetComponents(repositoryId);
            // An empty cache list triggers a database read. Its results are added to that same
            // list object before it is returned.
            if (comps.Count == 0)
            {
                comps.AddRange(ReadComponents(repositoryId, Guid.Empty));
            }

            return comps;
        }

        public RMDataStructure.ComponentCoreModel ReadSingleComponent(Guid repositoryId, Guid componentId)
        {
            RMDatabaseCache cache = RMDatabaseCache.Instance;
            List<RMDataStructure.ComponentCoreModel> comps = cache.GetComponents(repositoryId);
            if (comps.Count == 0)
            {
                comps.AddRange(ReadComponents(repositoryId, Guid.Empty));
            }
            // A component missing from the list causes a second ReadComponents call, whose results
            // are also appended. The search is then repeated, and the method returns null if the
            // id is still not found.
            if (comps.FirstOrDefault(comp => comp.Id == componentId) == null)
            {
                comps.AddRange(ReadComponents(repositoryId, Guid.Empty));
            }
            return comps.FirstOrDefault(comp => comp.Id == componentId);
        }

        public List<RMDataStructure.ComponentCoreModel> QueryComponents()
        {
            return null;
        }
    }
}
