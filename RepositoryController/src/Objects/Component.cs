/*
 * Component presents one repository file through IComponent in one of two modes, and the mode is
 * fixed when the object is built. In service mode it is given a repository id, a component id and
 * service data. It answers from that data and from calls on Repository.dataServiceApi, and it also
 * builds a detached file-info DataRow copy of the data. In catalog mode it wraps a catalog DataRow
 * and reads named columns through GetDataRowProperty, turning missing values into empty strings.
 * The operating system, device and platform lists are filled through converter calls on first read
 * and emptied by DoInvalidate, so the next read loads them again. Repository must be set before
 * any member that reaches the data service is used.
 */
namespace RepositoryController.Objects
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;

    using Interfaces.Applications.Objects;

    using RMDataServiceLibrary.DataServiceAPIDataObjects;

    using RMDataServiceLibrary.RMDatabase;

    using Utilities.BRIVOVO;

    using Converters = RMDataServiceLibrary.DataServiceAPI;

    public class Component : DataRowWrapper, IComponent
    {
        /// <summary>
        /// Lets a Component be passed wherever a DataRow is expected; a null component converts to
        /// a null row rather than throwing.
        /// </summary>
        public static implicit operator DataRow(Component component)
        {
            DataRow toReturn = null;
            if (component != null)
            {
                toReturn = component.GetDataRow();
            }

            return toReturn;
        }

        /// <summary>
        /// Two components are equal only when they are the same instance, so two wrappers of the
        /// same file or the same service id count as different keys; null is never equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return !ReferenceEquals(null, obj) && ReferenceEquals(this, obj);
        }

        /// <summary>
        /// Agrees with Equals: true only for the same instance or when both sides are null, so the
        /// operator never calls Equals and never reads any data.
        /// </summary>
        public static bool operator ==(Component a, Component b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }

            return false;
        }

        public static bool operator !=(Component a, Component b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Hashes by componentApiId, which agrees with reference equality because one instance
        /// always has one ID. Components built from a DataRow have no componentApiId, so they all
        /// share one hash code.
        /// </summary>
        public override int GetHashCode()
        {
            return this.componentApiId.GetHashCode();
        }

        /// <summary>
        /// Column names that form the primary key of the file-info table, for callers that key
        /// tables of these rows.
        /// </summary>
        public static readonly string[] PrimaryKeys = BRIVOVOTableRelations.strArrFileInfoPrimaryKeyColumnNames;

        /// <summary>
        /// Repository the service data belongs to, passed with the component's id to every
        /// GetComponent and converter call; only the service constructor sets it.
        /// </summary>
        private readonly Guid repositoryApiId;

        private readonly Guid componentApiId;

        /// <summary>
        /// Mode switch read by nearly every getter. It is true only after the service constructor,
        /// and it is readonly, so a component never changes mode; when false, getters read catalog
        /// row columns instead of service data.
        /// </summary>
        private readonly bool repoIdSet;

        private DataTable dataTable;

        /// <summary>
        /// In service mode this is the row built by CreateDataRow; in catalog mode it is the same
        /// row passed to the constructor, so GetDataRow returns it directly.
        /// </summary>
        private DataRow dataRow;

        /// <summary>
        /// Service data for the component. Service-mode getters call GetComponent only when this is
        /// null and then keep the result for later reads.
        /// </summary>
        private ComponentApiData componentApiData;

        /// <summary>
        /// The collection properties hand these lists out read-only, while the Associate methods
        /// add to them directly and DoInvalidate empties them.
        /// </summary>
        private List<IOperatingSystem> m_lstOperatingSystems;

        private List<IDevice> m_lstDevices;

        private List<IPlatform> m_lstPlatforms;

        private List<IBundle> m_lstBundles;

        public Component()
        {
            this.Init();
        }

        /// <summary>
        /// The only constructor that sets repoIdSet, so every service branch in the getters depends
        /// on a component built here.
        /// </summary>
        public Component(Guid repositoryId, Guid componentId, ComponentApiData _componentApiData)
        {
            this.repositoryApiId = repositoryId;
            this.componentApiId = componentId;
            this.repoIdSet = true;
            // componentApiData must be assigned before CreateDataRow, which reads it field by
            // field; a null argument would fail there.
            this.componentApiData = _componentApiData;
            this.CreateDataRow();
            this.m_lstOperatingSystems = new List<IOperatingSystem>();
            this.m_lstDevices = new List<IDevice>();
            this.m_lstPlatforms = new List<IPlatform>();
            this.m_lstBundles = new List<IBundle>();
        }

        /// <summary>
        /// Catalog mode: the row goes both to the base wrapper, which GetDataRowProperty reads, and
        /// into this.dataRow.
        /// </summary>
        public Component(DataRow drFileInfoTableRow)
            : base(drFileInfoTableRow)
        {
            this.dataTable = BRIVOVOTableRelations.CreateFileInfoTable();
            this.dataRow = drFileInfoTableRow;
            this.Init();
        }

        /// <summary>
        /// Shared by the two catalog constructors; without it the collection getters and the
        /// Associate methods would fail on null lists.
        /// </summary>
        private void Init()
        {
            this.m_lstOperatingSystems = new List<IOperatingSystem>();
            this.m_lstDevices = new List<IDevice>();
            this.m_lstPlatforms = new List<IPlatform>();
            this.m_lstBundles = new List<IBundle>();
        }

        /// <summary>
        /// Rebuilt on every read: the list is cleared, bundles are fetched for this component's ID,
        /// and each one is wrapped with this component's Repository. Because of the clear, bundles
        /// added through AssociateBundle are dropped on the next read. In catalog mode the query
        /// uses the MD5-derived ID.
        /// </summary>
        public ICollection<IBundle> Bundles
        {
            get
            {
                this.m_lstBundles.Clear();
                List<BundleApiData> bundlesApi = this.Repository.dataServiceApi.GetBundles(new List<Guid> { this.ID }, this.repositoryApiId);

                foreach (BundleApiData bundleApiData in bundlesApi)
                {
                    Repository.BundleImpl temp = new Repository.BundleImpl(this.repositoryApiId, bundleApiData.Id, bundleApiData);
                    temp.Repository = this.Repository;
                    this.m_lstBundles.Add(temp);
                }

                return this.m_lstBundles.AsReadOnly();
            }
        }

        /// <summary>
        /// The row built from service data, or else the catalog row this wrapper was given.
        /// </summary>
        public DataRow GetDataRow()
        {
            return this.dataRow ?? base.GetDataRow();
        }

        /// <summary>
        /// Removes only from the cached list and sends nothing to the data service, so the next
        /// read of Bundles brings back the service's set. Returns false when no equal bundle was in
        /// the list.
        /// </summary>
        public bool DisassociateBundle(IBundle bundleToRemove)
        {
            return this.m_lstBundles.Remove(bundleToRemove);
        }

        /// <summary>
        /// Adds the bundle only if the list holds no equal one and returns whether it did; the
        /// change stays in memory.
        /// </summary>
        public bool AssociateBundle(IBundle bundleObject)
        {
            var ret = false;
            if (!this.m_lstBundles.Contains(bundleObject))
            {
                this.m_lstBundles.Add(bundleObject);
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Loads from the service only when the cached list is empty and the service data lists at
        /// least one OS id. If AssociateOperatingSystem adds an entry before the first read, the
        /// service's operating systems are not loaded; in catalog mode only associated entries are
        /// returned.
        /// </summary>
        public ICollection<IOperatingSystem> OperatingSystems
        {
            get
            {
                if (this.repoIdSet)
                {
                    if (this.componentApiData == null)
                    {
                        this.componentApiData = this.Repository.dataServiceApi.GetComponent(this.repositoryApiId, this.componentApiId);
                    }

                    if (this.m_lstOperatingSystems.Count == 0 && this.componentApiData.OsIds.Count > 0)
                    {
                        this.LoadOperatingSystems();
                    }
                }
              
                return this.m_lstOperatingSystems.AsReadOnly();
            }
        }

        /// <summary>
        /// The duplicate check uses each element's Equals. For OperatingSystemData that compares
        /// OSCode and Vendor, so a second entry with the same code and vendor is rejected and false
        /// is returned.
        /// </summary>
        public bool AssociateOperatingSystem(IOperatingSystem osObject)
        {
            var added = false;

            if (!this.m_lstOperatingSystems.Contains(osObject))
            {
                this.m_lstOperatingSystems.Add(osObject);
                added = true;
            }

            return added;
        }

        /// <summary>
        /// Follows the same lazy rule as OperatingSystems, keyed on DeviceIds: an empty list plus
        /// at least one id triggers LoadDevices; otherwise the cached or associated devices are
        /// returned as they are.
        /// </summary>
        public ICollection<IDevice> Devices
        {
            get
            {
                if (this.repoIdSet)
                {
                    if (this.componentApiData == null)
                    {
                        this.componentApiData = this.Repository.dataServiceApi.GetComponent(this.repositoryApiId, this.componentApiId);
                    }

                    if (this.m_lstDevices.Count == 0 && this.componentApiData.DeviceIds.Count > 0)
                    {
                        this.LoadDevices();
                    }
                }

                return this.m_lstDevices.AsReadOnly();
            }
        }

        /// <summary>
        /// Device equality compares ID, which comes from the device's ComponentId or its
        /// DeviceGenID column, so two devices with the same id count as one here.
        /// </summary>
        public bool AssociateDevice(IDevice deviceObject)
        {
            var isAdded = false;

            if (!this.m_lstDevices.Contains(deviceObject))
            {
                this.m_lstDevices.Add(deviceObject);
                isAdded = true;
            }

            return isAdded;
        }

        /// <summary>
        /// Follows the same lazy rule, keyed on PlatformIds.
        /// </summary>
        public ICollection<IPlatform> Platforms
        {
            get
            {
                if (this.repoIdSet)
                {
                    if (this.componentApiData == null)
                    {
                        this.componentApiData = this.Repository.dataServiceApi.GetComponent(this.repositoryApiId, this.componentApiId);
                    }

                    if (this.m_lstPlatforms.Count == 0 && this.componentApiData.PlatformIds.Count > 0)
                    {
                        this.LoadPlatforms();
                    }
                }

                return this.m_lstPlatforms.AsReadOnly();
            }
        }

        /// <summary>
        /// Appends without clearing, so it is called only on an empty list, as the Platforms getter
        /// does. Platforms are fetched by repository id and the component's service id, and each is
        /// tagged with the component's ReleaseID.
        /// </summary>
        private void LoadPlatforms()
        {
            if ((this.componentApiData.PlatformIds == null) || (this.componentApiData.PlatformIds.Count <= 0))
            {
                return;
            }

            var platforms = Converters.ConvertPlatform2CoreModel.GetComponentPlatforms(this.repositoryApiId, this.componentApiData.Id);

            foreach (PlatformApiData platform in platforms)
            {
                this.m_lstPlatforms.Add(new Platform(platform, this.componentApiData.ReleaseID));
            }
        }

        /// <summary>
        /// Works like LoadPlatforms: it returns at once when there are no OS ids; otherwise it
        /// wraps each fetched OS in OperatingSystemData, whose row takes this component's
        /// ReleaseID.
        /// </summary>
        private void LoadOperatingSystems()
        {
            if ((this.componentApiData.OsIds == null) || (this.componentApiData.OsIds.Count <= 0))
            {
                return;
            }

            var operatingSystems = Converters.ConvertOperatingSystem2CoreModel.GetComponentOperatingSystems(this.repositoryApiId, this.componentApiData.Id);

            foreach (OperatingSystemApiData operatingSystem in operatingSystems)
            {
                this.m_lstOperatingSystems.Add(new OperatingSystemData(operatingSystem, this.componentApiData.ReleaseID));
            }
        }

        /// <summary>
        /// Unlike the other loaders, it gives each Device this component's Repository, which
        /// Device.PCIInfo needs to query the database cache. It appends, so it is meant to run only
        /// while the device list is empty.
        /// </summary>
        internal void LoadDevices()
        {
            if ((this.componentApiData.DeviceIds == null) || (this.componentApiData.DeviceIds.Count <= 0))
            {
                return;
            }

            var devices = Converters.ConvertDevice2CoreModel.GetComponentDevices(this.repositoryApiId, this.componentApiData.Id);

            foreach (DeviceApiData device in devices)
            {
                Device newDevice = new Device(device, this.componentApiData.ReleaseID);
                newDevice.Repository = this.Repository;
                this.m_lstDevices.Add(newDevice);
            }
        }

        public bool AssociatePlatform(IPlatform platformObject)
        {
            var isAdded = false;

            if (!this.m_lstPlatforms.Contains(platformObject))
            {
                this.m_lstPlatforms.Add(platformObject);
                isAdded = true;
            }

            return isAdded;
        }

        /// <summary>
        /// In service mode this reads PackageType, the same field as the PackageType property, but
        /// replaces null with an empty string; in catalog mode it reads the FileTypeCode column.
        /// </summary>
        public string FileTypeCode
        {
            get
            {
                if (this.repoIdSet)
                {
                    if (this.componentApiData == null)
                    {
                        this.componentApiData = this.Repository.dataServiceApi.GetComponent(this.repositoryApiId, this.componentApiId);
                    }

                    return this.componentApiData.PackageType ?? string.Empty;
                }
                else
                {
                    return this.GetDataRowProperty("FileTypeCode") ?? string.Empty;
                }
            }
        }

        /// <summary>
        /// Like most service-mode getters, this returns the service value unchanged, which may be
        /// null; only the catalog branch substitutes an empty string.
        /// </summary>
        public string ShortName
        {
            get
            {
                if (this.repoIdSet)
                {
                    if (this.componentApiData == null)
                    {
                        this.componentApiData = this.Repository.dataServiceApi.GetComponent(this.repositoryApiId, this.componentApiId);
                    }

                    return this.componentApiData.Name;
                }
                else
                {
                    return this.GetDataRowProperty("ShortName") ?? string.Empty;
                }
            }
        }

        public string FileName
        {
            get
            {
                if (this.repoIdSet)
                {
                    if (this.componentApiData == null)
                    {
                        this.componentApiData = this.Repository.dataServiceApi.GetComponent(this.repositoryApiId, this.componentApiId);
                    }

                    return this.componentApiData.FileName;
                }
                else
                {
                    return this.GetDataRowProperty("FileName") ?? string.Empty;
                }
            }
        }

        public string Description
        {
            get
            {
                if (this.repoIdSet)
                {
                    if (this.componentApiData == null)
                    {
                        this.componentApiData = this.Repository.dataServiceApi.GetComponent(this.repositoryApiId, this.componentApiId);
                    }

                    return this.componentApiData.Description;
                }
                else
                {
                    return this.GetDataRowProperty("BriefDescription") ?? string.Empty;
                }
            }
        }

        public string Urgency
        {
            get
            {
                if (this.repoIdSet)
                {
                    if (this.componentApiData == null)
                    {
                        this.componentApiData = this.Repository.dataServiceApi.GetComponent(this.repositoryApiId, this.componentApiId);
                    }

                    return this.componentApiData.Criticality;
                }
                else
                {
                    return this.GetDataRowProperty("UrgencyDescription") ?? string.Empty;
                }
            }
        }

        public string UpdateType
        {
            get
            {
                if (this.repoIdSet)
                {
                    if (this.componentApiData == null)
                    {
                        this.componentApiData = this.Repository.dataServiceApi.GetComponent(this.repositoryApiId, this.componentApiId);
                    }

                    return this.componentApiData.Type;
                }
                else
                {
                    return this.GetDataRowProperty("ProjectTypeDescription") ?? string.Empty;
                }
            }
        }

        public string UpdateTypeCode
        {
            get
            {
                if (this.repoIdSet)
                {
                    if (this.componentApiData == null)
                    {
                        this.componentApiData = this.Repository.dataServiceApi.GetComponent(this.repositoryApiId, this.componentApiId);
                    }

                    return this.componentApiData.TypeCode;
                }
                else
                {
                    return this.GetDataRowProperty("TypeCode") ?? string.Empty;
                }
            }
        }

        public string Category
        {
            get
            {
                if (this.repoIdSet)
                {
                    if (this.componentApiData == null)
                    {
                        this.componentApiData = this.Repository.dataServiceApi.GetComponent(this.repositoryApiId, this.componentApiId);
                    }

                    return this.componentApiData.SubCode;
                }
                else
                {
                    return this.GetDataRowProperty("CategoryName") ?? string.Empty;
                }
            }
        }

        public string CategoryDescription
        {
            get
            {
                if (this.repoIdSet)
                {
                    if (this.componentApiData == null)
                    {
                        this.componentApiData = this.Repository.dataServiceApi.GetComponent(this.repositoryApiId, this.componentApiId);
                    }

                    return this.componentApiData.SubCodeDisplay;
                }
                else
                {
                    return this.GetDataRowProperty("PluginDescription") ?? string.Empty;
                }
            }
        }

        /// <summary>
        /// Reads the same source as FileTypeCode, except that in service mode a null PackageType
        /// comes back as null.
        /// </summary>
        public string PackageType
        {
            get
            {
                if (this.repoIdSet)
                {
                    if (this.componentApiData == null)
                    {
                        this.componentApiData = this.Repository.dataServiceApi.GetComponent(this.repositoryApiId, this.componentApiId);
                    }

                    return this.componentApiData.PackageType;
                }

                return this.GetDataRowProperty("FileTypeCode") ?? string.Empty;
            }
        }

        public string Version
        {
            get
            {
                if (this.repoIdSet)
                {
                    if (this.componentApiData == null)
                    {
                        this.componentApiData = this.Repository.dataServiceApi.GetComponent(this.repositoryApiId, this.componentApiId);
                    }

                    return this.componentApiData.VendorVersion;
                }

                return this.GetDataRowProperty("VendorVersion") ?? string.Empty;
            }
        }

        public string TorritixVersion
        {
            get
            {
                if (this.repoIdSet)
                {
                    if (this.componentApiData == null)
                    {
                        this.componentApiData = this.Repository.dataServiceApi.GetComponent(this.repositoryApiId, this.componentApiId);
                    }

                    return this.componentApiData.TorritixVersion;
                }

                return this.GetDataRowProperty("TorritixVersion") ?? string.Empty;
            }
        }

        /// <summary>
        /// Service mode formats CreationDate with the exporter's DateTimeToString; catalog mode
        /// returns the ExternalPromoDate column text as stored.
        /// </summary>
        public string Date
        {
            get
            {
                if (this.repoIdSet)
                {
                    if (this.componentApiData == null)
                    {
                        this.componentApiData = this.Repository.dataServiceApi.GetComponent(this.repositoryApiId, this.componentApiId);
                    }

                    return RMDataServiceLibrary.CatalogParser.Export.ExporterUtilities.DateTimeToString(this.componentApiData.CreationDate);
                }

                return this.GetDataRowProperty("ExternalPromoDate") ?? string.Empty;
            }
        }

        public string MD5Hash
        {
            get
            {
                if (this.repoIdSet)
                {
                    if (this.componentApiData == null)
                    {
                        this.componentApiData = this.Repository.dataServiceApi.GetComponent(this.repositoryApiId, this.componentApiId);
                    }

                    return this.componentApiData.Md5Hash;
                }

                return this.GetDataRowProperty("MD5Hash") ?? string.Empty;
            }
        }

        /// <summary>
        /// The getter asks the data service for the repository record on every read, so the value
        /// is never cached. The setter always writes the row column, even in service mode, where
        /// the getter does not read it.
        /// </summary>
        public string BaseLocation
        {
            get
            {
                if (this.repoIdSet)
                {
                    return this.Repository.dataServiceApi.GetRepository(this.repositoryApiId).Baselocation;
                }
                else
                {
                    return this.GetDataRowProperty("BaseLocation") ?? string.Empty;
                }
            }

            set
            {
                this.SetDataRowProperty("BaseLocation", value ?? string.Empty);
            }
        }

        public string SubFileLibDir
        {
            get
            {
                // Returns the directory part of the service path: a Path of drivers\net\a.exe
                // yields drivers\net, and a bare file name yields an empty string. It relies on
                // componentApiData being set, as the service constructor ensures.
                if (this.repoIdSet)
                {
                    return Path.GetDirectoryName(this.componentApiData.Path);
                }
                else
                {
                    return this.GetDataRowProperty("SubFileLibDir") ?? string.Empty;
                }
            }

            // In repository mode a non-null value moves the component through the data service to
            // value combined with its file name. Otherwise the value reaches the row, where null is
            // stored as empty.
            set
            {
                if (this.repoIdSet && value != null)
                {
                    string path = Path.Combine(value, this.componentApiData.FileName);
                    this.Repository.dataServiceApi.ChangeComponentPath(this.componentApiId, path);
                }
                else
                {
                    this.SetDataRowProperty("SubFileLibDir", value ?? string.Empty);
                }
            }
        }

        public string FullPath
        {
            get
            {
                if (this.repoIdSet)
                {
                    // Joins the repository's BaseLocation with the stored relative path;
                    // Path.Combine returns the stored path alone if it is rooted.
                    return Path.Combine(this.Repository.BaseLocation, this.componentApiData.Path);
                }
                else
                {
                    // Catalog mode needs a BaseLocation value and returns empty without one; the
                    // parts are then joined by hand.
                    var baseLocation = this.GetDataRowProperty("BaseLocation");

                    if (baseLocation == null)
                    {
                        return string.Empty;
                    }

                    var subFileLibDir = this.GetDataRowProperty("SubFileLibDir") ?? string.Empty;
                    // On Windows, BaseLocation C:\Repo, SubFileLibDir drivers/net and FileName
                    // a.exe give C:\Repo\drivers\net\a.exe; with an empty SubFileLibDir the result
                    // is C:\Repo\a.exe.
                    subFileLibDir = subFileLibDir.Replace('/', Path.DirectorySeparatorChar);
                    if (subFileLibDir.Length > 0)
                    {
                        return baseLocation + Path.DirectorySeparatorChar + subFileLibDir + Path.DirectorySeparatorChar + this.FileName;
                    }
                    else
                    {
                        return baseLocation + Path.DirectorySeparatorChar + this.FileName;
                    }
                }
            }
        }

        /// <summary>
        /// This value also goes into the catalog-mode SupportLink and into each operating system,
        /// platform and device loaded for the component.
        /// </summary>
        public string ReleaseID
        {
            get
            {
                if (this.repoIdSet)
                {
                    if (this.componentApiData == null)
                    {
                        this.componentApiData = this.Repository.dataServiceApi.GetComponent(this.repositoryApiId, this.componentApiId);
                    }

                    return this.componentApiData.ReleaseID;
                }
                else
                {
                    return this.GetDataRowProperty("ReleaseID") ?? string.Empty;
                }
            }
        }

        /// <summary>
        /// The data service id. A component read from a catalog has none; it is known by its file
        /// name, the key of the file table, so its id is the Guid of that name's MD5 hash.
        /// </summary>
        public Guid ID
        {
            get
            {
                if (!this.repoIdSet)
                {
                    using (var md5 = global::System.Security.Cryptography.MD5.Create())
                    {
                        // MD5 yields exactly the 16 bytes a Guid needs. The hash is recomputed on
                        // each read, so two instances wrapping the same file name get equal IDs
                        // even though Equals treats them as different.
                        return new Guid(md5.ComputeHash(global::System.Text.Encoding.UTF8.GetBytes(this.FileName)));
                    }
                }

                return this.componentApiId;
            }
        }

        public string SupportLink
        {
            get
            {
                if (this.repoIdSet)
                {
                    if (this.componentApiData == null)
                    {
                        this.componentApiData = this.Repository.dataServiceApi.GetComponent(this.repositoryApiId, this.componentApiId);
                    }

                    return this.componentApiData.SupportLink;
                }

                // In catalog mode the link is a fixed string with ReleaseID inserted as a query
                // value; service mode returns the stored link.
                return "http://support.vendor.example/support/downloads/format.aspx?releaseid=" + this.ReleaseID + "&amp;c=us&amp;l=en&amp;s=gen&amp;cs";
            }
        }

        public string SubCode
        {
            get
            {
                if (this.repoIdSet)
                {
                    if (this.componentApiData == null)
                    {
                        this.componentApiData = this.Repository.dataServiceApi.GetComponent(this.repositoryApiId, this.componentApiId);
                    }

                    return this.componentApiData.SubCode;
                }
                else
                {
                    return this.GetDataRowProperty("SubCode") ?? string.Empty;
                }
            }
        }

        public string SubCodeDisplay
        {
            get
            {
                if (this.repoIdSet)
                {
                    if (this.componentApiData == null)
                    {
                        this.componentApiData = this.Repository.dataServiceApi.GetComponent(this.repositoryApiId, this.componentApiId);
                    }

                    return this.componentApiData.SubCodeDisplay;
                }
                else
                {
                    return this.GetDataRowProperty("LibraryName") ?? string.Empty;
                }
            }
        }

        /// <summary>
        /// Catalog mode has no size and always reports 0. The setter changes only the held service
        /// data in memory and does nothing when none is held, so it never reaches the row or the
        /// service.
        /// </summary>
        public long Size
        {
            get
            {
                if (this.repoIdSet)
                {
                    if (this.componentApiData == null)
                    {
                        this.componentApiData = this.Repository.dataServiceApi.GetComponent(this.repositoryApiId, this.componentApiId);
                    }

                    return this.componentApiData.Size;
                }
                else
                {
                    return 0;
                }
            }

            set {
                if (this.componentApiData != null)
                {
                    this.componentApiData.Size = value;
                }
            }
        }

        /// <summary>
        /// Empties all four cached lists. The three lazy lists refill on their next read when the
        /// service data lists ids, and Bundles is rebuilt on every read anyway. The held
        /// componentApiData is kept, so the scalar properties still return the old values.
        /// </summary>
        protected override void DoInvalidate()
        {
            this.m_lstOperatingSystems.Clear();
            this.m_lstPlatforms.Clear();
            this.m_lstDevices.Clear();
            this.m_lstBundles.Clear();
        }

        /// <summary>
        /// Builds the row from a fresh file-info table without adding it to that table, so the row
        /// stays detached and each component has its own table. Columns with no service source get
        /// empty strings, and all three urgency columns receive the same Criticality value.
        /// </summary>
        private void CreateDataRow()
        {
            var dt = BRIVOVOTableRelations.CreateFileInfoTable();
            this.dataRow = dt.NewRow();
            this.dataRow["FileName"] = this.componentApiData.FileName;
            this.dataRow["ReleaseID"] = this.componentApiData.ReleaseID;
            this.dataRow["SubFilelibDir"] = this.componentApiData.SubDir;
            this.dataRow["FileTypeCode"] = this.componentApiData.PackageType;
            this.dataRow["MD5Hash"] = this.componentApiData.Md5Hash;
            this.dataRow["VendorVersion"] = this.componentApiData.VendorVersion;
            this.dataRow["TorritixVersion"] = this.componentApiData.TorritixVersion;
            this.dataRow["TypeCode"] = this.componentApiData.TypeCode;
            this.dataRow["ProjectTypeDescription"] = this.componentApiData.Type;
            this.dataRow["Urgency"] = this.componentApiData.Criticality;
            this.dataRow["UrgencyDescription"] = this.componentApiData.Criticality;
            this.dataRow["UrgencyDefinition"] = this.componentApiData.Criticality;
            this.dataRow["BriefDescription"] = this.componentApiData.Description;
            this.dataRow["CategoryName"] = this.componentApiData.Category;
            this.dataRow["PluginDescription"] = string.Empty;
            this.dataRow["SubCode"] = this.componentApiData.SubCode;
            this.dataRow["LibraryName"] = string.Empty;
            // Receives the raw CreationDate value, whereas the Date property formats it as text.
            this.dataRow["ExternalPromoDate"] = this.componentApiData.CreationDate;
            this.dataRow["ShortName"] = this.componentApiData.Name;
            this.dataRow["HasSystems"] = string.Empty;
            this.dataRow["HasOSes"] = string.Empty;
        }
    }
}
