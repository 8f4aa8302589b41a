/*
 * Holds catalog repository tables in memory, one list per table, plus a string-to-Guid component
 * map and a list of corrupt objects. The constructor creates every collection empty except
 * ExistUpdateFiles, which stays null until a caller assigns it. The other properties are getters
 * that hand out the live collections. Callers fill and read them in place, and everyone holding
 * this object sees the same contents. The fields are readonly, so those collections can't be
 * swapped out.
 */
using System;
using System.Collections.Generic;
using System.Data.Objects.DataClasses;
using System.Linq.Expressions;

namespace RMDataServiceLibrary.RMDatabase
{
    public class RepositoryTables
    {
        /// <summary>
        /// Readonly only fixes which list each field points to; the list contents stay mutable
        /// through the public getters.
        /// </summary>
        private readonly List<Repository> repositories;
        private readonly List<Component> components;
        /// <summary>
        /// The one dictionary among the tables, exposed as DicComponents; with the default comparer
        /// its string keys are matched case-sensitively.
        /// </summary>
        private readonly Dictionary<string, Guid> dicComponents;
        private readonly List<LuCategory> luCategories;
        private readonly List<Category> categories;
        private readonly List<ComponentType> componentTypes;
        private readonly List<Device> devices;
        /// <summary>
        /// Qualified with RMDatabase so the name resolves to the table type rather than the System
        /// namespace; OperatingSystem is qualified so it isn't taken for System.OperatingSystem.
        /// </summary>
        private readonly List<RMDatabase.System> systems;
        private readonly List<RMDatabase.OperatingSystem> operatingSystems;
        private readonly List<Language> languages;
        private readonly List<Bundle> bundles;
        private readonly List<BundleComponent> bundleComponent;
        private readonly List<BundleO> bundleOs;
        private readonly List<BundleBundleO> bundleBundleOs;
        private readonly List<BundleSystem> bundleSystem;
        private readonly List<ComponentOperatingSystem> componentOperatingSystem;
        private readonly List<ComponentSystem> componentSystem;
        private readonly List<OperatingSystemLanguage> operatingSystemLanguages;
        private readonly List<PciInfo> pciInfos;
        private readonly List<Dependency> dependencies;
        private readonly List<SysDependency> sysDependencies;
        private readonly List<SubComponent> subComponentSet;
        private readonly List<InventoryComponent> invComponents;
        private readonly List<UpdateFile> updateFiles;
        private readonly List<LargeText> largeTextSet;
        private readonly List<CorruptObject> corruptObjects;
        /// <summary>
        /// Not readonly and not created in the constructor, so it is null until set through
        /// ExistUpdateFiles.
        /// </summary>
        private List<UpdateFile> existUpdateFiles;

        /// <summary>
        /// Check if there are some files alreay exist, which means some catalog db files downloaded already
        /// </summary>

        public List<UpdateFile> ExistUpdateFiles
        {
            get { return existUpdateFiles; }
            // Replaces the reference outright; the assigned list is stored as given and null is
            // accepted.
            set { existUpdateFiles = value; }
        }

        public List<CorruptObject> CorruptObjects
        {
            get { return corruptObjects; }
        }

        public bool HasCorruptedObjects
        {
            // Recomputed on each read from the live list, so it turns true as soon as anything is
            // added to CorruptObjects.
            get { return corruptObjects.Count > 0; }
        }

        public List<InventoryComponent> InvComponents
        {
            get { return invComponents; }
        }

        public Dictionary<string, Guid> DicComponents
        {
            get { return dicComponents; }
        }


        /// <summary>
        /// The property name is singular, while it returns the operatingSystemLanguages list.
        /// </summary>
        public List<OperatingSystemLanguage> OperatingSystemLanguage
        {
            get { return operatingSystemLanguages; }
        }

        /// <summary>
        /// Builds every table collection empty so callers can add rows straight away;
        /// existUpdateFiles is the only field left null.
        /// </summary>
        public RepositoryTables()
        {
            repositories = new List<Repository>();
            components = new List<Component>();
            dicComponents = new Dictionary<string, Guid>();
            luCategories = new List<LuCategory>();
            categories = new List<Category>();
            componentTypes = new List<ComponentType>();
            devices = new List<Device>();
            systems = new List<RMDatabase.System>();
            operatingSystems = new List<RMDatabase.OperatingSystem>();
            languages = new List<Language>();
            bundles = new List<Bundle>();
            bundleComponent = new List<BundleComponent>();
            bundleBundleOs = new List<BundleBundleO>();
            bundleOs = new List<BundleO>();
            componentOperatingSystem = new List<ComponentOperatingSystem>();
            componentSystem = new List<ComponentSystem>();
            operatingSystemLanguages = new List<OperatingSystemLanguage>();
            pciInfos = new List<PciInfo>();
            dependencies = new List<Dependency>();
            sysDependencies = new List<SysDependency>();
            subComponentSet = new List<SubComponent>();
            invComponents = new List<InventoryComponent>();
            bundleSystem = new List<BundleSystem>();
            updateFiles = new List<UpdateFile>();
            largeTextSet = new List<LargeText>();
            corruptObjects = new List<CorruptObject>();
          
        }

        /// <summary>
        /// Repository 
        /// </summary>
        public List<Repository> Repositories
        {
            // Returns the same list instance on every call, as do the other table getters below.
            get { return repositories; }

        }

        public List<Component> Components
        {
            get { return components; }
        }

        public List<LuCategory> LuCategories
        {
            get { return luCategories; }
        }

        public List<Category> Categories
        {
            get { return categories; }
        }
      
        public List<ComponentType> ComponentTypes
        {
            get { return componentTypes; }
        }


        public List<Device> Devices
        {
            get { return devices; }
        }

        public List<RMDatabase.System> Systems
        {
            get { return systems; }
        }

        public List<RMDatabase.OperatingSystem> OperatingSystems
        {
            get { return operatingSystems; }
        }

        public List<Language> Languages
        {
            get { return languages; }
        }

        public List<Bundle> Bundles
        {
            get { return bundles; }
        }

        public List<BundleComponent> BundleComponent
        {
            get { return bundleComponent; }
        }

        public List<BundleO> BundleOs
        {
            get { return bundleOs; }
        }

        public List<BundleBundleO> BundleBundleOs
        {
            get { return bundleBundleOs; }
        }

        public List<BundleSystem> BundleSystem
        {
            get { return bundleSystem; }
        }

        public List<ComponentOperatingSystem> ComponentOperatingSystem
        {
            get { return componentOperatingSystem; }
        }

        public List<ComponentSystem> ComponentSystem
        {
            get { return componentSystem; }
        }

        public List<PciInfo> PciInfos
        {
            get { return pciInfos; }
        }

        public List<Dependency> Dependencies
        {
            get { return dependencies; }
        }

        public List<SysDependency> SysDependencies
        {
            get { return sysDependencies; }
        }

        public List<SubComponent> SubComponentSet
        {
            get { return subComponentSet; }
        }

        public List<LargeText> LargeTextSet
        {
            get { return largeTextSet; }
        }

        /// <summary>
        /// Kept apart from ExistUpdateFiles: this list is created in the constructor and can't be
        /// replaced, while the other is assigned from outside.
        /// </summary>
        public List<UpdateFile> UpdateFiles
        {
            get { return updateFiles; }
        }
    }

}
