/*
 * Holds an in-memory copy of repository data as plain lists and keyed lookups, filled and indexed
 * by code outside this class. The constructor only creates empty lists; every list is exposed by
 * reference, so callers add rows straight into the returned list, while each ILookup starts null
 * and is replaced whole through its setter. Two flags, false at construction and set only from
 * outside, sit beside the subcomponent and dependency data. Nothing here keeps a lookup in step
 * with its list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.RMDatabase
{
    /// <summary>
    /// In-memory tables and lookups of the repository data.
    /// </summary>
    class RMDatabaseTables
    {
        // Fields   
        private readonly List<BundleCoreModel> bundles;
        /// <summary>
        /// readonly fixes the list reference, not its contents; the getters return this same list,
        /// so an Add or Clear through a property changes the data every other holder sees.
        /// </summary>
        private readonly List<Component> altComponents;
        private readonly List<Bundle> altBundles;
        /// <summary>
        /// Lookup fields are not readonly and are never assigned in this class, so they read as
        /// null until a caller sets them; an ILookup cannot be added to, so refreshing one means
        /// assigning a new lookup.
        /// </summary>
        private ILookup<Guid, Guid> bundle2ComponentLookup;
        private ILookup<Guid, Guid> component2BundleLookup;        
        private readonly List<ComponentCoreModel> components;                        
        /// <summary>
        /// System here is the entity type visible from this namespace, which takes precedence over
        /// the System namespace brought in by the using directive above; the same holds for
        /// OperatingSystem.
        /// </summary>
        private readonly List<System> systems;
        private readonly List<System> bundlesystems;              
        private ILookup<Guid, System> systemLookup;
        private ILookup<Guid, System> bundlesystemLookup;      
        private readonly List<OperatingSystem> operatingSystems;
        private ILookup<Guid, OperatingSystem> osLookup;      
        private readonly List<Device> devices;
        private ILookup<Guid, Device> deviceLookup;
        private readonly List<Category> categories;
        private readonly List<LuCategory> luCategories;
        private readonly List<ComponentType> componentTypes;       
        private readonly List<PciInfo> pciInfos;
        /// <summary>
        /// One Guid key can map to several strings; indexing a key with no entries yields an empty
        /// sequence rather than null or an exception.
        /// </summary>
        private ILookup<Guid, string> pciInfoString;
        private ILookup<Guid, PciInfo> pciInfoLookup;
        private readonly List<SubComponent> subComponents;
        private ILookup<Guid, SubComponent> subComponentLookup;
        /// <summary>
        /// Paired with the subComponents list and its lookup; nothing in this class sets it, so it
        /// stays false until a caller marks it.
        /// </summary>
        private bool hasQueriedSubComponents;
        private readonly List<Dependency> dependencies;
        private ILookup<Guid, Dependency> dependencyLookup;
        private bool hasQueriedDependencies;
        private readonly List<SysDependency> sysDependencies;
        private ILookup<Guid, SysDependency> sysDependencyLookup;
        private readonly List<UpdateFile> updateFiles;
        /// <summary>
        /// Keyed by string rather than Guid, unlike every other lookup in the class.
        /// </summary>
        private ILookup<string, Device> categorydeviceLookup;
        // end of fields...

        // normal constructors
        public RMDatabaseTables()
        {
            // Creates every list empty so the list properties never return null; the lookups are
            // left null.
            bundles = new List<BundleCoreModel>();
            components = new List<ComponentCoreModel>();
            altBundles = new List<Bundle>();
            altComponents = new List<Component>();
            systems = new List<System>();
            bundlesystems = new List<System>();
            operatingSystems = new List<OperatingSystem>();
            devices = new List<Device>();
            categories = new List<Category>();
            luCategories = new List<LuCategory>();
            componentTypes = new List<ComponentType>();
            pciInfos = new List<PciInfo>();
            updateFiles = new List<UpdateFile>();
            subComponents = new List<SubComponent>();
            dependencies = new List<Dependency>();
            sysDependencies = new List<SysDependency>();
            hasQueriedDependencies = false;
            hasQueriedSubComponents = false;
        }

        // Property code for Alt Components and Bundles
        public List<Component> AltComponents
        {
            get { return altComponents; }
        }

        public List<Bundle> AltBundles
        {
            get { return altBundles; }
        }

        // Property code 
        public List<BundleCoreModel> Bundles
        {
            get { return bundles; }
        }

        public List<ComponentCoreModel> Components
        {
            get { return components; }          
        }

        public List<System> Systems
        {
            get { return systems;  }
        }

        public List<System> Bundlesystems
        {
            get { return bundlesystems;  }
        }

        public ILookup<Guid, System> SystemLookup
        {
            get { return systemLookup; }
            set { systemLookup = value; }
        }

        public ILookup<Guid, System> BundlesystemLookup
        {
            get { return bundlesystemLookup; }
            set { bundlesystemLookup = value; }
        }

        public List<OperatingSystem> OperatingSystems
        {
            get { return operatingSystems; }
        }

        public List<Device> Devices
        {
            get { return devices; }
        }

        public List<Category> Categories
        {
            get { return categories; }
        }

        public List<LuCategory> LuCategories
        {
            get { return luCategories; }
        }

        public List<ComponentType> ComponentTypes
        {
            get { return componentTypes; }
        }

       public List<PciInfo> PciInfos
       {
            get { return pciInfos; }
       }

       public ILookup<Guid, PciInfo> PciInfoLookup
       {
            get { return pciInfoLookup; }
            set { pciInfoLookup = value; }
       }

       public ILookup<Guid, string> PciInfoString
       {
           get { return pciInfoString; }
           set { pciInfoString = value; }
       }

       public List<UpdateFile> UpdateFiles
       {
            get { return updateFiles;  }
       }

        public ILookup<Guid, Device> DeviceLookup
        {
            get { return deviceLookup; }
            set { deviceLookup = value; }
        }
        
        public ILookup<Guid, OperatingSystem> OsLookup
        {
            get { return osLookup; }
            set { osLookup = value; }
        }

        /// <summary>
        /// Both key and element are Guids, so reading Bundle2ComponentLookup[id] returns Guid
        /// values, not entities; matching objects have to be found in the lists separately.
        /// </summary>
        public ILookup<Guid, Guid> Bundle2ComponentLookup
        {
            get { return bundle2ComponentLookup; }
            set { bundle2ComponentLookup = value; }
        }

        /// <summary>
        /// Nothing ties this to Bundle2ComponentLookup; each is set independently, so one can be
        /// replaced while the other still holds older data.
        /// </summary>
        public ILookup<Guid, Guid> Component2BundleLookup
        {
            get { return component2BundleLookup; }
            set { component2BundleLookup = value; }
        }

        public ILookup<string, Device> CategoryDeviceLookup
        {
            get { return categorydeviceLookup; }
            set { categorydeviceLookup = value; }
        }

        public List<SubComponent> SubComponents
        {
            get { return subComponents; }
        }

        public ILookup<Guid, SubComponent> SubComponentLookup
        {
            get { return subComponentLookup; }
            set { subComponentLookup = value; }
        }

        public List<Dependency> Dependencies
        {
            get { return dependencies; }
        }

        public ILookup<Guid, Dependency> DependencyLookup
        {
            get { return dependencyLookup; }
            set { dependencyLookup = value; }
        }

        public List<SysDependency> SysDependencies
        {
            get { return sysDependencies; }
        }

        public ILookup<Guid, SysDependency> SysDependencyLookup
        {
            get { return sysDependencyLookup; }
            set { sysDependencyLookup = value; }
        }

        public bool HasQueriedSubComponents
        {
            get { return hasQueriedSubComponents;  }
            set { hasQueriedSubComponents = value;  }
        }

        public bool HasQueriedDependencies
        {
            get { return hasQueriedDependencies; }
            set { hasQueriedDependencies = value;  }
        }

    }
}
