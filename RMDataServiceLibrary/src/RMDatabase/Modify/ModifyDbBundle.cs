/*
 * Edits bundles and their links to components, systems and operating systems. Each public method
 * opens its own context from DatabaseSetup and finds the rows it needs by id. When the bundle is
 * missing or the link already exists, it returns early, with false where the method returns bool.
 * Otherwise it saves and then clears the cache of the bundle's repository in RMDatabaseCache.
 * Every cache reset comes after a SaveChanges and never on an early-return path. The class keeps
 * no state between calls.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace RMDataServiceLibrary.RMDatabase.Modify
{
    public class ModifyDbBundle
    {
        /// <summary>
        /// Renames the bundle. An unknown id changes nothing and leaves the cache alone.
        /// </summary>
        public void UpdateBundleName(Guid bundleId, string name)
        {
            using (var rm15DatabaseEntities = DatabaseSetup.CreateContext())
            {
                var bundle = rm15DatabaseEntities.Bundles.FirstOrDefault(bundle1 => bundle1.Id == bundleId);
                if (bundle == null)
                {
                    return;
                }

                bundle.Name = name;

                rm15DatabaseEntities.SaveChanges();

                // The reset is keyed by the repository id read from the bundle loaded above, and
                // it runs only after the save.
                RMDatabaseCache.Instance.ResetCache(bundle.Repository_Id);
            }
        }

        /// <summary>
        /// Follows the same look-up, assign, save and reset steps as UpdateBundleName, but for the
        /// vendor version.
        /// </summary>
        public void UpdateBundleVersion(Guid bundleId, string version)
        {
            using (var rm15DatabaseEntities = DatabaseSetup.CreateContext())
            {
                var bundle = rm15DatabaseEntities.Bundles.FirstOrDefault(bundle1 => bundle1.Id == bundleId);
                if (bundle == null)
                {
                    return;
                }

                bundle.VendorVersion = version;

                rm15DatabaseEntities.SaveChanges();

                RMDatabaseCache.Instance.ResetCache(bundle.Repository_Id);
            }
        }
        public void UpdateBundleReleaseId(Guid bundleId, string releaseId)
        {
            using (var rm15DatabaseEntities = DatabaseSetup.CreateContext())
            {
                var bundle = rm15DatabaseEntities.Bundles.FirstOrDefault(bundle1 => bundle1.Id == bundleId);
                if (bundle == null)
                {
                    return;
                }
                // The release id is set from the releaseId argument. The write is skipped when
                // the value already matches, but the cache is reset either way.
                if (releaseId != bundle.ReleaseId)
                {
                    bundle.ReleaseId = releaseId;
                    rm15DatabaseEntities.SaveChanges();
                }
                RMDatabaseCache.Instance.ResetCache(bundle.Repository_Id);
            }
        }

        /// <summary>
        /// Writes the name and version from the arguments, plus any release id change, in a single
        /// SaveChanges. A missing bundle returns without changes. Example: for a given bundle id,
        /// the release id becomes that GUID's default string form, which is lowercase hex with
        /// hyphens.
        /// </summary>
        public void UpdateBundleProperties(Guid bundleId, string bundleName, string bundleVersion, string releaseId)
        {
            using (var rm15DatabaseEntities = DatabaseSetup.CreateContext())
            {
                var bundle = rm15DatabaseEntities.Bundles.FirstOrDefault(bundle1 => bundle1.Id == bundleId);
                if (bundle == null)
                {
                    return;
                }
                
                bundle.Name = bundleName;

                bundle.VendorVersion = bundleVersion;
                // The releaseId argument goes unused and the bundle id becomes the release id.
                if (bundleId.ToString() != bundle.ReleaseId)
                {
                    bundle.ReleaseId = bundleId.ToString();
                }
                rm15DatabaseEntities.SaveChanges();
                
                RMDatabaseCache.Instance.ResetCache(bundle.Repository_Id);
            }
        }

        /// <summary>
        /// Unlinks a component from a bundle, subtracts the component's file size from the bundle
        /// size and may replace the release id, all in one save. If no such link exists, nothing
        /// changes, yet SaveChanges and the cache reset still run.
        /// </summary>
        public void RemoveComponentFromBundle(Guid componentId, Guid bundleId)
        {
            using (var rm15DatabaseEntities = DatabaseSetup.CreateContext())
            {
                var bundleComponent = rm15DatabaseEntities.BundleComponent.FirstOrDefault(
                        b => b.Bundle_Id == bundleId &&
                             b.Components_Id == componentId
                    );

                if (bundleComponent != null)
                {
                    rm15DatabaseEntities.BundleComponent.DeleteObject(bundleComponent);

                    // Stays 0 when no update file shares the component's MD5 hash. In that case
                    // the bundle size is left as it was.
                    long componentSize = 0;

                    var component = rm15DatabaseEntities.Components.FirstOrDefault(n => n.Id == componentId);

                    // The size comes from an update file matched by MD5 hash, not from the
                    // component row. If several files share the hash, the first match is used.
                    UpdateFile updateFile = rm15DatabaseEntities.UpdateFiles.FirstOrDefault(n => (n.MD5Hash == component.HashMD5));
                    if (updateFile != null)
                    {
                        componentSize = updateFile.Size;
                    }


                    //Set the size in the bundle table.

                    var bundle = rm15DatabaseEntities.Bundles.FirstOrDefault(b => b.Id == bundleId);
                    if (bundle != null)
                    {
                        // Only a positive size is reduced; a size of 0 or null is kept. Example: a
                        // size of 500 and a matched file of 120 gives 380. The result is not
                        // clamped, so a file larger than the bundle size gives a negative value.
                        if(bundle.Size > 0 && bundle.Size != null)
                        {
                            bundle.Size = bundle.Size - componentSize;
                        }
                    }

                    // The pattern is unanchored and its tails may be empty. IsMatch is therefore
                    // true for any release id containing "PH" anywhere, or an r or R directly
                    // followed by a digit. For example, "PH12_WIN" and "R5" match, while "build"
                    // does not. A matching id is replaced by a new GUID string and saved together
                    // with the size change.
                    Regex releaseIdRegex = new Regex("PH[0-9,A-Z]*.*|PH[0-9,A-Z]*_WIN.*|PH[0-9,A-Z]*_LIN.*|[rR][0-9][0-9]*");

                    if (releaseIdRegex.IsMatch(bundle.ReleaseId))
                    {
                        bundle.ReleaseId = Guid.NewGuid().ToString();
                    }

                }
                rm15DatabaseEntities.SaveChanges();

                // Looks the bundle up again in a separate context to get its repository id. If the
                // bundle row is gone, the cache is not reset.
                ResetBundleCache(bundleId);
            }
        }

        /// <summary>
        /// Unlinks a system from a bundle. Returns false when no such link exists, and true after
        /// the delete is saved and the cache reset.
        /// </summary>
        public bool RemoveSystemFromBundle(Guid platformId, Guid bundleId)
        {
            using (var rm15DatabaseEntities = DatabaseSetup.CreateContext())
            {
                var bundleSystem = rm15DatabaseEntities.BundleSystem.FirstOrDefault(b => b.Bundle_Id == bundleId && b.System_Id == platformId);
                if (bundleSystem == null)
                {
                    return false;
                }
                rm15DatabaseEntities.BundleSystem.DeleteObject(bundleSystem);
                rm15DatabaseEntities.SaveChanges();

                ResetBundleCache(bundleId);
            }
            return true;
        }

        /// <summary>
        /// Works like RemoveSystemFromBundle, but for an OS link. The bundleOs argument is the OS
        /// row id, not the id of the link row.
        /// </summary>
        public bool RemoveOsFromBundle(Guid bundleOs, Guid bundleId)
        {
            using (var rm15DatabaseEntities = DatabaseSetup.CreateContext())
            {
                var BundleOs = rm15DatabaseEntities.BundleBundleOS.FirstOrDefault(b => b.Bundle_Id == bundleId && b.BundleOS_Id == bundleOs);
                if (BundleOs == null)
                {
                    return false;
                }
                rm15DatabaseEntities.BundleBundleOS.DeleteObject(BundleOs);
                rm15DatabaseEntities.SaveChanges();

                ResetBundleCache(bundleId);
            }
            return true;
        }

        /// <summary>
        /// Links a component to a bundle. Returns false, with nothing written, when the bundle or
        /// component does not exist or the pair is already linked, so this method never adds a
        /// duplicate link. Unlike removal, it leaves the bundle size and release id unchanged.
        /// </summary>
        public bool AddComponentBundle(Guid bundleId, Guid componentId)
        {
            using (var rm15DatabaseEntities = DatabaseSetup.CreateContext())
            {
                if (rm15DatabaseEntities.Bundles.FirstOrDefault(bun => bun.Id == bundleId) == null)
                {
                    return false;
                }

                if (rm15DatabaseEntities.Components.FirstOrDefault(comp => comp.Id == componentId) == null)
                {
                    return false;
                }

                if (rm15DatabaseEntities.BundleComponent.FirstOrDefault(bc => (bc.Bundle_Id == bundleId && bc.Components_Id == componentId)) != null)
                {
                    return false;
                }

                BundleComponent bundleComponent = new BundleComponent();
                bundleComponent.Bundle_Id = bundleId;
                bundleComponent.Components_Id = componentId;
                rm15DatabaseEntities.BundleComponent.AddObject(bundleComponent);
                rm15DatabaseEntities.SaveChanges();

                ResetBundleCache(bundleId);
            }
            return true;
        }

        /// <summary>
        /// Links a system to a bundle, with the same three checks as AddComponentBundle: the bundle
        /// exists, the system exists and the pair is not yet linked.
        /// </summary>
        public bool AddPlatformBundle(Guid bundleId, Guid platformId)
        {
            using (var rm15DatabaseEntities = DatabaseSetup.CreateContext())
            {
                if (rm15DatabaseEntities.Bundles.FirstOrDefault(bun => bun.Id == bundleId) == null)
                {
                    return false;
                }

                if (rm15DatabaseEntities.Systems.FirstOrDefault(sys => sys.Id == platformId) == null)
                {
                    return false;
                }

                if (rm15DatabaseEntities.BundleSystem.FirstOrDefault(bs => (bs.Bundle_Id == bundleId && bs.System_Id == platformId)) != null)
                {
                    return false;
                }

                BundleSystem bundleSystem = new BundleSystem();
                bundleSystem.Bundle_Id = bundleId;
                bundleSystem.System_Id = platformId;

                rm15DatabaseEntities.BundleSystem.AddObject(bundleSystem);
                rm15DatabaseEntities.SaveChanges();

                ResetBundleCache(bundleId);
            }
            return true;
        }

        /// <summary>
        /// Links an existing OS row to a bundle. It refuses a missing bundle, a missing OS or an
        /// existing pair.
        /// </summary>
        public bool AddBundleBundleOs(Guid bundleId, Guid bundleOsId)
        {
            using (var rm15DatabaseEntities = DatabaseSetup.CreateContext())
            {
                if (rm15DatabaseEntities.Bundles.FirstOrDefault(bun => bun.Id == bundleId) == null)
                {
                    return false;
                }

                if (rm15DatabaseEntities.BundleOS.FirstOrDefault(bos => bos.Id == bundleOsId) == null)
                {
                    return false;
                }

                if (rm15DatabaseEntities.BundleBundleOS.FirstOrDefault(bs => (bs.Bundle_Id == bundleId && bs.BundleOS_Id == bundleOsId)) != null)
                {
                    return false;
                }

                BundleBundleO bundleBundleO = new BundleBundleO();
                bundleBundleO.Bundle_Id = bundleId;
                bundleBundleO.BundleOS_Id = bundleOsId;

                rm15DatabaseEntities.BundleBundleOS.AddObject(bundleBundleO);
                rm15DatabaseEntities.SaveChanges();

                ResetBundleCache(bundleId);
            }
            return true;
        }
        /// <summary>
        /// Links a bundle to the OS row found by code and vendor, creating that row first if it is
        /// missing. The name is used only when a new row is created; an existing row keeps its own
        /// name.
        /// </summary>
        public bool AddBundleGenericBundleOs(Guid bundleId, string osType, string osVendor, string osName)
        {
            using (var rm15DatabaseEntities = DatabaseSetup.CreateContext())
            {
                if (rm15DatabaseEntities.Bundles.FirstOrDefault(bun => bun.Id == bundleId) == null)
                {
                    return false;
                }

                Guid tempBundleOsId;

                // Add a new generic OS, if not already present
                var tempOs = rm15DatabaseEntities.BundleOS.FirstOrDefault(
                        bos => bos.OsCode == osType &&
                               bos.OsVendor == osVendor
                        );

                // The new OS row is committed by its own SaveChanges, before the link is added.
                // The OS row and the link are therefore saved separately.
                if (tempOs == null)
                {
                    var newOs = new BundleO
                    {
                        Id = Guid.NewGuid(),
                        Name = osName,
                        OsCode = osType,
                        OsVendor = osVendor
                    };

                    rm15DatabaseEntities.BundleOS.AddObject(newOs);
                    rm15DatabaseEntities.SaveChanges();

                    tempBundleOsId = newOs.Id;
                }
                else
                {
                    tempBundleOsId = tempOs.Id;
                }

                // Add the OS to the bundle, if not already present
                if (rm15DatabaseEntities.BundleBundleOS.FirstOrDefault(bs => (bs.Bundle_Id == bundleId && bs.BundleOS_Id == tempBundleOsId)) != null)
                {
                    return false;
                }

                BundleBundleO bundleBundleO = new BundleBundleO();
                bundleBundleO.Bundle_Id = bundleId;
                bundleBundleO.BundleOS_Id = tempBundleOsId;

                rm15DatabaseEntities.BundleBundleOS.AddObject(bundleBundleO);
                rm15DatabaseEntities.SaveChanges();

                ResetBundleCache(bundleId);
            }

            return true;
        }

        /// <summary>
        /// Derives the OS name from the vendor and passes everything on to the four-argument
        /// overload. Only a few exact, case-sensitive vendor strings map to a name. For any other
        /// vendor the name stays empty, which matters only when a new OS row is created.
        /// </summary>
        public bool AddBundleGenericBundleOs(Guid bundleId, string osType, string osVendor)
        {
            string osName = string.Empty;
            switch (osVendor)
            {
                case "Microsoft":
                    osName = "Microsoft Windows";
                    break;
                case "Torritix":
                    osName = "Embedded Linux";
                    break;
                case "Red Hat":
                    osName = "Red Hat Linux";
                    break;
                case "VMware":
                    osName = "VMware ESX Server";
                    break;
                case "Novell":
                    osName = "SuSE Linux";
                    break;
            }

            return AddBundleGenericBundleOs(bundleId, osType, osVendor, osName);
        }
        
        /// <summary>
        /// Links a bundle to the system whose model id equals biosId and whose brand name equals
        /// brandName. Unlike AddBundleGenericBundleOs, it never creates the system. An unknown pair
        /// returns false, as do a missing bundle and an existing link.
        /// </summary>
        public bool AddPlatformByNameBundle(Guid bundleId, string brandName, string biosId)
        {
            using (var rm15DatabaseEntities = DatabaseSetup.CreateContext())
            {
                var bundle = rm15DatabaseEntities.Bundles.FirstOrDefault(bun => bun.Id == bundleId);
                if (bundle == null)
                {
                    return false;
                }

                // If several systems share this model id and brand, the first one returned is the
                // one linked.
                var tempPlatform = rm15DatabaseEntities.Systems.FirstOrDefault(
                        sys => sys.ModelId == biosId &&
                               sys.BrandName == brandName
                        );

                if (tempPlatform == null)
                {
                    return false;
                }

                var bundleSystem = rm15DatabaseEntities.BundleSystem.FirstOrDefault(
                        bs => bs.Bundle_Id == bundleId &&
                              bs.System_Id == tempPlatform.Id
                        );

                if (bundleSystem != null)
                {
                    return false;
                }

                var newBundleSystem = new BundleSystem();
                newBundleSystem.Bundle_Id = bundleId;
                newBundleSystem.System_Id = tempPlatform.Id;

                rm15DatabaseEntities.BundleSystem.AddObject(newBundleSystem);
                rm15DatabaseEntities.SaveChanges();

                ResetBundleCache(bundleId);
            }

            return true;
        }

        /// <summary>
        /// Opens a fresh context to read the bundle's repository id and clears that repository's
        /// cache. A bundle that no longer exists is ignored. Callers invoke it after their own
        /// SaveChanges, while their own context is still open.
        /// </summary>
        private void ResetBundleCache(Guid bundleId)
        {
            using (var rm15DatabaseEntities = DatabaseSetup.CreateContext())
            {
                var bundle = rm15DatabaseEntities.Bundles.FirstOrDefault(bun => bun.Id == bundleId);
                if (bundle == null)
                {
                    return;
                }

                RMDatabaseCache.Instance.ResetCache(bundle.Repository_Id);
            }
        }
    }
}
