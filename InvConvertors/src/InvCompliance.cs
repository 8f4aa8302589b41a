/*
 * Matches an inventory XML document of systems and their devices against the components of a
 * source repository, and keeps a static list of the updates that apply to each system. It then
 * either builds a new repository with one bundle per system and OS type, or merges the updates
 * into an existing repository. A device is matched by component ID or by PCI identifiers, filtered
 * by package type against the system's OS vendor, then by supported platforms and operating
 * systems. Unless a baseline is requested, a match counts only when the component's vendorVersion
 * is newer than the installed version. All state is static and reset by CreateCompliantUpdates, so
 * concurrent runs would share it. Progress goes from 0 to 50 during matching and from 50 towards
 * 100 while the output repository is built.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RollingLog;
using RepositoryController;
using RepositoryController.Objects;
using RMDataServiceLibrary.DataServiceAPI;
using RMDataServiceLibrary.RMDatabase.Modify;
using RMDataServiceLibrary.RMDatabase.Read;
using RMDataServiceLibrary.RMDataStructure;
using Utilities.BRIVOVO;

namespace InvConvertors
{
    /// <summary>
    /// Every member is static, so results and progress from one run stay readable through the
    /// properties until the next call to CreateCompliantUpdates resets them.
    /// </summary>
    public static class InvCompliance
    {
        #region variables
        /// <summary>
        /// Holds CompliantUpdates entries, each with a system ID, model, component DataRow and
        /// device identifiers. The two AddComponentusing methods and RemoveUpdateFromList change it
        /// during matching, and ConvertToRepo or AddtoExistingRepository read it afterwards.
        /// </summary>
        static ArrayList compliantUpdates = new ArrayList();
        /// <summary>
        /// Created once when the type is first used. It supplies CreateEmptyRepository for the
        /// new-repository path and DiffComponentsByHashCode for the merge path.
        /// </summary>
        static IController controller = RepositoryControllerFactory.CreateController();
        /// <summary>
        /// Number of System elements in the inventory most recently passed to
        /// CreateCompliantUpdates.
        /// </summary>
        private static int m_TotalSystems = 0;
        /// <summary>
        /// Target repository for the merge path. It must be assigned by the caller before
        /// CreateCompliantUpdates runs with SetUseExistingRepository set, because nothing in this
        /// class assigns it.
        /// </summary>
        public static IRepository InputRepository;
        /// <summary>
        /// Rebuilt at the end of ValidateAndUpdateBundles from the bundles that survive validation.
        /// It is filled only on the merge path.
        /// </summary>
        public static List<System.Guid> NewBundleIds = new List<System.Guid>();
        /// <summary>
        /// Cleared at the start of AddtoExistingRepository and filled with the ID of each component
        /// newly imported into the target repository.
        /// </summary>
        public static List<System.Guid> NewComponentIds = new List<System.Guid>();
        /// <summary>
        /// Each entry is a two-element array holding a host name and a reason. Only systems dropped
        /// for missing inventory are recorded here. Dropped devices go to the trace log instead.
        /// </summary>
        public static List<string[]> HostErrorlist = new List<string[]>();
        /// <summary>
        /// Progress as a percentage despite its name. The matching loop sets it from 0 to 50 and
        /// the output step sets it from 50 upward.
        /// </summary>
        private static int m_currentSystem = 0;
        /// <summary>
        /// Status line overwritten at each step so a caller can poll it while a run is in progress.
        /// </summary>
        private static string m_rollingText = string.Empty;
        /// <summary>
        /// Summary built only by AddtoExistingRepository. It stays empty when nothing new was added
        /// or when the new-repository path ran.
        /// </summary>
        private static string strReportText = string.Empty;
        /// <summary>
        /// When true, both output paths skip every update whose FileTypeCode is not the Windows
        /// code, compared case-insensitively. The skipped updates still stay in the update list.
        /// </summary>
        public static bool OnlyWindowsBundles = false;
        /// <summary>
        /// Selects the output step: true merges into InputRepository, false builds a new
        /// repository.
        /// </summary>
        public static bool SetUseExistingRepository = false;
        #endregion

        # region Methods to be called by data service code
        /// <summary>
        /// Set once near the start of CreateCompliantUpdates, before any system is processed.
        /// </summary>
        public static int TotalSystems
        {
            get
            {
                return m_TotalSystems;
            }
        }

        /// <summary>
        /// Exposes the progress percentage. For example, with 4 systems the value is 37 after the
        /// third system, because 3 / 4 * 50 = 37.5 is truncated.
        /// </summary>
        public static int CurrentSystem
        {
            get
            {
                return m_currentSystem;
            }
        }

        /// <summary>
        /// Exposes the last status message written by matching or by either output step.
        /// </summary>
        public static string RollingText
        {
            get
            {
                return m_rollingText;
            }
        }

        /// <summary>
        /// Exposes the merge summary. An empty string means no summary was produced.
        /// </summary>
        public static string ResultText
        {
            get
            {
                return strReportText;
            }
        }

        /// <summary>
        /// Returns null when either input is null, when any exception is thrown, or when the merge
        /// path fails. Otherwise it returns the new repository or InputRepository.
        /// strBundleNameHeader prefixes every bundle name. strRepoName and strRepoDesc are used
        /// only when a new repository is built. UseBaseline adds every matching component
        /// regardless of version.
        /// </summary>
        public static IRepository CreateCompliantUpdates(XDocument invXml, IRepository sourceRepository, string strBundleNameHeader,
            string strRepoName, string strRepoDesc, bool UseBaseline)
        {
            try
            {
                // This check runs before the lists are cleared, so a call with null arguments
                // leaves the previous run's results in place.
                if (invXml == null || sourceRepository == null)
                {
                    return null;
                }
                // Both lists are cleared at the start of each call, so results from an earlier
                // inventory never mix with this one.
                compliantUpdates.Clear();
                HostErrorlist.Clear();
                // Descendants finds System elements at any depth. The query is lazy and is
                // enumerated again by each Count() call in the loop.
                IEnumerable<XElement> systemNodes = invXml.Descendants("System");
                // A repository that is not a Repository causes an InvalidCastException, which the
                // catch below turns into a null result.
                Repository srcRepository = (Repository)sourceRepository;
                m_TotalSystems = systemNodes.Count();
                m_currentSystem = 0;
                int count = 0;

                foreach (var systemNode in systemNodes)
                {
                    // count is the number of systems already finished, so the first system reports
                    // "0 / N".
                    m_rollingText = string.Format("Processing updates for System: {0} / {1}", count, systemNodes.Count());
                    // hostName is used only for error and trace text and is empty when the Name
                    // attribute is missing.
                    string hostName = (systemNode.Attribute("Name") == null) ? string.Empty : systemNode.Attribute("Name").Value;
                    // A system without a systemID, without a Model, or without any Device
                    // descendant is recorded in HostErrorlist and skipped. Progress still advances
                    // so the bar stays consistent.
                    if (systemNode.Attribute("systemID") == null || systemNode.Attribute("Model") == null ||
                        systemNode.Descendants("Device").Count() == 0)
                    {
                        HostErrorlist.Add(new string[] { hostName, "No inventory available" });
                        RollingTrace.TraceWarning(string.Format("{0}: Dropping system as no systemID of model or device found", hostName));
                        count++;
                        // Progress is scaled to 0–50 for this phase. For example, 1 of 2 systems
                        // done gives (1 / 2) * 50 = 25.
                        m_currentSystem = (int)((Convert.ToDouble(count) / Convert.ToDouble(systemNodes.Count())) * 50);
                        continue;
                    }

                    // systemID is compared with platform BiosID values below, and model is carried
                    // into each update for bundle naming.
                    string systemID = systemNode.Attribute("systemID").Value;
                    string strModel = systemNode.Attribute("Model").Value;

                    // Only the first OperatingSystem element under the system is used, even if
                    // there are several.
                    XElement osNode = (systemNode.Descendants("OperatingSystem").Count() > 0) ? systemNode.Descendants("OperatingSystem").ElementAt(0) : null;
                    string fileTypeCode = string.Empty;
                    // fileTypeCode becomes the Windows code when osVendor is "microsoft" in any
                    // case, and the Linux code for any other vendor. It stays empty when there is
                    // no OS node or no osVendor attribute, and the package-type filters below then
                    // let every package type through.
                    if (osNode != null && (null != osNode.Attribute("osVendor")))
                    {
                        if (osNode.Attribute("osVendor").Value.ToLower() == "microsoft")
                        {
                            fileTypeCode = BRIVOVOComponents.EnterpriseWindows;
                        }
                        else
                        {
                            fileTypeCode = BRIVOVOComponents.EnterpriseLinux;
                        }
                    }

                    // Each device is matched by componentID when that attribute is present,
                    // otherwise by its PCI identifiers. A device with neither attribute is passed
                    // over without a trace message.
                    foreach (var deviceNode in systemNode.Descendants("Device"))
                    {
                        // A Device without an Application child element, or without a version or
                        // component type on it, is dropped.
                        if (deviceNode.Element("Application") == null || deviceNode.Element("Application").Attribute("version") == null ||
                        deviceNode.Element("Application").Attribute("componentType") == null)
                        {
                            // The device is dropped only from matching. The rest of the system's
                            // devices are still processed.
                            RollingTrace.TraceWarning(string.Format("{0}: Dropping a device as no version or component type found", hostName));
                        }
                        else
                        {
                            string curVersion = deviceNode.Element("Application").Attribute("version").Value;
                            string componentType = deviceNode.Element("Application").Attribute("componentType").Value;

                            // componentID takes precedence, so when both componentID and deviceID
                            // are present, the PCI attributes are never read.
                            if (deviceNode.Attribute("componentID") != null)
                            {
                                string componentID = deviceNode.Attribute("componentID").Value;
                                // Selects source components that have a device whose ID equals
                                // componentID and whose UpdateTypeCode equals the inventoried
                                // componentType, both compared case-sensitively. On a Windows
                                // system, Linux packages are excluded. On a Linux system, Windows
                                // packages are excluded. With no known OS, no package type is
                                // excluded.
                                var compList = from component in srcRepository.Components
                                               where (from device in ((Component)component).Devices
                                                      where device.ID == componentID
                                                      select device).Count() > 0 && ((Component)component).UpdateTypeCode == componentType && ((fileTypeCode == BRIVOVOComponents.EnterpriseWindows) ?
                                                        ((Component)component).PackageType != BRIVOVOComponents.EnterpriseLinux :
                                                        ((fileTypeCode == BRIVOVOComponents.EnterpriseLinux) ? ((Component)component).PackageType != BRIVOVOComponents.EnterpriseWindows : true))
                                               select component;
                                // Each component passes up to three checks in order: supported
                                // platforms, supported operating systems, and a fallback when it
                                // declares neither. An OS mismatch removes an entry that a
                                // platform match has just added.
                                foreach (var component in compList)
                                {
                                    // The DataRow form of the component is what gets stored in the
                                    // update list and read for version, hash and type comparisons.
                                    DataRow dr = ((Component)component).GetDataRow();
                                    // When a component lists platforms, one of them must have a
                                    // BiosID equal to the systemID, ignoring case. Otherwise
                                    // continue skips the OS and fallback checks for this
                                    // component.
                                    if (((Component)component).Platforms.Count > 0)
                                    {
                                        var matchingSystems = from platform in component.Platforms 
                                                              where platform.BiosID.ToLowerInvariant() == systemID.ToLowerInvariant()
                                                              select platform;
                                        if (matchingSystems.Count() > 0)
                                        {
                                            // With UseBaseline set, any matching component is
                                            // added. Otherwise it is added only when
                                            // VersionStringCompareTo returns a positive value for
                                            // the component's vendorVersion against the installed
                                            // curVersion.
                                            if (UseBaseline)
                                            {
                                                AddComponentusingCompId(systemID, strModel, dr, componentID);
                                            }
                                            else if (VersioningUtilities.VersionStringCompareTo(dr["vendorVersion"].ToString(), curVersion) > 0)
                                            {
                                                AddComponentusingCompId(systemID, strModel, dr, componentID);
                                            }
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                    // When the system's OS node lacks osVendor, majorVersion or
                                    // minorVersion, this block neither adds nor removes anything,
                                    // so a platform-based addition stays.
                                    if (((Component)component).OperatingSystems.Count > 0)
                                    {
                                        if (null != osNode && null != osNode.Attribute("osVendor") && null != osNode.Attribute("majorVersion") && null != osNode.Attribute("minorVersion"))
                                        {
                                            // An absent osArch and the value "x86" both map to
                                            // "none", and any other value is lowercased. For
                                            // example, "X64" becomes "x64", while "x86" becomes
                                            // "none".
                                            string osArch = (osNode.Attribute("osArch") != null && osNode.Attribute("osArch").Value != "x86") ? osNode.Attribute("osArch").Value.ToLower() : "none";
                                            // Builds "major.minor" from the two attributes. For
                                            // example, majorVersion "6" and minorVersion "3" give
                                            // "6.3", which must equal a supported OS Version,
                                            // ignoring case.
                                            string osVersion = osNode.Attribute("majorVersion").Value.ToLower() + "." + osNode.Attribute("minorVersion").Value.ToLower();
                                            var matchingOSes = from supportedOS in ((Component)component).OperatingSystems
                                                               where
                                                                    supportedOS.Architecture.ToLower() == osArch &&
                                                                    supportedOS.Vendor.ToLower() == osNode.Attribute("osVendor").Value.ToLower() &&
                                                                    supportedOS.Version.ToLower() == osVersion.ToLower()
                                                               select supportedOS;
                                            // A supported OS entry must match architecture, vendor
                                            // and version together. Matching only one or two of
                                            // them is not enough.
                                            if (matchingOSes.Count() > 0)
                                            {
                                                if (UseBaseline)
                                                {
                                                    AddComponentusingCompId(systemID, strModel, dr, componentID);
                                                }
                                                else if (VersioningUtilities.VersionStringCompareTo(dr["vendorVersion"].ToString(), curVersion) > 0)
                                                {
                                                    AddComponentusingCompId(systemID, strModel, dr, componentID);
                                                }
                                            }
                                            else
                                            {
                                                // The component supports operating systems but not
                                                // this one, so any entry already recorded for it on
                                                // this system is withdrawn.
                                                RemoveUpdateFromList(systemID, dr);
                                            }
                                        }
                                    }
                                    else if (componentType.ToLower() == "bios" && ((Component)component).Platforms.Count <= 0)
                                    {
                                        RollingTrace.TraceWarning("BIOS component found with no Supported systems node: " + dr["FileName"]);
                                        continue;
                                    }
                                    // The component restricts neither platform nor OS, so only the
                                    // baseline or version rule decides whether it is added.
                                    if (((Component)component).Platforms.Count <= 0 && ((Component)component).OperatingSystems.Count <= 0)
                                    {
                                        // not being checked, adding always
                                        if (UseBaseline)
                                        {
                                            AddComponentusingCompId(systemID, strModel, dr, componentID);
                                        }
                                        else if (VersioningUtilities.VersionStringCompareTo(dr["vendorVersion"].ToString(), curVersion) > 0)
                                        {
                                            AddComponentusingCompId(systemID, strModel, dr, componentID);
                                        }
                                    }

                                }
                            }
                            else if (deviceNode.Attribute("deviceID") != null)
                            {
                                // All four PCI identifiers are needed. When any is missing,
                                // continue moves on to the next device of the same system.
                                if (deviceNode.Attribute("vendorID") == null || deviceNode.Attribute("subVendorID") == null ||
                                    deviceNode.Attribute("subDeviceID") == null)
                                {
                                    RollingTrace.TraceWarning(string.Format("{0}: Dropping device as no vendorID or subvendorID or subdeviceID found", hostName));
                                    continue;
                                }
                                else
                                {
                                    // The identifiers are uppercased here and each PCIInfo field
                                    // is uppercased before comparison, so PCI matching ignores
                                    // case.
                                    string vendorID = deviceNode.Attribute("vendorID").Value.ToUpper();
                                    string deviceID = deviceNode.Attribute("deviceID").Value.ToUpper();
                                    string subVendorID = deviceNode.Attribute("subVendorID").Value.ToUpper();
                                    string subdeviceID = deviceNode.Attribute("subDeviceID").Value.ToUpper();

                                    // Collects each matching component once. The Contains check
                                    // stops duplicates when several devices or PCIInfo entries of
                                    // one component match.
                                    List<IComponent> lstComponent = new List<IComponent>();

                                    // Every device of every source component is scanned, so the
                                    // cost grows with the repository size times the number of
                                    // inventoried PCI devices.
                                    foreach (var component in srcRepository.Components)
                                    {
                                        foreach (var device in ((Component)component).Devices)
                                        {
                                            foreach (var pciInfo in device.PCIInfo)
                                            {
                                                if (!string.IsNullOrEmpty(pciInfo))
                                                {
                                                    string[] arrPCIInfo = pciInfo.Split(' ');
                                                    // Each PCIInfo entry is split on single spaces and
                                                    // read as device, vendor, subdevice and subvendor,
                                                    // in that order. An empty subdevice or subvendor
                                                    // field acts as a wildcard. An entry with fewer than
                                                    // four fields is malformed and matches nothing.
                                                    if (arrPCIInfo.Length >= 4 && arrPCIInfo[0].ToUpper() == deviceID && arrPCIInfo[1].ToUpper() == vendorID)
                                                    {
                                                        // For example, an entry "0A1B 10DE  " splits into
                                                        // "0A1B", "10DE", "" and "", and matches any
                                                        // subdevice and subvendor for that device and vendor
                                                        // pair.
                                                        if (string.IsNullOrEmpty(arrPCIInfo[2]) || arrPCIInfo[2].ToUpper() == subdeviceID)
                                                        {
                                                            if (string.IsNullOrEmpty(arrPCIInfo[3]) || arrPCIInfo[3].ToUpper() == subVendorID)
                                                            {
                                                                // filter out components with OS type different from the inventoried system
                                                                if (((fileTypeCode == BRIVOVOComponents.EnterpriseWindows) ?
                                                                    ((Component)component).PackageType != BRIVOVOComponents.EnterpriseLinux :
                                                                    ((fileTypeCode == BRIVOVOComponents.EnterpriseLinux) ? ((Component)component).PackageType != BRIVOVOComponents.EnterpriseWindows
                                                                                                                     : true)) && !lstComponent.Contains(component))
                                                                    lstComponent.Add(component);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // The second pass applies the component-type, platform, OS and
                                    // version rules to the PCI matches collected above.
                                    foreach (var component in lstComponent)
                                    {
                                        // filter on componentType
                                        DataRow dr = ((Component)component).GetDataRow();
                                        // Here the type is taken from the row's TypeCode and
                                        // compared ignoring case. The componentID path instead
                                        // compares UpdateTypeCode case-sensitively.
                                        if (dr["TypeCode"].ToString().ToUpper() == componentType.ToUpper())
                                        {
                                            // As in the componentID path, a component that lists
                                            // platforms must include this system, or continue
                                            // skips the remaining checks for it.
                                            if (((Component)component).Platforms.Count > 0)
                                            {
                                                // Unlike the componentID path, BiosID is compared
                                                // with systemID exactly, including case.
                                                var matchingSystems = from platform in component.Platforms where platform.BiosID == systemID select platform;
                                                if (matchingSystems.Count() > 0)
                                                {
                                                    if (UseBaseline)
                                                    {
                                                        AddComponentusingDevId(systemID, strModel, dr, deviceID, vendorID, subdeviceID, subVendorID);
                                                    }
                                                    else if (VersioningUtilities.VersionStringCompareTo(dr["vendorVersion"].ToString(), curVersion) > 0)
                                                    {
                                                        AddComponentusingDevId(systemID, strModel, dr, deviceID, vendorID, subdeviceID, subVendorID);
                                                    }
                                                }
                                                else
                                                {
                                                    continue;
                                                }
                                            }
                                            // When the OS node lacks osVendor, majorVersion or
                                            // minorVersion, this block makes no change, as in the
                                            // componentID path.
                                            if (((Component)component).OperatingSystems.Count > 0)
                                            {
                                                if (null != osNode && null != osNode.Attribute("osVendor")
                                                    && null != osNode.Attribute("majorVersion") && null != osNode.Attribute("minorVersion"))
                                                {
                                                    // On this path the osArch value is used without
                                                    // lowercasing and defaults to "x86" when absent. It
                                                    // is compared with the lowercased Architecture, so
                                                    // it matches only a value that is already lower
                                                    // case.
                                                    string osArch = (osNode.Attribute("osArch") != null) ? osNode.Attribute("osArch").Value : "x86";
                                                    string osVersion = osNode.Attribute("majorVersion").Value.ToLower() + "." + osNode.Attribute("minorVersion").Value.ToLower();
                                                    var matchingOSes = from supportedOS in ((Component)component).OperatingSystems
                                                                       where
                                                                      supportedOS.Architecture.ToLower() == osArch &&
                                                                      supportedOS.Vendor.ToLower() == osNode.Attribute("osVendor").Value.ToLower() &&
                                                                      supportedOS.Version.ToLower() == osVersion.ToLower()
                                                                       select supportedOS;
                                                    // A match on architecture, vendor and version adds
                                                    // the update under the baseline or version rule. A
                                                    // mismatch withdraws it for this system.
                                                    if (matchingOSes.Count() > 0)
                                                    {
                                                        if (UseBaseline)
                                                        {
                                                            AddComponentusingDevId(systemID, strModel, dr, deviceID, vendorID, subdeviceID, subVendorID);
                                                        }
                                                        else if (VersioningUtilities.VersionStringCompareTo(dr["vendorVersion"].ToString(), curVersion) > 0)
                                                        {
                                                            AddComponentusingDevId(systemID, strModel, dr, deviceID, vendorID, subdeviceID, subVendorID);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Withdraws any entry for this row on this system,
                                                        // including one the platform check has just added.
                                                        RemoveUpdateFromList(systemID, dr);
                                                    }
                                                }
                                            }
                                            // The fallback for components without platform or OS
                                            // restrictions. Unlike the componentID path, there is
                                            // no BIOS exclusion before it.
                                            if (((Component)component).Platforms.Count <= 0 && ((Component)component).OperatingSystems.Count <= 0)
                                            {
                                                if (UseBaseline)
                                                {
                                                    AddComponentusingDevId(systemID, strModel, dr, deviceID, vendorID, subdeviceID, subVendorID);
                                                }
                                                else if (VersioningUtilities.VersionStringCompareTo(dr["vendorVersion"].ToString(), curVersion) > 0)
                                                {
                                                    AddComponentusingDevId(systemID, strModel, dr, deviceID, vendorID, subdeviceID, subVendorID);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Progress advances once per system after all its devices, using the same 0–50
                    // scale as for dropped systems.
                    count++;
                    m_currentSystem = (int)((Convert.ToDouble(count) / Convert.ToDouble(systemNodes.Count())) * 50);
                }

                // Merge path: the result is InputRepository when AddtoExistingRepository succeeds
                // and null otherwise. strRepoName and strRepoDesc are not used on this path.
                if (SetUseExistingRepository)
                {
                    if (AddtoExistingRepository(InputRepository, sourceRepository, strBundleNameHeader))
                    {
                        return InputRepository;
                    }
                    else
                    {
                        return null;
                    }
                }

                // New-repository path: builds a fresh repository from the update list, importing
                // components from the source repository.
                return ConvertToRepo((Repository)sourceRepository, strBundleNameHeader, strRepoName, strRepoDesc);
            }
            catch (Exception ex)
            {
                // Any failure in matching or output ends up here. The lists keep whatever partial
                // content they had when the exception was thrown.
                RollingTrace.TraceError("Exception getting compliant updates: " + ex.Message);
                RollingTrace.TraceError("Exception detail: " + ex.InnerException);
                return null;
            }
        }

        /// <summary>
        /// This records one update per system and file hash. A different file for the same system,
        /// componentID, type and file type replaces the existing entry only if its vendorVersion is
        /// higher. When the vendorVersions are equal, it replaces the entry only if its
        /// TorritixVersion is higher. Otherwise the new file is discarded, so at most one winner
        /// remains per slot.
        /// </summary>
        private static void AddComponentusingCompId(string sysID, string strModel, DataRow newComponent, string componentID)
        {
            // A null row is ignored, leaving the list unchanged.
            if (newComponent == null) return;
            // The hash lookup runs on a snapshot copy, while the slot scan below reads and removes
            // from the live list.
            List<CompliantUpdates> clist = compliantUpdates.Cast<CompliantUpdates>().ToList();
            var updates = from update in clist
                          where update.component["MD5Hash"].ToString().ToLower() == newComponent["MD5Hash"].ToString().ToLower()
                          && update.sysID == sysID
                          select update;
            // When a file with the same MD5 hash, compared ignoring case, is already recorded for
            // this system, the call does nothing. This makes repeated additions of the same file
            // harmless.
            if (updates.Count() == 0)
            {                
                // The slot scan looks for an entry for the same file under a different hash, which
                // competes with the new file.
                for (int i = 0; i < compliantUpdates.Count; i++)
                {
                    CompliantUpdates tmpCompUpdate = (CompliantUpdates)compliantUpdates[i];
                    DataRow curComponent = tmpCompUpdate.component;
                    // The slot is keyed by system, componentID (stored in PCIDevid), TypeCode
                    // ignoring case, and FileTypeCode exactly.
                    if (tmpCompUpdate.sysID == sysID &&
                        tmpCompUpdate.PCIDevid == componentID &&
                        curComponent["TypeCode"].ToString().ToUpper() == newComponent["TypeCode"].ToString().ToUpper() &&
                        curComponent["FileTypeCode"].ToString() == newComponent["FileTypeCode"].ToString())
                    {
                        // A higher vendorVersion in the new file removes the old entry, and the
                        // scan continues so the new file is added after the loop.
                        if (VersioningUtilities.VersionStringCompareTo (newComponent["vendorVersion"].ToString(), curComponent["vendorVersion"].ToString()) > 0)
                        {
                            // Removing the older entry makes room, and the new one is appended
                            // when the loop ends.
                            compliantUpdates.Remove(tmpCompUpdate);
                        }
                        else if (VersioningUtilities.VersionStringCompareTo(newComponent["vendorVersion"].ToString(), curComponent["vendorVersion"].ToString()) == 0)
                        {
                            // With equal vendorVersions, TorritixVersion decides. The new file
                            // wins only when its value is strictly higher.
                            if (VersioningUtilities.VersionStringCompareTo(newComponent["TorritixVersion"].ToString(), curComponent["TorritixVersion"].ToString()) > 0)
                            {
                                compliantUpdates.Remove(tmpCompUpdate);
                            }
                            else
                            {
                                // When the versions are equal and the TorritixVersion is not
                                // higher, the entry already present wins.
                                return;
                            }
                        }
                        else
                        {
                            // A lower vendorVersion means the existing entry wins and the new file
                            // is discarded.
                            return;
                        }
                    }
                }

                // Reached only when no slot entry beat the new file.
                CompliantUpdates compUpdate = new CompliantUpdates();
                compUpdate.sysID = sysID;
                compUpdate.model = strModel;
                compUpdate.component = newComponent;
                // PCIDevid holds the componentID on this path. The PCI vendor and subsystem fields
                // stay unset.
                compUpdate.PCIDevid = componentID;
                compliantUpdates.Add(compUpdate);
            }
        }

        /// <summary>
        /// Applies the same replacement rules as AddComponentusingCompId, but the slot is keyed by
        /// all four PCI identifiers. For example, if the recorded file and the new file have equal
        /// vendorVersion and equal TorritixVersion, the recorded file is kept and the call returns
        /// without adding.
        /// </summary>
        private static void AddComponentusingDevId(string sysID, string strModel, DataRow newComponent, string deviceID, string vendorID, string subdeviceID, string subvendorID)
        {
            if (newComponent == null) return;
            // Snapshot used only for the duplicate-hash lookup, as in the componentID variant.
            List<CompliantUpdates> clist = compliantUpdates.Cast<CompliantUpdates>().ToList();
            var updates = from update in clist
                          where update.component["MD5Hash"].ToString().ToLower() == newComponent["MD5Hash"].ToString().ToLower()
                          && update.sysID == sysID
                          select update;
            // The same file, by MD5 hash ignoring case, already recorded for this system means
            // nothing changes.
            if (updates.Count() == 0)
            {
                for (int i = 0; i < compliantUpdates.Count; i++)
                {
                    CompliantUpdates tmpCompUpdate = (CompliantUpdates)compliantUpdates[i];
                    DataRow curComponent = tmpCompUpdate.component;
                    // Every PCI identifier must match exactly. Since the caller uppercases them,
                    // stored values and new values compare consistently.
                    if (tmpCompUpdate.sysID == sysID &&
                        tmpCompUpdate.PCIDevid == deviceID &&
                        tmpCompUpdate.PCIVendorID == vendorID &&
                        tmpCompUpdate.PCISubDeviceID == subdeviceID &&
                        tmpCompUpdate.PCISubVendorID == subvendorID &&
                        curComponent["TypeCode"].ToString().ToUpper() == newComponent["TypeCode"].ToString().ToUpper() &&
                        curComponent["FileTypeCode"].ToString() == newComponent["FileTypeCode"].ToString())
                    {
                        if (VersioningUtilities.VersionStringCompareTo(newComponent["vendorVersion"].ToString(), curComponent["vendorVersion"].ToString()) > 0)
                        {
                            // The new file has a higher vendorVersion, so the recorded one is
                            // dropped and the scan goes on.
                            compliantUpdates.Remove(tmpCompUpdate);
                        }
                        else if (VersioningUtilities.VersionStringCompareTo(newComponent["vendorVersion"].ToString(), curComponent["vendorVersion"].ToString()) == 0)
                        {
                            if (VersioningUtilities.VersionStringCompareTo(newComponent["TorritixVersion"].ToString(), curComponent["TorritixVersion"].ToString()) > 0)
                            {
                                compliantUpdates.Remove(tmpCompUpdate);
                            }
                            else
                            {
                                return;
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                }

                // The new file is recorded with all four PCI identifiers so later slot checks can
                // find it.
                CompliantUpdates compUpdate = new CompliantUpdates();
                compUpdate.sysID = sysID;
                compUpdate.model = strModel;
                compUpdate.component = newComponent;
                // PCIDevid carries the PCI device ID here, whereas the componentID path stores a
                // component ID in the same field.
                compUpdate.PCIDevid = deviceID;
                compUpdate.PCIVendorID = vendorID;
                compUpdate.PCISubVendorID = subvendorID;
                compUpdate.PCISubDeviceID = subdeviceID;
                compliantUpdates.Add(compUpdate);
            }
        }

        /// <summary>
        /// Withdraws a component from one system's updates when its supported operating systems
        /// exclude that system's OS.
        /// </summary>
        private static void RemoveUpdateFromList(string sysID, DataRow existingComponent)
        {
            // A null row matches nothing, so the method returns without change.
            if (existingComponent == null) return;
            // Entries for other systems that hold the same row stay in the list.
            for (int i = 0; i < compliantUpdates.Count; i++)
            {
                CompliantUpdates tmpCompUpdate = (CompliantUpdates)compliantUpdates[i];
                DataRow curComponent = tmpCompUpdate.component;
                // DataRow does not overload ==, so this is a reference comparison with the stored
                // row object.
                if (curComponent == existingComponent && tmpCompUpdate.sysID == sysID)
                {
                    compliantUpdates.RemoveAt(i);
                }
            }
        }

        // converts the compliant updates to a new repository with bundles and components
        private static IRepository ConvertToRepo(Repository sourceRepsitory, string strBundleHeader, string strRepoName, string strRepoDesc)
        {
            // The repository object is created by the controller through the ref argument and is
            // only named and described here.
            IRepository repository = null;
            controller.CreateEmptyRepository(ref repository, strRepoName, false);
            repository.Description = strRepoDesc;
            int bundleCount = 0;
            string fileType;
            IBundle tmpBundle;
            string sysModel;

            // Each update is placed into a bundle for its system and OS type. Its component is
            // imported once and shared by every bundle that needs it.
            foreach (CompliantUpdates compliantUpdate in compliantUpdates)
            {
                m_rollingText = string.Format("Processing update ({0}/{1}) ...", bundleCount, compliantUpdates.Count);
                // Skipped updates advance neither bundleCount nor the progress value.
                if (OnlyWindowsBundles && !compliantUpdate.component["FileTypeCode"].ToString().ToUpperInvariant().Equals(BRIVOVOComponents.EnterpriseWindows.ToUpperInvariant()))
                {
                    continue;
                }
                // fileType is uppercased before it is compared with the component and bundle type
                // constants below.
                fileType = compliantUpdate.component["FileTypeCode"].ToString().ToUpperInvariant();
                tmpBundle = null;
                sysModel = string.Empty;
                // sysModel is the second space-separated word of the model, or the whole model
                // when there is no space. It is used only for the "unknown" test when naming. For
                // example, "Rack unknown" gives "unknown".
                if (!string.IsNullOrEmpty(compliantUpdate.model) && compliantUpdate.model.Contains(" "))
                {
                    sysModel = compliantUpdate.model.Split(' ')[1]; // for remote access controllers, the name is 'remote access controller 6'
                }
                else 
                {
                    sysModel = compliantUpdate.model;
                }
                // strbundleType stays empty for file types that are neither Windows nor Linux.
                string strbundleType = string.Empty;
                if (fileType == BRIVOVOComponents.EnterpriseWindows)
                {
                    strbundleType = BRIVOVOBundles.WindowsBundle;
                }
                else if (fileType == BRIVOVOComponents.EnterpriseLinux) 
                {
                    strbundleType = BRIVOVOBundles.LinuxBundle;
                }
                // An existing bundle is reused only when it has a platform whose BiosID matches
                // the system and an OSType equal to the update's bundle type. A bundle left
                // without platforms is never found by this query.
                var bundleList = from bundle in ((Repository)repository).Bundles
                                 where (from platform in ((Bundle)bundle).Platforms
                                        where platform.BiosID.ToLower() == compliantUpdate.sysID.ToLower()
                                        select platform).Count() > 0 &&
                                        bundle.OSType.ToLower() == strbundleType.ToLower()
                                 select bundle;
                
                // Materialised once so the count check and the first-element read use the same
                // result.
                List<IBundle> blist = bundleList.ToList();
                // The first update for a system and OS type creates a bundle. Later updates for
                // the same pair reuse it.
                if (blist.Count == 0)
                {
                    // The bundle type follows the file type, with NoneBundle for anything that is
                    // neither Windows nor Linux.
                    Bundle newbundle = null;
                    Repository tmpRepo = (Repository)repository;
                    if (fileType == BRIVOVOComponents.EnterpriseWindows)
                    {
                        tmpRepo.CreateNewBundle(BRIVOVOBundles.WindowsBundle, ref newbundle);
                    }
                    else if (fileType == BRIVOVOComponents.EnterpriseLinux)
                    {
                        tmpRepo.CreateNewBundle(BRIVOVOBundles.LinuxBundle, ref newbundle);
                    }
                    else
                    {
                        tmpRepo.CreateNewBundle(BRIVOVOBundles.NoneBundle, ref newbundle);
                    }
                    tmpBundle = newbundle;
                    // When the system ID is known to the database, it is linked to the bundle as a
                    // platform. The refresh reloads the bundle so its Platforms include the new
                    // link before naming.
                    if (!string.IsNullOrEmpty(compliantUpdate.sysID))
                    {
                        // The system record gives the brand and model used in the bundle name.
                        ReadDbSystem readDbSystem = new ReadDbSystem();
                        SystemCoreModel tmpPlatform = readDbSystem.ReadSystemBySystemID(compliantUpdate.sysID);
                        if (tmpPlatform != null)
                        {
                            ModifyDbBundle modBundle = new ModifyDbBundle();
                            // Guid.Parse throws on a non-GUID bundle ID, and the exception
                            // propagates to CreateCompliantUpdates, which returns null.
                            if (modBundle.AddPlatformBundle(Guid.Parse(newbundle.ID), tmpPlatform.Id))
                            {
                                // Without the refresh, Platforms would not include the new link,
                                // and the count check below would rename the bundle from the
                                // inventoried model.
                                tmpRepo.RefreshBundle(newbundle);
                                newbundle.Name = strBundleHeader + " " + tmpPlatform.BrandName + " " + tmpPlatform.ModelName; // set to brand and model name of the system
                            }
                        }
                    }
                    // A bundle that still has no platform is named from the inventoried model, or
                    // "unknown system" when the model is empty or its second word is "unknown".
                    if (newbundle.Platforms.Count == 0)
                    {
                        // The model is tested for emptiness, but the second word is what is
                        // checked for "unknown".
                        if (compliantUpdate.model != string.Empty && !(sysModel.ToLower().Equals("unknown")))
                        {
                            newbundle.Name = strBundleHeader + " " + compliantUpdate.model; // set to the inventoried model value
                        }
                        else
                        {
                            newbundle.Name = strBundleHeader + " unknown system";
                        }
                    }
                    // New bundles always start at version 1.0, and both name and version are
                    // pushed to the data service explicitly.
                    newbundle.Version = "1.0";
                    // The name and version are sent to the data service along with being set on
                    // the object.
                    DataServiceApi.Instance.UpdateBundleName(newbundle.BundleId, newbundle.Name);
                    DataServiceApi.Instance.UpdateBundleVersion(newbundle.BundleId, newbundle.Version);
                }
                else
                {
                    tmpBundle = blist[0];
                }

                // The source component is found by MD5 hash ignoring case. When none is found, the
                // update adds nothing and only progress advances.
                var compList = from component in sourceRepsitory.Components
                               where component.MD5Hash.ToLowerInvariant() == compliantUpdate.component["MD5Hash"].ToString().ToLowerInvariant()
                               select component;

                // Count() runs the query, and each FirstOrDefault() below runs it again.
                if (compList.Count () > 0)
                {
                    // When the new repository already holds a component with this hash, it is
                    // reused, so bundles for several systems share one imported copy.
                    var comp = from component in ((Repository)repository).Components where component.MD5Hash.ToLowerInvariant() == compList.FirstOrDefault().MD5Hash.ToLowerInvariant() select component;
                    if (comp.FirstOrDefault() == null)
                    {
                        // After a successful import, the component is looked up again by hash so
                        // the repository's own instance is added to the bundle.
                        if (((Repository)repository).ImportComponent((Component)compList.FirstOrDefault()))
                        {
                            ICollection<IComponent> repositoryComponents  = ((Repository)repository).Components;
                            // The repository's copy is the one added to the bundle, not the source
                            // object.
                            IComponent importedComponent = (from cm in repositoryComponents where (cm.MD5Hash.ToLower() == compList.FirstOrDefault().MD5Hash.ToLower()) select cm).FirstOrDefault();
                            if (importedComponent != null)
                            {
                                if (!((Bundle)tmpBundle).AddComponent(importedComponent))
                                {
                                    RollingTrace.TraceError("Error adding component to bundle: " + tmpBundle.BundleId);
                                }
                            }
                            else
                            {
                                RollingTrace.TraceError("Error adding component to repository: " + compList.FirstOrDefault().FileName);
                            }
                        }
                    }
                    else
                    {
                        // The component is already in the new repository, so it is only added to
                        // this bundle. A failure is traced as a warning.
                        if (!((Bundle)tmpBundle).AddComponent(comp.FirstOrDefault()))
                        {
                            RollingTrace.TraceWarning("Error adding component to bundle: " + tmpBundle.BundleId);
                        }
                    }
                }
                // Maps this phase onto 50–100 using bundleCount before it is incremented. For
                // example, with 4 updates the last one reports 50 + 3 / 4 * 50 = 87.
                m_currentSystem = 50 + (int)((Convert.ToDouble(bundleCount) / Convert.ToDouble(compliantUpdates.Count))*50);
                bundleCount++;
            }
            return repository;
        }

        /// <summary>
        /// Returns false when there are no updates, when a source component cannot be found, when
        /// an import fails, or when a bundle cannot be created. Changes made before the failure
        /// stay in the repository. Returns true otherwise, even when OnlyWindowsBundles skipped
        /// every update.
        /// </summary>
        private static bool AddtoExistingRepository(IRepository currentRepository, IRepository sourceRepository, string strBundleHeader)
        {
            bool addedNewItem = false;
            int newbundleCount = 0;
            int newComponentAdded = 0;
            int changedComponentCount = 0;
            List<IComponent> oldList = null;
            List<IComponent> currentList = new List<IComponent>();
            List<IComponent> changedItems = null;
            List<IBundle> newBundlesAdded = new List<IBundle>();

            // Clears the report and the new-component list from any earlier merge before anything
            // is added.
            strReportText = string.Empty; // reset
            NewComponentIds.Clear();
            // An empty update list is treated as failure, so CreateCompliantUpdates returns null.
            if (compliantUpdates.Count == 0) // no new updates found
            {
                RollingTrace.TraceWarning("No new updates found for addition to existing repository");
                return false;
            }

            // list of components in the source repository
            currentList = ((Repository)sourceRepository).Components.ToList();
            // The source component snapshot taken just above serves as the reference list for
            // every hash diff in the loop.
            m_rollingText = "Checking existing bundles and components...";
            int count = 0;
            // For each update, the component is imported unless the target already holds its hash,
            // then added to a bundle created in this run, then hash differences are reconciled.
            foreach (CompliantUpdates update in compliantUpdates)
            {
                // The Windows-only filter is the same as in ConvertToRepo, but it uses ToUpper
                // instead of ToUpperInvariant.
                if (OnlyWindowsBundles && !update.component["FileTypeCode"].ToString().ToUpper().Equals(BRIVOVOComponents.EnterpriseWindows.ToUpper()))
                {
                    continue;
                }

                // The update stores a DataRow, so the matching IComponent object is found in the
                // source repository by MD5 hash, ignoring case.
                IComponent component = ((Repository)sourceRepository).Components.Where(sourceComponent => sourceComponent.MD5Hash.ToLower() == update.component["MD5Hash"].ToString().ToLower()).FirstOrDefault();
                // An update whose source component has disappeared aborts the whole merge.
                if (component == null)
                {
                    RollingTrace.TraceError("Component not found in source repository");
                    return false;
                }

                Component componentToAdd = (Component)component;

                // A component with the same hash already in the target repository is reused rather
                // than imported again.
                IComponent comp = (from component1 in ((Repository)currentRepository).Components where component1.MD5Hash.ToLower() == componentToAdd.MD5Hash.ToLower() select component1).FirstOrDefault();
                IComponent importedComponent = null;
                // importedComponent is set only when the component was newly imported. Otherwise comp points
                // to the copy already in the repository, and the branches below choose whichever
                // is set.
                if (comp == null) // componentnot already existing in the repo
                {
                    // A failed import aborts the merge, leaving earlier imports and bundles in
                    // place.
                    if (!((Repository)currentRepository).ImportComponent(componentToAdd))
                    {
                        RollingTrace.TraceError("Error importing new component to repository");
                        return false;
                    }
                    ICollection<IComponent> repositoryComponents = ((Repository)currentRepository).Components;
                    // The import is followed by a lookup by hash to obtain the repository's own
                    // instance.
                    importedComponent = (from comp2 in repositoryComponents where (comp2.MD5Hash.ToLower() == componentToAdd.MD5Hash.ToLower()) select comp2).FirstOrDefault(); // after import, get the newly imported component
                    // Only components newly imported in this run are recorded for the caller.
                    NewComponentIds.Add(importedComponent.ID);
                    addedNewItem = true;
                    newComponentAdded++;
                }

                // check if a bundle with this OS type, bios ID already exists
                Bundle existingBundle = null;
                // Only bundles created during this merge are searched, so each run makes its own
                // bundles rather than extending bundles already in the repository.
                if (newBundlesAdded.Count > 0)
                {
                    foreach (RepositoryController.Objects.Bundle bundle in newBundlesAdded)
                    {
                        // A bundle matches when its OS type corresponds to the component's file
                        // type and one of its platforms has the update's system ID. Updates of any
                        // other file type never match, so each one gets its own bundle.
                        if ((update.component["FileTypeCode"].ToString().ToUpper().Equals(BRIVOVOComponents.EnterpriseWindows.ToUpper()) &&
                            bundle.OSType.ToUpper().Equals(BRIVOVOBundles.WindowsBundle.ToUpper()))
                            ||
                            (update.component["FileTypeCode"].ToString().ToUpper().Equals(BRIVOVOComponents.EnterpriseLinux.ToUpper()) &&
                            bundle.OSType.ToUpper().Equals(BRIVOVOBundles.LinuxBundle.ToUpper())))
                        {
                            foreach (IPlatform platform in bundle.Platforms)
                            {
                                if (platform.BiosID.ToLowerInvariant() == update.sysID.ToLowerInvariant())
                                {
                                    existingBundle = bundle;
                                    // The break leaves only the platform loop. A later matching
                                    // bundle in the list would replace existingBundle.
                                    break;
                                }
                            }
                        }
                    }
                }
                // When no bundle from this run fits the system and OS type, a new one is made for
                // it.
                if (existingBundle == null)
                {
                    // A null bundle aborts the merge with false.
                    IBundle newbundle = AddNewBundle(componentToAdd.FileTypeCode, update.sysID, strBundleHeader, update.model, currentRepository, sourceRepository); // add a new bundle
                    if (newbundle == null)
                    {
                        return false;
                    }
                    newBundlesAdded.Add(newbundle);
                    newbundleCount++;
                    // The bundle receives the newly imported instance when there is one, otherwise
                    // the copy that already existed.
                    if (importedComponent == null) // not new
                    {
                        if (!((Bundle)newbundle).AddComponent(comp))
                        {
                            RollingTrace.TraceError("Error adding new component to bundle: " + comp.FileName);
                        }
                    }
                    else
                    {
                        if (!((Bundle)newbundle).AddComponent(importedComponent))
                        {
                            RollingTrace.TraceError("Error adding new component to bundle: " + importedComponent.FileName);
                        }
                    }
                    addedNewItem = true;
                }
                else  // existing bundle, just add component
                {
                    // The component goes into the bundle already created for this system and OS
                    // type in this run.
                    if (importedComponent == null)
                    {
                        if (!existingBundle.AddComponent(comp)) // not new
                        {
                            RollingTrace.TraceError("Error adding new component to bundle: " + comp.FileName);
                        }
                    }
                    else
                    {
                        if (!existingBundle.AddComponent(importedComponent))
                        {
                            RollingTrace.TraceError("Error adding new component to bundle: " + importedComponent.FileName);
                        }
                    }
                    addedNewItem = true;
                }
                {
                    // compare current hash and compliant hash.  If different, update the hash value in repository
                    oldList = ((Repository)currentRepository).Components.ToList();
                    // compute the diff
                    controller.DiffComponentsByHashCode(oldList, currentList, ref changedItems);
                    // Runs after each update, comparing the target repository's components with
                    // the source snapshot. Each changed item is handed to UpdateComponentHash, and
                    // any successful replacement counts as a new item.
                    foreach (var item in changedItems)
                    {
                        // A successful replacement is logged and counted, and a failure is only
                        // traced, so the merge continues.
                        if (UpdateComponentHash(item, currentRepository))
                        {
                            RollingTrace.TraceInformation("Updated hash for component: " + item.FileName);
                            changedComponentCount++;
                            addedNewItem = true;
                        }
                        else
                        {
                            RollingTrace.TraceError("Hash update failed for component: " + item.FileName);
                        }
                    }
                }
                // Progress runs from 50 to 100 over the updates, using count before it is
                // incremented, as in ConvertToRepo.
                m_currentSystem = 50 + (int)((Convert.ToDouble(count) / Convert.ToDouble(compliantUpdates.Count)) * 50);
                count++;               
            }
            // Runs once after the loop. It can raise the version of new bundles or remove them,
            // and it rebuilds NewBundleIds from what remains.
            ValidateAndUpdateBundles((Repository)currentRepository, ref newBundlesAdded);
            // The summary is written only when something new remains. A run that only changed
            // component hashes produces no report text.
            if (addedNewItem)
            {
                // The summary is built only when new bundles or new components remain after
                // validation.
                if (newBundlesAdded.Count > 0 || newComponentAdded > 0)
                {
                    strReportText = "Summary of new updates added to repository:\n\n";
                    // Each line appears only when its counter is nonzero.
                    strReportText += (newbundleCount > 0) ? "Total New bundles added    : " + newBundlesAdded.Count + "\n" : "";
                    strReportText += (newComponentAdded > 0) ? "Total New components added : " + newComponentAdded + "\n" : "";
                    strReportText += (changedComponentCount > 0) ? "Total Components changed   : " + changedComponentCount : "";
                }
            }
            return true;
        }

        /// <summary>
        /// Creates and names one bundle in repositoryToAdd. The name is the header, then the
        /// database brand and model or the inventoried model, then a local timestamp in brackets.
        /// srcRepository is not used.
        /// </summary>
        private static IBundle AddNewBundle(string strFileType, string systemID, string strBundleHeader, string strModel, IRepository repositoryToAdd, IRepository srcRepository)
        {
            Bundle tmpBundle = null;
            Repository tmpRepo = (Repository)repositoryToAdd;
            // The file-type code is compared exactly, so the bundle type depends on the code's
            // exact casing.
            if (strFileType == BRIVOVOComponents.EnterpriseWindows)
            {
                tmpRepo.CreateNewBundle(BRIVOVOBundles.WindowsBundle, ref tmpBundle);
            }
            else if (strFileType == BRIVOVOComponents.EnterpriseLinux)
            {
                tmpRepo.CreateNewBundle(BRIVOVOBundles.LinuxBundle, ref tmpBundle);
            }
            else
            {
                tmpRepo.CreateNewBundle(BRIVOVOBundles.NoneBundle, ref tmpBundle);
            }

            // The system is looked up by its inventoried ID, and when found it is linked to the
            // bundle as a platform.
            ReadDbSystem readDbSystem = new ReadDbSystem();
            SystemCoreModel tmpPlatform = readDbSystem.ReadSystemBySystemID(systemID);            
            if (tmpPlatform != null)
            {
                ModifyDbBundle modBundle = new ModifyDbBundle();
                // After a successful link, the refresh lets the Platforms check below see it, and
                // the brand and model replace the inventoried model in the name.
                if (modBundle.AddPlatformBundle(Guid.Parse(tmpBundle.ID), tmpPlatform.Id))
                {
                    tmpRepo.RefreshBundle(tmpBundle);
                    strModel = tmpPlatform.BrandName + " " + tmpPlatform.ModelName; // set to brand and model name of the system
                }
            }
            // With no platform linked, an empty model or one equal to "unknown" in any case is
            // replaced by " unknown system".
            if (tmpBundle.Platforms.Count == 0)
            {
                RollingTrace.TraceWarning("No system added to bundle");
                // Unlike ConvertToRepo, the whole model string is tested here, not its second
                // word.
                if (strModel == string.Empty || strModel.ToLower().Equals("unknown")) // added check for model name being "unknown"
                {
                    strModel = " unknown system";
                }
            }
            // The timestamp uses the pattern "M/d/yyyy HH:mm:ss" with the local clock, so bundles
            // created for the same system in different runs get different names.
            strBundleHeader += " " + strModel + " (" + DateTime.Now.ToString("M/d/yyyy HH:mm:ss") + ")";
            tmpBundle.Version = "1.0";
            tmpBundle.Name = strBundleHeader;
            DataServiceApi.Instance.UpdateBundleName(tmpBundle.BundleId, tmpBundle.Name);
            DataServiceApi.Instance.UpdateBundleVersion(tmpBundle.BundleId, tmpBundle.Version);            

            return tmpBundle;
        }
        /// <summary>
        /// Replaces the target component that has the same file name, ignoring case, with
        /// componentToUpdate. Returns false when no name matches or the removal fails, otherwise
        /// the import result.
        /// </summary>
        private static bool UpdateComponentHash(IComponent componentToUpdate, IRepository repository)
        {
            List<IComponent> currentList = ((Repository)repository).Components.ToList(); //get all items
            IComponent item = null;
            foreach (var comp in currentList)
            {
                // The first component with a matching file name is taken, and any later ones with
                // the same name are left alone.
                if (comp.FileName.ToUpper() == componentToUpdate.FileName.ToUpper())
                {
                    item = comp;
                    break;
                }
            }
            // No component in the repository has this file name, so there is nothing to replace.
            if (item == null)
            {
                return false;
            }
            List<IBundle> listBundle = new List<IBundle>();            
            // The bundle list is taken before removal, so the component can still be detached from
            // each bundle afterwards.
            listBundle = ((Component)item).Bundles.ToList(); // to check if any bundle exists
            Component comp1 = (Component)item;

            // With no bundles, the component is removed from the repository and the new one
            // imported.
            if (listBundle.Count == 0)
            {
                // no need to check for bundles
                if (((Repository)repository).RemoveComponent(ref comp1))
                {
                    return ((Repository)repository).ImportComponent((Component)componentToUpdate);
                }
            }
            else
            {
                // The component is removed from the repository first and then from each bundle.
                // The newly imported component is not added back to those bundles.
                if (((Repository)repository).RemoveComponent(ref comp1))
                {
                    // Each bundle that held the old component is detached from it.
                    foreach (Bundle bundle in listBundle)
                    {
                        bundle.RemoveComponent(comp1);
                    }
                    return ((Repository)repository).ImportComponent((Component)componentToUpdate);
                }
                else
                {
                    return false;
                }

            }
            return false;
        }

        /// <summary>
        /// Compares each bundle created during this merge with older bundles that contain the new
        /// bundle's first platform. A new bundle whose components all already appear in such a
        /// bundle is removed. One with a component missing from them gets a version one above the
        /// highest older version.
        /// </summary>
        private static void ValidateAndUpdateBundles(Repository currentRepository, ref List<IBundle> newBundlesAdded)
        {
            // Iterating a copy allows newBundlesAdded to shrink during the loop. The copy also
            // keeps bundles from this run out of the comparison set.
            IBundle[] duplicatelist = new IBundle[newBundlesAdded.Count];
            newBundlesAdded.CopyTo(duplicatelist);
            List<string> lstModifiedbundleIds = new List<string>();
            foreach (IBundle bundleItem in duplicatelist) // check all new bundles
            {
                Bundle newbundle = (Bundle)bundleItem;
                bool isBundleModified = false;
                int count = 0;
                // isBundleModified is shared across all components of one bundle. count lets the
                // removal test act only on the last component.
                foreach (Component component in ((Bundle)bundleItem).Components)
                {
                    count++;                    
                    // find other existing bundles for the same system
                    IEnumerable<IBundle> bundleList = from bundle in currentRepository.Bundles
                                  where (((Bundle)bundle).Platforms != null &&
                                            ((Bundle)bundle).Platforms.Contains(newbundle.Platforms.FirstOrDefault())
                                            && bundle.ID != newbundle.ID && !duplicatelist.Contains(bundle))
                                  select bundle;
                    // When no older bundle shares the platform, nothing is checked for this
                    // component and the new bundle is kept.
                    if (bundleList.ToList().Count > 0)
                    {
                        foreach (Bundle bundle in bundleList)
                        {
                            IEnumerable<IComponent> items =
                                from currentComponent in bundle.Components
                                where (currentComponent.MD5Hash.ToUpper() == component.MD5Hash.ToUpper())
                                select currentComponent;
                            // A component missing from an older bundle means the new bundle adds
                            // something, so it gets a higher version instead of being removed.
                            if (items == null || items.ToList().Count == 0) // not match
                            {
                                // modify bundle version
                                double maxVersum = 0;
                                // The highest version that parses as a double among the older
                                // bundles is used. For example, versions "1.0" and "2.0" give 2,
                                // so the new bundle becomes "3.0".
                                foreach (IBundle tmpItem in bundleList)
                                {
                                    double tmpVersum;
                                    // double.TryParse uses the current culture, so how a version
                                    // such as "1.0" parses depends on that culture's decimal
                                    // separator.
                                    if (double.TryParse(tmpItem.Version, out tmpVersum))
                                    {
                                        if (tmpVersum > maxVersum)
                                        {
                                            maxVersum = tmpVersum;
                                        }
                                    }
                                }
                                // When no older version parses to a value above 0, the version is
                                // left unchanged and the bundle is not marked as modified.
                                if (maxVersum != 0)
                                {
                                    // The new version is sent to the data service as well as being
                                    // set on the object.
                                    newbundle.Version = (maxVersum+1) + ".0";
                                    DataServiceApi.Instance.UpdateBundleVersion(newbundle.BundleId, newbundle.Version);                            
                                    isBundleModified = true;
                                }
                            }
                            else
                            {
                                // component is already part of another bundle
                                isBundleModified = false;                                
                                // A component found in an older bundle clears the modified flag
                                // and stops comparing this component with further bundles.
                                break;
                            }
                        }
                        // The removal test is applied to each component that has older bundles to
                        // compare with.
                        if (!isBundleModified)
                        {
                            // Removal happens only on the last component, and only if no earlier
                            // pass marked the bundle modified. For example, a new bundle whose
                            // single component's hash is already in an older bundle for the same
                            // system is removed.
                            if (!lstModifiedbundleIds.Contains(newbundle.ID)  && count == ((Bundle)bundleItem).Components.Count)
                            {
                                // Remove bundle
                                currentRepository.RemoveBundle(ref newbundle);
                                newBundlesAdded.Remove(newbundle);
                            }
                        }
                        else
                        {
                            lstModifiedbundleIds.Add(newbundle.ID);
                        }
                    }
                }
            }
            // After validation, the list is rebuilt from the bundles that remain, so removed
            // bundles are not reported.
            NewBundleIds.Clear();
            foreach (var item in newBundlesAdded)
            {
                NewBundleIds.Add(item.BundleId);
            }
            
        }        
        #endregion


    }
}
