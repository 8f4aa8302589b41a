/*
 * Collects every part of one repository in memory: a header plus sixteen collections of bundles,
 * components, devices, systems, operating systems, languages, categories, dependencies,
 * sub-components, component types, update files and PC info. The constructor creates each
 * collection empty, and each one is exposed only through a getter that returns the same instance,
 * so callers fill the model by adding to those collections in place. The header is the only part
 * with a setter and is the only one that starts as null. PC info is keyed by Guid, while every
 * other part is kept as a list that allows duplicates.
 */
using System;
using System.Collections.Generic;

namespace RMDataServiceLibrary.RMDataStructure
{
  public class RepositoryCoreModel
  {
    /// <summary>
    /// Not created by the constructor; it stays null until a caller assigns RepoHeader, so readers
    /// must check it first.
    /// </summary>
    private RepoHeaderCoreModel repoHeader;
    /// <summary>
    /// Each collection is readonly and never replaced; clearing it or adding to it is the only way
    /// to change its contents.
    /// </summary>
    private readonly List<BundleCoreModel> bundles;
    private readonly List<ComponentCoreModel> components;
    private readonly List<InvComponentCoreModel> invComponents;
    private readonly List<DeviceCoreModel> devices;
    /// <summary>
    /// Keyed by Guid. Calling Add with a key already present throws, whereas the indexer overwrites
    /// the existing entry.
    /// </summary>
    private readonly Dictionary<Guid, PcInfoCoreModel> pcInfos;
    private readonly List<SystemCoreModel> systems;
    private readonly List<OperatingSystemCoreModel> operatingSystems;
    private readonly List<BundleOsCoreModel> bundleOs;
    private readonly List<LanguageCoreModel> languages;
    private readonly List<CategoryCoreModel> categories;
    private readonly List<LuCategoryCoreModel> luCategories;
    private readonly List<DependencyCoreModel> dependencySet;
    private readonly List<SysDependencyCoreModel> sysDependencySet;
    private readonly List<SubComponentCoreModel> subComponentSet;
    private readonly List<ComponentTypeCoreModel> componentTypes;
    private readonly List<UpdateFileCoreModel> updateFiles;

    /// <summary>
    /// Creates all fifteen lists and the one dictionary. Their order here differs from the field
    /// order but has no effect, because none depends on another.
    /// </summary>
    public RepositoryCoreModel()
    {
      bundles = new List<BundleCoreModel>();
      components = new List<ComponentCoreModel>();
      devices = new List<DeviceCoreModel>();
      pcInfos = new Dictionary<Guid, PcInfoCoreModel>();
      systems = new List<SystemCoreModel>();
      operatingSystems = new List<OperatingSystemCoreModel>();
      bundleOs = new List<BundleOsCoreModel>();
      languages = new List<LanguageCoreModel>();
      categories = new List<CategoryCoreModel>();
      luCategories = new List<LuCategoryCoreModel>();
      dependencySet = new List<DependencyCoreModel>();
      sysDependencySet = new List<SysDependencyCoreModel>();
      subComponentSet = new List<SubComponentCoreModel>();
      componentTypes = new List<ComponentTypeCoreModel>();
      updateFiles = new List<UpdateFileCoreModel>();
      invComponents = new List<InvComponentCoreModel>();
    }

    public List<ComponentTypeCoreModel> ComponentTypes
    {
      get { return componentTypes; }
    }

    public List<BundleOsCoreModel> BundleOs
    {
      get { return bundleOs; }
    }

    public List<LuCategoryCoreModel> LuCategories
    {
      get { return luCategories; }
    }

    public List<UpdateFileCoreModel> UpdateFiles
    {
      get { return updateFiles; }
    }

    public List<SubComponentCoreModel> SubComponentSet
    {
      get { return subComponentSet; }
    }

    public List<CategoryCoreModel> Categories
    {
      get { return categories; }
    }

    /// <summary>
    /// The only member with a setter. Assigning a new header replaces it but leaves all the
    /// collections untouched.
    /// </summary>
    public RepoHeaderCoreModel RepoHeader
    {
      get { return repoHeader; }
      set { repoHeader = value; }
    }

    public List<BundleCoreModel> Bundles
    {
      get { return bundles; }
    }

    public List<ComponentCoreModel> Components
    {
      get { return components; }
    }

    public List<DeviceCoreModel> Devices
    {
      get { return devices; }
    }

    public Dictionary<Guid, PcInfoCoreModel> PcInfos
    {
      get { return pcInfos; }
    }

    public List<SystemCoreModel> Systems
    {
      get { return systems; }
    }

    public List<SysDependencyCoreModel> SysDependencySet
    {
      get { return sysDependencySet; }
    }

    public List<InvComponentCoreModel> InvComponents
    {
      get { return invComponents; }
    }

    public List<OperatingSystemCoreModel> OperatingSystems
    {
      get { return operatingSystems; }
    }

    public List<LanguageCoreModel> Languages
    {
      get { return languages; }
    }

    public List<DependencyCoreModel> DependencySet
    {
      get { return dependencySet; }
    }
  }
}
