/*
 * Deletes components through a context supplied by the caller and adjusts the bundles that contain
 * them. Each bundle's size drops by the size of the update file whose MD5 matches the component,
 * and release ids that match a pattern are replaced. DeleteComponents saves once per component but
 * resets the repository cache only once, at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using RMDataServiceLibrary.RMDatabase.Read;

namespace RMDataServiceLibrary.RMDatabase.Delete
{
    internal class DeleteDbComponent
    {
        private readonly RM15DatabaseEntities rm15DatabaseEntities;

        public DeleteDbComponent(RM15DatabaseEntities rM15DatabaseEntities)
        {
            rm15DatabaseEntities = rM15DatabaseEntities;
        }

        public void DeleteComponents(List<Guid> compList, Guid repoId)
        {
            foreach(var compId in compList)
            {
                DeleteComponent(compId, repoId, false);
            }
            RMDatabaseCache.Instance.ResetCache(repoId);
        }

        public void DeleteComponent(Guid componentId, Guid repoId)
        {
            DeleteComponent(componentId, repoId, true);
        }

        /// <summary>
        /// When no component has the Id, nothing is deleted and the size reduction is 0, but the
        /// linked bundles are still visited and saved.
        /// </summary>
        public void DeleteComponent(Guid componentId, Guid repoId, bool resetCache)
        {
            long updateFileSize = 0;
            Component component = rm15DatabaseEntities.Components.Where(n => n.Id == componentId).FirstOrDefault();
            // The update file is found by matching the component's HashMD5 to its MD5Hash; with no
            // match, the reduction stays 0.
            var updFile = component == null ? null : rm15DatabaseEntities.UpdateFiles.Where(n => n.MD5Hash == component.HashMD5).FirstOrDefault() as UpdateFile;
            if (updFile != null) updateFileSize = updFile.Size;
            if (component != null)
                rm15DatabaseEntities.Components.DeleteObject(component);
            //Alter size of bundle.
            ReadDbBundle readBundle = new ReadDbBundle();
            var bundleIdList = readBundle.readComponentBundleIdList(componentId);
            if (bundleIdList != null && bundleIdList.Count > 0)
            {
                var bundleList = rm15DatabaseEntities.Bundles.Where(b => bundleIdList.Contains(b.Id)).Distinct().ToList();
                foreach (var bundle in bundleList)
                {
                    bundle.Size = bundle.Size - updateFileSize;
                    // IsMatch is not anchored, so any release id that contains PH, or an r or R
                    // followed directly by a digit, matches and is replaced with a new Guid
                    // string.
                    var r = new Regex("PH[0-9,A-Z]*.*|PH[0-9,A-Z]*_WIN.*|PH[0-9,A-Z]*_LIN.*|[rR][0-9][0-9]*");
                    if (r.IsMatch(bundle.ReleaseId))
                    {
                        bundle.ReleaseId = Guid.NewGuid().ToString();
                    }
                }
            }

            // One save covers the delete and all the bundle changes.
            rm15DatabaseEntities.SaveChanges();
            if(resetCache)
                RMDatabaseCache.Instance.ResetCache(repoId);
        }

        /// <summary>
        /// Uses its own context rather than the injected one. It returns the distinct bundle ids
        /// linked through BundleComponent to any of the given components, or an empty list if there
        /// are none.
        /// </summary>
        public List<Guid> readComponentBundleIdList(List<Guid> componentIds)
        {
            var bundleIdList = new List<Guid>();
            using (var rdb15DatabaseEntities = DatabaseSetup.CreateContext())
            {
                var stopwatch = new global::System.Diagnostics.Stopwatch();
                stopwatch.Start();
                //Compile the SQL query
                bundleIdList = (from bc in rdb15DatabaseEntities.BundleComponent
                                where componentIds.Contains(bc.Components_Id)
                                select bc.Bundle_Id).Distinct().ToList();
                stopwatch.Stop();
            }

            return bundleIdList;
        }           
    }
}
