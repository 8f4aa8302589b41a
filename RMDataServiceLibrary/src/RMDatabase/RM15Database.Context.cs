/*
 * Exposes an Entity Framework object context over the RM15 entity model: each entity set can be
 * queried as a typed ObjectSet and can receive new entities through a matching AddTo method. All
 * three constructors name the same entity container and turn on lazy loading, so they differ only
 * in where the connection comes from. The ObjectSet properties are created on first read and
 * cached in private fields, while the AddTo methods go straight to ObjectContext.AddObject without
 * touching those fields. Entities added or changed through either path stay pending in this
 * context until SaveChanges is called on it.
 */
namespace RMDataServiceLibrary.RMDatabase {
    using global::System.Data.Objects;
    using global::System.Data.EntityClient;
    
    /// <summary>
    /// One instance tracks every entity it loads or receives, so queries and inserts that must be
    /// saved together have to go through the same instance, and it should be disposed when that
    /// unit of work ends.
    /// </summary>
    public class RM15DatabaseEntities : ObjectContext {
        /// <summary>
        /// Backing caches for the set properties below; each starts null, is filled by the first
        /// read of its property, and is then reused for the life of the context.
        /// </summary>
        private ObjectSet<BundleO> _BundleOS;
        private ObjectSet<Category> _Categories;
        private ObjectSet<ComponentType> _ComponentTypes;
        private ObjectSet<InventoryComponent> _InventoryComponents;
        private ObjectSet<Language> _Languages;
        private ObjectSet<LuCategory> _LuCategories;
        private ObjectSet<OperatingSystem> _OperatingSystems;
        private ObjectSet<Repository> _Repositories;
        /// <summary>
        /// Inside this namespace the bare name System binds to this entity type rather than to the
        /// root System namespace, which is why the using directives above must start with global::.
        /// </summary>
        private ObjectSet<System> _Systems;
        private ObjectSet<BundleBundleO> _BundleBundleOS;
        private ObjectSet<BundleComponent> _BundleComponent;
        private ObjectSet<ComponentOperatingSystem> _ComponentOperatingSystem;
        private ObjectSet<ComponentSystem> _ComponentSystem;
        private ObjectSet<OperatingSystemLanguage> _OperatingSystemLanguage;
        private ObjectSet<JobInputParam> _JobInputParams;
        private ObjectSet<JobLogEntry> _JobLogEntries;
        private ObjectSet<Job> _Jobs;
        private ObjectSet<BundleSystem> _BundleSystem;
        private ObjectSet<RepositoryRefreshInfo> _RepositoryRefreshInfoes;
        private ObjectSet<UpdateFile> _UpdateFiles;
        private ObjectSet<Bundle> _Bundles;
        private ObjectSet<Component> _Components;
        private ObjectSet<Dependency> _DependencySet;
        private ObjectSet<Device> _Devices;
        private ObjectSet<PciInfo> _PciInfoSet;
        private ObjectSet<ReservedData> _ReservedDatas;
        private ObjectSet<SysDependency> _SysDependencySet;
        private ObjectSet<JobFile> _JobFiles;
        private ObjectSet<SubComponent> _SubComponentSet;
        private ObjectSet<JobTaskResult> _JobTaskResults;
        private ObjectSet<LargeText> _LargeTextSet;
        private ObjectSet<CorruptObject> _CorruptObjectSet;
        private ObjectSet<RmDbVersion_Table> _RmDbVersion_Table;
        private ObjectSet<SupportFileSystems_Table> _SupportFileSystems_Table;
    
        /// <summary>
        /// The second base argument is the default container name, so every entity set name used
        /// below is looked up inside RM15DatabaseEntities; the first names a connection entry in
        /// the application configuration.
        /// </summary>
        public RM15DatabaseEntities()
            : base("name=RM15DatabaseEntities", "RM15DatabaseEntities")
        {
            // Navigation properties on entities from this context fetch related rows on first
            // access, which needs the context to still be undisposed at that moment; with this off
            // they stay unloaded unless loaded explicitly.
            ContextOptions.LazyLoadingEnabled = true;
        }

        /// <summary>
        /// Accepts either a full entity connection string, with metadata, provider and provider
        /// connection string parts, or a name= reference to a configuration entry.
        /// </summary>
        public RM15DatabaseEntities(string connectionString)
            : base(connectionString, "RM15DatabaseEntities")
        {
            ContextOptions.LazyLoadingEnabled = true;
        }

        /// <summary>
        /// Runs over a caller-built EntityConnection, whose metadata must describe the
        /// RM15DatabaseEntities container for the set names below to resolve.
        /// </summary>
        public RM15DatabaseEntities(EntityConnection connection)
            : base(connection, "RM15DatabaseEntities")
        {
            ContextOptions.LazyLoadingEnabled = true;
        }
        public ObjectSet<BundleO> BundleOS
        {
            get
            {
                // Only the first read creates the set; later reads return the same ObjectSet, so
                // repeated access in a loop costs no more than a field read.
                if ((_BundleOS == null))
                {
                    // The string is the entity set name in the container, not a table name;
                    // CreateObjectSet checks it against the model and the element type and fails
                    // if either does not match.
                    _BundleOS = CreateObjectSet<BundleO>("BundleOS");
                }
                return _BundleOS;
            }
        }
        public ObjectSet<Category> Categories
        {
            get
            {
                if ((_Categories == null))
                {
                    _Categories = CreateObjectSet<Category>("Categories");
                }
                return _Categories;
            }
        }
        public ObjectSet<ComponentType> ComponentTypes
        {
            get
            {
                if ((_ComponentTypes == null))
                {
                    _ComponentTypes = CreateObjectSet<ComponentType>("ComponentTypes");
                }
                return _ComponentTypes;
            }
        }
        public ObjectSet<InventoryComponent> InventoryComponents
        {
            get
            {
                if ((_InventoryComponents == null))
                {
                    _InventoryComponents = CreateObjectSet<InventoryComponent>("InventoryComponents");
                }
                return _InventoryComponents;
            }
        }
        public ObjectSet<Language> Languages
        {
            get
            {
                if ((_Languages == null))
                {
                    _Languages = CreateObjectSet<Language>("Languages");
                }
                return _Languages;
            }
        }
        public ObjectSet<LuCategory> LuCategories
        {
            get
            {
                if ((_LuCategories == null))
                {
                    _LuCategories = CreateObjectSet<LuCategory>("LuCategories");
                }
                return _LuCategories;
            }
        }
        public ObjectSet<OperatingSystem> OperatingSystems
        {
            get
            {
                if ((_OperatingSystems == null))
                {
                    _OperatingSystems = CreateObjectSet<OperatingSystem>("OperatingSystems");
                }
                return _OperatingSystems;
            }
        }
        public ObjectSet<Repository> Repositories
        {
            get
            {
                if ((_Repositories == null))
                {
                    _Repositories = CreateObjectSet<Repository>("Repositories");
                }
                return _Repositories;
            }
        }
        /// <summary>
        /// Queries built on this set, as on every set here, are deferred: no SQL runs until the
        /// result is enumerated, so a query composed while the context is open must also be
        /// enumerated before the context is disposed.
        /// </summary>
        public ObjectSet<System> Systems
        {
            get
            {
                if ((_Systems == null))
                {
                    _Systems = CreateObjectSet<System>("Systems");
                }
                return _Systems;
            }
        }
        public ObjectSet<BundleBundleO> BundleBundleOS
        {
            get
            {
                if ((_BundleBundleOS == null))
                {
                    _BundleBundleOS = CreateObjectSet<BundleBundleO>("BundleBundleOS");
                }
                return _BundleBundleOS;
            }
        }
        /// <summary>
        /// Here, as for ComponentOperatingSystem, ComponentSystem, OperatingSystemLanguage and
        /// BundleSystem, the set name is singular; the literal follows the model's spelling rather
        /// than a plural pattern, so a new set must copy the model name exactly.
        /// </summary>
        public ObjectSet<BundleComponent> BundleComponent
        {
            get
            {
                if ((_BundleComponent == null))
                {
                    _BundleComponent = CreateObjectSet<BundleComponent>("BundleComponent");
                }
                return _BundleComponent;
            }
        }
        public ObjectSet<ComponentOperatingSystem> ComponentOperatingSystem
        {
            get
            {
                if ((_ComponentOperatingSystem == null))
                {
                    _ComponentOperatingSystem = CreateObjectSet<ComponentOperatingSystem>("ComponentOperatingSystem");
                }
                return _ComponentOperatingSystem;
            }
        }
        public ObjectSet<ComponentSystem> ComponentSystem
        {
            get
            {
                if ((_ComponentSystem == null))
                {
                    _ComponentSystem = CreateObjectSet<ComponentSystem>("ComponentSystem");
                }
                return _ComponentSystem;
            }
        }
        public ObjectSet<OperatingSystemLanguage> OperatingSystemLanguage
        {
            get
            {
                if ((_OperatingSystemLanguage == null))
                {
                    _OperatingSystemLanguage = CreateObjectSet<OperatingSystemLanguage>("OperatingSystemLanguage");
                }
                return _OperatingSystemLanguage;
            }
        }
        public ObjectSet<JobInputParam> JobInputParams
        {
            get
            {
                if ((_JobInputParams == null))
                {
                    _JobInputParams = CreateObjectSet<JobInputParam>("JobInputParams");
                }
                return _JobInputParams;
            }
        }
        public ObjectSet<JobLogEntry> JobLogEntries
        {
            get
            {
                if ((_JobLogEntries == null))
                {
                    _JobLogEntries = CreateObjectSet<JobLogEntry>("JobLogEntries");
                }
                return _JobLogEntries;
            }
        }
        /// <summary>
        /// Entities returned from a query on this set are tracked by key, so querying the same Job
        /// twice in one context yields the same object, including any unsaved edits made to it.
        /// </summary>
        public ObjectSet<Job> Jobs
        {
            get
            {
                if ((_Jobs == null))
                {
                    _Jobs = CreateObjectSet<Job>("Jobs");
                }
                return _Jobs;
            }
        }
        public ObjectSet<BundleSystem> BundleSystem
        {
            get
            {
                if ((_BundleSystem == null))
                {
                    _BundleSystem = CreateObjectSet<BundleSystem>("BundleSystem");
                }
                return _BundleSystem;
            }
        }
        public ObjectSet<RepositoryRefreshInfo> RepositoryRefreshInfoes
        {
            get
            {
                if ((_RepositoryRefreshInfoes == null))
                {
                    _RepositoryRefreshInfoes = CreateObjectSet<RepositoryRefreshInfo>("RepositoryRefreshInfoes");
                }
                return _RepositoryRefreshInfoes;
            }
        }
        public ObjectSet<UpdateFile> UpdateFiles
        {
            get
            {
                if ((_UpdateFiles == null))
                {
                    _UpdateFiles = CreateObjectSet<UpdateFile>("UpdateFiles");
                }
                return _UpdateFiles;
            }
        }
        public ObjectSet<Bundle> Bundles
        {
            get
            {
                if ((_Bundles == null))
                {
                    _Bundles = CreateObjectSet<Bundle>("Bundles");
                }
                return _Bundles;
            }
        }
        public ObjectSet<Component> Components
        {
            get
            {
                if ((_Components == null))
                {
                    _Components = CreateObjectSet<Component>("Components");
                }
                return _Components;
            }
        }
        /// <summary>
        /// Property and set names end in Set here, as for PciInfoSet, SysDependencySet,
        /// SubComponentSet, LargeTextSet and CorruptObjectSet; callers must use these names as
        /// written.
        /// </summary>
        public ObjectSet<Dependency> DependencySet
        {
            get
            {
                if ((_DependencySet == null))
                {
                    _DependencySet = CreateObjectSet<Dependency>("DependencySet");
                }
                return _DependencySet;
            }
        }
        public ObjectSet<Device> Devices
        {
            get
            {
                if ((_Devices == null))
                {
                    _Devices = CreateObjectSet<Device>("Devices");
                }
                return _Devices;
            }
        }
        public ObjectSet<PciInfo> PciInfoSet
        {
            get
            {
                if ((_PciInfoSet == null))
                {
                    _PciInfoSet = CreateObjectSet<PciInfo>("PciInfoSet");
                }
                return _PciInfoSet;
            }
        }
        public ObjectSet<ReservedData> ReservedDatas
        {
            get
            {
                if ((_ReservedDatas == null))
                {
                    _ReservedDatas = CreateObjectSet<ReservedData>("ReservedDatas");
                }
                return _ReservedDatas;
            }
        }
        public ObjectSet<SysDependency> SysDependencySet
        {
            get
            {
                if ((_SysDependencySet == null))
                {
                    _SysDependencySet = CreateObjectSet<SysDependency>("SysDependencySet");
                }
                return _SysDependencySet;
            }
        }
        public ObjectSet<JobFile> JobFiles
        {
            get
            {
                if ((_JobFiles == null))
                {
                    _JobFiles = CreateObjectSet<JobFile>("JobFiles");
                }
                return _JobFiles;
            }
        }
        public ObjectSet<SubComponent> SubComponentSet
        {
            get
            {
                if ((_SubComponentSet == null))
                {
                    _SubComponentSet = CreateObjectSet<SubComponent>("SubComponentSet");
                }
                return _SubComponentSet;
            }
        }
        public ObjectSet<JobTaskResult> JobTaskResults
        {
            get
            {
                if ((_JobTaskResults == null))
                {
                    _JobTaskResults = CreateObjectSet<JobTaskResult>("JobTaskResults");
                }
                return _JobTaskResults;
            }
        }
        public ObjectSet<LargeText> LargeTextSet
        {
            get
            {
                if ((_LargeTextSet == null))
                {
                    _LargeTextSet = CreateObjectSet<LargeText>("LargeTextSet");
                }
                return _LargeTextSet;
            }
        }
        public ObjectSet<CorruptObject> CorruptObjectSet
        {
            get
            {
                if ((_CorruptObjectSet == null))
                {
                    _CorruptObjectSet = CreateObjectSet<CorruptObject>("CorruptObjectSet");
                }
                return _CorruptObjectSet;
            }
        }
        public ObjectSet<RmDbVersion_Table> RmDbVersion_Table
        {
            get
            {
                if ((_RmDbVersion_Table == null))
                {
                    _RmDbVersion_Table = CreateObjectSet<RmDbVersion_Table>("RmDbVersion_Table");
                }
                return _RmDbVersion_Table;
            }
        }
        /// <summary>
        /// Last cached set; a new entity set in the model needs its own field, a property of this
        /// shape and an AddTo method to be reachable in the same typed way.
        /// </summary>
        public ObjectSet<SupportFileSystems_Table> SupportFileSystems_Table
        {
            get
            {
                if ((_SupportFileSystems_Table == null))
                {
                    _SupportFileSystems_Table = CreateObjectSet<SupportFileSystems_Table>("SupportFileSystems_Table");
                }
                return _SupportFileSystems_Table;
            }
        }
        /// <summary>
        /// AddObject marks the entity Added in this context; no insert happens until SaveChanges,
        /// and this call neither creates nor fills the cached _BundleOS field.
        /// </summary>
        public void AddToBundleOS(BundleO bundleO)
        {
            // The set name is written again here, separately from the property above, so the two
            // literals must be kept identical by hand.
            base.AddObject("BundleOS", bundleO);
        }
        public void AddToCategories(Category category)
        {
            base.AddObject("Categories", category);
        }
        public void AddToComponentTypes(ComponentType componentType)
        {
            base.AddObject("ComponentTypes", componentType);
        }
        public void AddToInventoryComponents(InventoryComponent inventoryComponent)
        {
            base.AddObject("InventoryComponents", inventoryComponent);
        }
        public void AddToLanguages(Language language)
        {
            base.AddObject("Languages", language);
        }
        public void AddToLuCategories(LuCategory luCategory)
        {
            base.AddObject("LuCategories", luCategory);
        }
        public void AddToOperatingSystems(OperatingSystem operatingSystem)
        {
            base.AddObject("OperatingSystems", operatingSystem);
        }
        public void AddToRepositories(Repository repository)
        {
            base.AddObject("Repositories", repository);
        }
        public void AddToSystems(System system)
        {
            base.AddObject("Systems", system);
        }
        public void AddToBundleBundleOS(BundleBundleO bundleBundleO)
        {
            base.AddObject("BundleBundleOS", bundleBundleO);
        }
        public void AddToBundleComponent(BundleComponent bundleComponent)
        {
            base.AddObject("BundleComponent", bundleComponent);
        }
        public void AddToComponentOperatingSystem(ComponentOperatingSystem componentOperatingSystem)
        {
            base.AddObject("ComponentOperatingSystem", componentOperatingSystem);
        }
        public void AddToComponentSystem(ComponentSystem componentSystem)
        {
            base.AddObject("ComponentSystem", componentSystem);
        }
        public void AddToOperatingSystemLanguage(OperatingSystemLanguage operatingSystemLanguage)
        {
            base.AddObject("OperatingSystemLanguage", operatingSystemLanguage);
        }
        public void AddToJobInputParams(JobInputParam jobInputParam)
        {
            base.AddObject("JobInputParams", jobInputParam);
        }
        public void AddToJobLogEntries(JobLogEntry jobLogEntry)
        {
            base.AddObject("JobLogEntries", jobLogEntry);
        }
        /// <summary>
        /// Related entities reachable from the job through navigation properties that are not yet
        /// tracked are added along with it, so one call can queue a whole graph of new rows.
        /// </summary>
        public void AddToJobs(Job job)
        {
            base.AddObject("Jobs", job);
        }
        public void AddToBundleSystem(BundleSystem bundleSystem)
        {
            base.AddObject("BundleSystem", bundleSystem);
        }
        public void AddToRepositoryRefreshInfoes(RepositoryRefreshInfo repositoryRefreshInfo)
        {
            base.AddObject("RepositoryRefreshInfoes", repositoryRefreshInfo);
        }
        public void AddToUpdateFiles(UpdateFile updateFile)
        {
            base.AddObject("UpdateFiles", updateFile);
        }
        public void AddToBundles(Bundle bundle)
        {
            base.AddObject("Bundles", bundle);
        }
        public void AddToComponents(Component component)
        {
            base.AddObject("Components", component);
        }
        public void AddToDependencySet(Dependency dependency)
        {
            base.AddObject("DependencySet", dependency);
        }
        public void AddToDevices(Device device)
        {
            base.AddObject("Devices", device);
        }
        public void AddToPciInfoSet(PciInfo pciInfo)
        {
            base.AddObject("PciInfoSet", pciInfo);
        }
        public void AddToReservedDatas(ReservedData reservedData)
        {
            base.AddObject("ReservedDatas", reservedData);
        }
        public void AddToSysDependencySet(SysDependency sysDependency)
        {
            base.AddObject("SysDependencySet", sysDependency);
        }
        public void AddToJobFiles(JobFile jobFile)
        {
            base.AddObject("JobFiles", jobFile);
        }
        public void AddToSubComponentSet(SubComponent subComponent)
        {
            base.AddObject("SubComponentSet", subComponent);
        }
        public void AddToJobTaskResults(JobTaskResult jobTaskResult)
        {
            base.AddObject("JobTaskResults", jobTaskResult);
        }
        public void AddToLargeTextSet(LargeText largeText)
        {
            base.AddObject("LargeTextSet", largeText);
        }
        public void AddToCorruptObjectSet(CorruptObject corruptObject)
        {
            base.AddObject("CorruptObjectSet", corruptObject);
        }
        public void AddToRmDbVersion_Table(RmDbVersion_Table rmDbVersion_Table)
        {
            base.AddObject("RmDbVersion_Table", rmDbVersion_Table);
        }
        /// <summary>
        /// Each AddTo method does the same as calling AddObject on the matching ObjectSet property;
        /// either way the same context tracks the entity.
        /// </summary>
        public void AddToSupportFileSystems_Table(SupportFileSystems_Table supportFileSystems_Table)
        {
            base.AddObject("SupportFileSystems_Table", supportFileSystems_Table);
        }
    }
}
