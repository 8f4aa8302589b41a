using System.Linq;
using System;
using System.Text.RegularExpressions;
using RMDataServiceLibrary.DataServiceAPI;

namespace RMDataServiceLibrary.RMDatabase.Modify
{
	/// <summary>
	/// Cebtralised class to manipulate the BundleComponent table.
	/// Only add(), delete() methods are permitted in database layer
	/// and modify() method not applicable.
	/// </summary>
	public class ModifyBundleComponent
	{
		/// <summary>
		/// Adds the component to BundleComponent table.
		/// </summary>
		/// <param name="repositoryId">repository# id</param>
		/// <param name="bundleId">bundle# id</param>
		/// <param name="componentId">component# id</param>
		/// <returns>true if successful
		/// false for failure</returns>
		public bool AddComponentBundle(Guid repositoryId, Guid bundleId, Guid componentId)
		{
			// Returns false without any change if the bundle or component is missing or the link
			// already exists.
			using (RM15DatabaseEntities context = DatabaseSetup.CreateContext())
			{
				if ((from bun in context.Bundles where bun.Id == bundleId select bun).FirstOrDefault() == null)
				{
					return false;
				}
				if ((from comp in context.Components where comp.Id == componentId select comp).FirstOrDefault() == null)
				{
					return false;
				}

				if((from bc in context.BundleComponent where bc.Bundle_Id == bundleId && bc.Components_Id == componentId select bc).FirstOrDefault() != null)
				{
					return false;
				}

				BundleComponent bundleComp = new BundleComponent();
				bundleComp.Bundle_Id = bundleId;
				bundleComp.Components_Id = componentId;

				context.BundleComponent.AddObject(bundleComp);

				Bundle bundle = (from b in context.Bundles where b.Id == bundleId select b).FirstOrDefault();

				if (bundle != null)
				{
					//if version is duplicated or in PH5 or r14 format then append new GUID at the end of release tag.
					Regex reg = new Regex(@"PH[0-9,A-Z]*.*|PH[0-9,A-Z]*_WIN.*|PH[0-9,A-Z]*_LIN.*|[rR][0-9][0-9]*");
					if (reg.IsMatch(bundle.ReleaseId))
					{
						bundle.ReleaseId = Guid.NewGuid().ToString();
					}
				}

                // The component's file is found by matching MD5 hashes; with no match the bundle
                // size stays as it is.
                UpdateFile updateFile = (from upFile in context.UpdateFiles
                                     join component in context.Components on upFile.MD5Hash equals component.HashMD5
                                     where component.Id == componentId
                                     select upFile).FirstOrDefault();

                if (updateFile != null)
                {
                    // A positive size is grown by the file size: a bundle of 100 gaining a 50-byte
                    // file becomes 150.
                    if (bundle != null && (bundle.Size > 0 && bundle.Size != null))
                    {
                        //Add to existing bundle size for every component added.
                        bundle.Size = bundle.Size + updateFile.Size;
                    }
                    else if (bundle != null && (bundle.Size != DupSizer.UNKNOWN || bundle.Size == null))
                    {
                        //Set bundle size for the first time when after first component is added.
                        bundle.Size = updateFile.Size;
                    }
                }

				// One save stores the link row, the new release tag and the size together.
				context.SaveChanges();

                //Note:
                // 1. Cache of RM is not used as there is only some db changes and all others
                // remains same.
                // 2. ResetCache() method triggers the generation of repository cache which is
                // the most time consuming task of create/Update request.

				//reset cache
				RMDatabaseCache.Instance.ResetCache(repositoryId);
			}

			return true;
		}
	}
}
