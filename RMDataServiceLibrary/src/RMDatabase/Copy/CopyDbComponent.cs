namespace RMDataServiceLibrary.RMDatabase.Copy
{
  using global::System;
  using global::System.Collections.Generic;
  using global::System.Linq;

  public class CopyDbComponent
  {
    /// <summary>
    /// Maps each source component id to its id in the target repository, either an existing
    /// component with the same HashMD5 or a fresh Guid for a new copy.
    /// </summary>
    private Dictionary<Guid, Guid> componentDict;
    private List<Component> componentList;

    /// <summary>
    ///   This function replicates a Repository DB component and its sub-componennts.
    /// </summary>
    /// <param name="currentRepoId">id of the repository where 'currentComponentId' is located</param>
    /// <param name="nextRepoId">id of the repository where to place the duplicate</param>
    /// <param name="currentComponentId">id of the component that we want to duplicate.</param>
    /// <returns>component id of the component on the nextRepoId, or Guid.Empty</returns>
    public Guid CopySingleComponent(Guid currentRepoId, Guid nextRepoId, Guid currentComponentId)
    {
      var copied = CopyComponentsImpl(currentRepoId, nextRepoId, Guid.Empty, Guid.Empty, currentComponentId);
      // Only a single mapped entry yields an id; if the source hash matched more than one target
      // component the first match is used.
      return copied && componentDict.Count == 1 ? componentDict[currentComponentId] : Guid.Empty;
    }

    public bool CopyBundlesComponents(Guid currentRepoId, Guid nextRepoId, Guid currentBundleId, Guid nextBundleId)
    {
      return CopyComponentsImpl(currentRepoId, nextRepoId, currentBundleId, nextBundleId, Guid.Empty);
    }

    public bool CopyAllComponents(Guid currentRepoId, Guid nextRepoId)
    {
      return CopyComponentsImpl(currentRepoId, nextRepoId, Guid.Empty, Guid.Empty, Guid.Empty);
    }

    /// <summary>
    ///   Copies the selected components, together with their bundle, system, OS and device links, to the nextRepoId.
    /// </summary>
    /// <param name="currentRepoId">id of the repository where components are located</param>
    /// <param name="nextRepoId">id of the repository where to place the duplicates</param>
    /// <param name="currentBundleId">id of the bundle whose components are copied</param>
    /// <param name="nextBundleId">id of the bundle that receives the copies</param>
    /// <param name="currentComponentId">id of a single component to copy</param>
    /// <returns>false if there was nothing to copy</returns>
    private bool CopyComponentsImpl(Guid currentRepoId, Guid nextRepoId, Guid currentBundleId, Guid nextBundleId,
                                    Guid currentComponentId)
    {
      using (var context = DatabaseSetup.CreateContext())
      {
        // grab the current component to duplicate
        IQueryable<Component> components;
        IQueryable<BundleComponent> bundleComponent = null;
        // Selection precedence: a single component wins over a bundle, which wins over the whole
        // repository; with all three ids empty nothing is copied.
        if (currentComponentId != Guid.Empty)
        {
          components = context.Components.Where(component1 => component1.Id == currentComponentId);
        }
        else if (currentBundleId != Guid.Empty)
        {
          bundleComponent =
            context.BundleComponent.Where(bundleComponent1 => bundleComponent1.Bundle_Id == currentBundleId);
          // Join rather than Where so that only components linked to the bundle are selected; the
          // query stays deferred and is re-run by the later link copies.
          components = context.Components.Join(bundleComponent,
                                               component => component.Id,
                                               bundleComp =>
                                               bundleComp.Components_Id,
                                               (component, bundleComp) => component);
        }
        else if (currentRepoId != Guid.Empty)
        {
          components = context.Components.Where(component => component.Repository_Id == currentRepoId);
        }
        else
        {
          return false;
        }
        componentList = components.ToList();
        // An empty selection returns false before the cache reset, so the target repository is
        // left untouched.
        if (componentList.Count() == 0) return false;
        // Components whose hash already exists in the target repository are reused instead of
        // duplicated.
        var dupComponents = from component in components
                            join component2 in context.Components on component.HashMD5 equals component2.HashMD5
                            where component2.Repository_Id == nextRepoId
                            select new {component, component2};
        var dupList =
          dupComponents.Select(h => new {Comp1Id = h.component.Id, Comp2Id = h.component2.Id, DupComp = h.component})
                       .ToList();

        // When one source component's hash matches two or more components in the target
        // repository, the first match is used.
        componentDict = dupList.GroupBy(a => a.Comp1Id).ToDictionary(g => g.Key, g => g.First().Comp2Id);
        // Except relies on reference equality of entities tracked by this context; the remaining
        // components are the ones that need new rows.
        var removedComps = componentList.Except(dupList.Select(tc => tc.DupComp)).ToList();

        foreach (var component in removedComps)
        {
          // New ids are assigned up front so the copied rows and every link table can look them up
          // through the same map.
          componentDict.Add(component.Id, Guid.NewGuid());
        }
        // create a copy of the current component. set the new repository id
        var addedComponent =
          removedComps.Select(
                              component =>
                              new Component
                              {
                                Category_Id = component.Category_Id,
                                ComponentType_Id = component.ComponentType_Id,
                                CreationDate = component.CreationDate,
                                Criticality = component.Criticality,
                                DateAdded = component.DateAdded,
                                TorritixVersion = component.TorritixVersion,
                                Description = component.Description,
                                HashMD5 = component.HashMD5,
                                Id = componentDict[component.Id],
                                ImportantInfo = component.ImportantInfo,
                                LuCategory_Id = component.LuCategory_Id,
                                Name = component.Name,
                                PackageId = component.PackageId,
                                PackageType = component.PackageType,
                                Path = component.Path,
                                ReleaseDate = component.ReleaseDate,
                                ReleaseId = component.ReleaseId,
                                Repository_Id = nextRepoId,
                                ValidStatus = component.ValidStatus,
                                VendorVersion = component.VendorVersion,
                                VersionHash = component.VersionHash
                              }).ToList();
        foreach (var comp in addedComponent)
        {
          context.Components.AddObject(comp);
        }
        // save the Component changes to the backing store
        context.SaveChanges();

        // copy the relationship between the bundle and the component, if a bundle is specified
        if (bundleComponent != null)
        {
          // Runs after SaveChanges above because the new BundleComponent rows refer to component
          // ids that must already exist.
          CopyBundleComp(context, bundleComponent, nextBundleId);
        }

        // copy the component/System relationship
        CopyCompSystem(context, components, removedComps);

        // copy the component/OS relationship
        CopyCompOs(context, components, removedComps);

        // copy the Device info
        var copyDbDevice = new CopyDbDevice(componentDict);
        // Runs last because the device rows need both the saved components and the shared id map.
        copyDbDevice.CopyDevice(context, components, removedComps);
      } // using

      // clear the cache so the in memory database v. the DB are in sync
      RMDatabaseCache.Instance.ResetCache(nextRepoId);
      return true;
    }

    private void CopyBundleComp(RM15DatabaseEntities context, IQueryable<BundleComponent> bundleComponents,
                                Guid nextBundleId)
    {
      // Materialized first so the in-memory dictionary lookup is not translated to SQL; reused
      // components are relinked to the new bundle as well, since every one of them is in the map.
      var bcList =
        bundleComponents.ToList()
                        .Where(bundleComponent => componentDict.ContainsKey(bundleComponent.Components_Id))
                        .Select(
                                bundleComponent =>
                                new BundleComponent
                                {
                                  Bundle_Id = nextBundleId,
                                  Components_Id = componentDict[bundleComponent.Components_Id]
                                })
                        .ToList();
      foreach (var b in bcList)
      {
        context.BundleComponent.AddObject(b);
      }
      context.SaveChanges();
    }

    private void CopyCompSystem(RM15DatabaseEntities context, IQueryable<Component> components,
                                List<Component> otherCompList)
    {
      var systemQuery = from component3 in components
                        join componentSystem in context.ComponentSystem on component3.Id equals componentSystem.Component_Id
                        select componentSystem;
      var originalCsList = systemQuery.ToList();
      // Joining against removedComps limits system links to newly created components; reused
      // components keep the links they already have in the target.
      var addedCsList = otherCompList.Join(originalCsList, component3 => component3.Id,
                                           componentSystem => componentSystem.Component_Id,
                                           (component3, componentSystem) => componentSystem).ToList();
      var csaddedList = addedCsList.Select(
                                           system => new ComponentSystem
                                           {
                                             Component_Id = componentDict[system.Component_Id],
                                             Systems_Id = system.Systems_Id
                                           });
      foreach (var cs in csaddedList)
      {
        context.ComponentSystem.AddObject(cs);
      }
      context.SaveChanges();
    }

    private void CopyCompOs(RM15DatabaseEntities context, IQueryable<Component> components,
                            List<Component> otherCompList)
    {
      var osQuery = from component2 in components
                    join componentOs in context.ComponentOperatingSystem on component2.Id equals componentOs.Component_Id
                    select componentOs;
      var originalOsList = osQuery.ToList();
      // As with systems, only newly created components get their OS links copied.
      var addedOsList = otherCompList.Join(originalOsList, component2 => component2.Id,
                                           componentOs => componentOs.Component_Id,
                                           (component2, componentOs) => componentOs).ToList();
      var addedList = addedOsList.Select(
                                         componentOperatingSystem => new ComponentOperatingSystem
                                         {
                                           Component_Id = componentDict[componentOperatingSystem.Component_Id],
                                           OperatingSystems_Id = componentOperatingSystem.OperatingSystems_Id
                                         });
      foreach (var cs in addedList)
      {
        context.ComponentOperatingSystem.AddObject(cs);
      }
      context.SaveChanges();
    }
  }
}
