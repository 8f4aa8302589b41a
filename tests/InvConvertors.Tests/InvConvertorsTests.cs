/*
 * Builds a four-component driver catalog, loads it as the source repository, and checks which
 * updates a compliance run offers for inventories converted from OME CSV exports, from Spectre
 * host collections, or written by hand. OME tests write CSV files into a per-test temp folder and
 * feed them to OMEInvConvertor, which grows one SVMInventory element passed by ref. Spectre tests
 * convert hosts first and their software second. RunCompliance sets InvCompliance's static
 * settings, runs the matching and reads the matched updates back as sorted
 * system|model|file|device strings, and HostErrorlist is static state read after a run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Interfaces.Applications.Objects;
using InvCollectors;
using InvCollectors.SpectreInventory;
using InvCollectors.SpectreUpdate;
using InvConvertors;
using RepositoryController.Receivers;
using Xunit;

namespace InvConvertorsTests
{
    /// <summary>
    /// Console inventories as the OME and Spectre clients return them, converted into inventory
    /// XML and matched against a source catalog into the compliance list. The run is stopped after
    /// the matching (no repository to add to), before anything reaches the database.
    /// </summary>
    public class InvConvertorsTests : IDisposable
    {
        /// <summary>
        /// Created in the field initializer, so the folder exists before any test writes the
        /// catalog or CSV files into it; Dispose removes it with its contents.
        /// </summary>
        private readonly string _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "InvConvertorsTests_" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Driver components for device D1 and D2 on system 04A3 under Windows Server 2012 x64,
        /// given as (file, version, md5, device, packageType).
        /// </summary>
        private IRepository LoadSourceCatalog()
        {
            // D1 has a Windows package newer than 1.0 (2.0), an older Windows one (0.8) and a
            // Linux one (3.0, packageType LLXP), and D2 has one Windows package. The inventories
            // hold D1 at 1.0, so which D1 files appear shows how version and OS are matched.
            var components = new[]
            {
                ("nic_new.exe", "2.0", "AAA", "D1", "LWXP"),
                ("nic_old.exe", "0.8", "BBB", "D1", "LWXP"),
                ("nic_lin.bin", "3.0", "CCC", "D1", "LLXP"),
                ("raid.exe", "5.0", "DDD", "D2", "LWXP"),
            };
            // Each component has the same version in vendorVersion and torritixVersion and lists
            // only model 04A3 under PowerEdge and only Windows Server 2012 x64. Matches can
            // therefore differ only in device, version and packageType.
            string strCatalog = "<?xml version=\"1.0\" encoding=\"utf-8\"?><Manifest baseLocation=\"\" dateTime=\"2020-01-01T00:00:00\" releaseID=\"SRC\" name=\"Source\">" +
                string.Concat(components.Select(c =>
                $@"<SoftwareComponent releaseID=""R-{c.Item1}"" path=""{c.Item1}"" hashMD5=""{c.Item3}"" dateTime="""" releaseDate="""" vendorVersion=""{c.Item2}"" torritixVersion=""{c.Item2}"" packageType=""{c.Item5}"">
  <Name><Display lang=""en"">{c.Item1}</Display></Name>
  <ComponentType value=""DRVR""><Display lang=""en"">Driver</Display></ComponentType>
  <SupportedSystems><Brand key=""1"" prefix=""PE""><Display lang=""en"">PowerEdge</Display><Model systemID=""04A3""><Display lang=""en"">R1</Display></Model></Brand></SupportedSystems>
  <SupportedOperatingSystems><OperatingSystem osCode=""W12"" osVendor=""Microsoft"" osArch=""x64"" majorVersion=""6"" minorVersion=""2""><Display lang=""en"">Windows Server 2012</Display></OperatingSystem></SupportedOperatingSystems>
  <SupportedDevices><Device componentID=""{c.Item4}"" embedded=""0""><Display lang=""en"">{c.Item4}</Display></Device></SupportedDevices>
</SoftwareComponent>")) + "</Manifest>";
            string strPath = Path.Combine(_dir, "Catalog.xml");
            File.WriteAllText(strPath, strCatalog);
            IRepository repository = null;
            // Load fills the repository through its ref parameter, and the status message goes to
            // the assert so a failed catalog load shows its reason.
            IStatus status = new LoadSaveReceiver().Load(strPath, ref repository);
            Assert.True(status.Status == eStatus.Success, status.Message);
            return repository;
        }

        /// <summary>The compliance list of a run: (system, model, file, device) per update.</summary>
        private static List<string> RunCompliance(XElement inventory, IRepository source)
        {
            // InvCompliance is static, so its settings are set again before each run rather than
            // carried over from an earlier test.
            InvCompliance.SetUseExistingRepository = true;
            InvCompliance.InputRepository = null;
            InvCompliance.CreateCompliantUpdates(new XDocument(inventory), source, "Updates", "Compliance", "", false);
            // The matched updates are read from InvCompliance's non-public static field
            // compliantUpdates by reflection, so renaming or retyping that field breaks every
            // compliance test here.
            var updates = (ArrayList)typeof(InvCompliance).GetField("compliantUpdates", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // Sorting the joined strings puts nic_lin.bin before nic_new.exe, the order the
            // expected arrays use.
            return updates.Cast<CompliantUpdates>()
                          .Select(u => string.Join("|", u.sysID, u.model, u.component["FileName"], u.PCIDevid))
                          .OrderBy(s => s).ToList();
        }

        private string WriteCsv(string strName, params string[] lines)
        {
            string strPath = Path.Combine(_dir, strName);
            // Lines are joined with \n and the last one also gets a newline, so the final row ends
            // like the others.
            File.WriteAllText(strPath, string.Join("\n", lines) + "\n");
            return strPath;
        }

        /// <summary>
        /// The OME export: devices (only console-flagged ones are systems), their software and
        /// OS. A Windows system with D1 at 1.0 is offered the newer Windows driver only.
        /// </summary>
        [Fact]
        public void OmeInventory_OfAWindowsSystem_ListsOnlyTheNewerWindowsDriver()
        {
            XElement inventory = new XElement("SVMInventory");
            // Both devices have SystemId 1187, but only host1 has TorritixSystem 1 and becomes a
            // System. 1187 is 0x04A3, the systemID asserted below and the one the catalog's model
            // carries.
            OMEInvConvertor.DeviceConvertor(WriteCsv("Device.csv",
                "DeviceId,DeviceName,Instr,DNS,Type,Global,Power,InvTime,StatTime,DiscTime,Protocols,Preferred,Asset,ServiceTag,SystemId,Model,Location,TorritixSystem,Subnet,Revision,ExpressCode",
                "1,host1,i,host1.example,2,4,1,1700000000,0,0,wsman,wsman,A1,ST1,1187,PowerEdge R1,lab,1,0,1,123",
                "2,switch1,i,switch1.example,3,4,1,1700000000,0,0,snmp,snmp,A2,ST2,1187,Switch,lab,0,0,1,456"), ref inventory);
            // DeviceId 1 ties the software row to host1. Its InstanceId bus0 becomes the Device's
            // bus attribute, and D1 at 1.0 is matched against the catalog.
            OMEInvConvertor.SWInventoryConvertor(WriteCsv("SoftwareInventory.csv",
                "DeviceId,ComponentId,InstanceId,HWDeviceId,HWVendorId,HWSubDeviceId,HWSubVendorId,SubComponentId,HWDescription,SoftwareType,SoftwareVersion,SoftwareDescription",
                "1,D1,bus0,,,,,,NIC,DRVR,1.0,NIC driver"), ref inventory);
            // Microsoft 6.2 x64 is the catalog's Windows Server 2012 x64, so D1's Linux package is
            // left out.
            OMEInvConvertor.OSInventoryConvertor(WriteCsv("SoftwareInventoryOS.csv",
                "DeviceId,OSVendor,Major,Minor,SPMajor,SPMinor,Arch",
                "1,Microsoft,6,2,0,0,x64"), ref inventory);

            XElement system = Assert.Single(inventory.Elements("System"));
            Assert.Equal(new[] { "1", "host1", "04A3", "PowerEdge R1" },
                         new[] { "DeviceID", "Name", "systemID", "Model" }.Select(a => (string)system.Attribute(a)));
            Assert.Equal("bus0", (string)system.Element("Device").Attribute("bus"));
            // nic_new.exe at 2.0 is newer than the installed 1.0, nic_old.exe at 0.8 is older, and
            // nic_lin.bin is the Linux package, so one update remains.
            Assert.Equal("04A3|PowerEdge R1|nic_new.exe|D1", Assert.Single(RunCompliance(inventory, LoadSourceCatalog())));
        }

        /// <summary>
        /// The Spectre inventory: hosts and, in the same order, their software identities. With no
        /// OS known, newer Windows and Linux packages are both listed; a host without software is
        /// reported and skipped.
        /// </summary>
        [Fact]
        public void SpectreInventory_WithoutOs_ListsNewerPackagesOfEveryOsAndReportsHostsWithoutInventory()
        {
            // Each Host assignment adds a host, and each HostSoftwareInventory assignment adds
            // software for the host in the same position: ST1 gets D1 and D2, ST2 an empty array.
            SpectreInventoryCollection collection = new SpectreInventoryCollection();
            collection.Host = new InventoryOverview { ServiceTag = "ST1", HostName = "esx1", SystemIDExt = 1187, ModelName = "PowerEdge R1", InventoryStatus = new DateTime(2020, 1, 1) };
            collection.Host = new InventoryOverview { ServiceTag = "ST2", HostName = "esx2", SystemIDExt = 1187, ModelName = "PowerEdge R1", InventoryStatus = new DateTime(2020, 1, 1) };
            collection.HostSoftwareInventory = new[]
            {
                new SoftwareIdentity { componentID = "D1", componentType = "DRVR", versionString = "1.0", elementName = "NIC" },
                new SoftwareIdentity { componentID = "D2", componentType = "DRVR", elementName = "RAID without version" },
            };
            collection.HostSoftwareInventory = new SoftwareIdentity[0];

            XElement inventory = new XElement("SVMInventory");
            // Hosts are converted before software so the software step finds a System for each
            // service tag; both calls return true even with a host that has no software.
            Assert.True(SpectreConvertor.HostConvertor(collection.HostDetails, ref inventory));
            Assert.True(SpectreConvertor.SWInventoryConvertor(collection.HostDetails, collection.SoftwareInventoryList, ref inventory));

            // Service tags become the systems' DeviceID, and esx2 keeps its System though it has
            // no software.
            Assert.Equal(new[] { "ST1", "ST2" }, inventory.Elements("System").Select(s => (string)s.Attribute("DeviceID")));
            // With no OS on the systems, both newer D1 packages, Windows 2.0 and Linux 3.0, are
            // listed. D2 has no versionString and yields no update.
            Assert.Equal(new[] { "04A3|PowerEdge R1|nic_lin.bin|D1", "04A3|PowerEdge R1|nic_new.exe|D1" }, RunCompliance(inventory, LoadSourceCatalog()));
            // HostErrorlist holds one string pair per host without inventory: here esx2's name and
            // its reason.
            Assert.Equal(new[] { "esx2", "No inventory available" }, Assert.Single(InvCompliance.HostErrorlist));
        }

        /// <summary>A device without an Application element is dropped; the system's other devices are matched.</summary>
        [Fact]
        public void Compliance_DropsADeviceWithoutApplicationAndMatchesTheOthers()
        {
            // D2 has no Application and is dropped. D1 at 1.0 with no OS given gets both newer
            // packages, as in the Spectre case.
            XElement inventory = new XElement("SVMInventory", new XElement("System",
                new XAttribute("Name", "host1"), new XAttribute("systemID", "04A3"), new XAttribute("Model", "PowerEdge R1"),
                new XElement("Device", new XAttribute("componentID", "D2")),
                new XElement("Device", new XAttribute("componentID", "D1"),
                    new XElement("Application", new XAttribute("componentType", "DRVR"), new XAttribute("version", "1.0")))));

            Assert.Equal(new[] { "04A3|PowerEdge R1|nic_lin.bin|D1", "04A3|PowerEdge R1|nic_new.exe|D1" }, RunCompliance(inventory, LoadSourceCatalog()));
        }

        /// <summary>A repository PCI entry with fewer than four fields matches nothing; the run goes on.</summary>
        [Fact]
        public void Compliance_SkipsAShortRepositoryPciEntryAndMatchesTheOthers()
        {
            IRepository source = LoadSourceCatalog();
            // The cast to the concrete Repository reaches Components, and the RAID component is
            // the one whose device is D2.
            var raid = ((RepositoryController.Objects.Repository)source).Components.Cast<RepositoryController.Objects.Component>().Single(c => c.Devices.Any(d => d.ID == "D2"));
            // The added entry has two space-separated fields, fewer than four, so the inventory
            // device with deviceID 1034, vendorID 10de and its sub IDs finds no match and raid.exe
            // is not listed.
            raid.Devices.Single().PCIInfo.Add("1034 10DE");
            XElement inventory = new XElement("SVMInventory", new XElement("System",
                new XAttribute("Name", "host1"), new XAttribute("systemID", "04A3"), new XAttribute("Model", "PowerEdge R1"),
                new XElement("Device", new XAttribute("deviceID", "1034"), new XAttribute("vendorID", "10de"),
                    new XAttribute("subDeviceID", "10c1"), new XAttribute("subVendorID", "17aa"),
                    new XElement("Application", new XAttribute("componentType", "DRVR"), new XAttribute("version", "1.0"))),
                new XElement("Device", new XAttribute("componentID", "D1"),
                    new XElement("Application", new XAttribute("componentType", "DRVR"), new XAttribute("version", "1.0")))));

            // Only D1's two packages appear: the short PCI entry neither stops the run nor matches
            // anything.
            Assert.Equal(new[] { "04A3|PowerEdge R1|nic_lin.bin|D1", "04A3|PowerEdge R1|nic_new.exe|D1" }, RunCompliance(inventory, source));
        }

        /// <summary>A device row whose last field (the express service code) is empty is a system.</summary>
        [Fact]
        public void OmeDevice_WithAnEmptyLastField_IsStillASystem()
        {
            XElement inventory = new XElement("SVMInventory");
            OMEInvConvertor.DeviceConvertor(WriteCsv("Device.csv",
                "DeviceId,DeviceName,Instr,DNS,Type,Global,Power,InvTime,StatTime,DiscTime,Protocols,Preferred,Asset,ServiceTag,SystemId,Model,Location,TorritixSystem,Subnet,Revision,ExpressCode",
                "1,host1,i,host1.example,2,4,1,1700000000,0,0,wsman,wsman,A1,ST1,1187,PowerEdge R1,lab,1,0,1,"), ref inventory);

            // The row ends in a comma, so its 21st field is empty, yet it still yields host1's
            // System.
            Assert.Equal("host1", (string)Assert.Single(inventory.Elements("System")).Attribute("Name"));
        }

        /// <summary>A host without a service tag has no system; the next host's software is still added.</summary>
        [Fact]
        public void SpectreSoftware_OfAHostWithoutSystem_IsSkipped()
        {
            SpectreInventoryCollection collection = new SpectreInventoryCollection();
            // esx1 has no ServiceTag, and the same software array is given to both hosts.
            collection.Host = new InventoryOverview { HostName = "esx1", SystemIDExt = 1187, ModelName = "PowerEdge R1", InventoryStatus = new DateTime(2020, 1, 1) };
            collection.Host = new InventoryOverview { ServiceTag = "ST2", HostName = "esx2", SystemIDExt = 1187, ModelName = "PowerEdge R1", InventoryStatus = new DateTime(2020, 1, 1) };
            SoftwareIdentity[] software = { new SoftwareIdentity { componentID = "D1", componentType = "DRVR", versionString = "1.0" } };
            collection.HostSoftwareInventory = software;
            collection.HostSoftwareInventory = software;

            XElement inventory = new XElement("SVMInventory");
            Assert.True(SpectreConvertor.HostConvertor(collection.HostDetails, ref inventory));
            Assert.True(SpectreConvertor.SWInventoryConvertor(collection.HostDetails, collection.SoftwareInventoryList, ref inventory));

            // ST2's System holds exactly one Device, D1, so esx1's copy of the software did not
            // land on it, and SWInventoryConvertor still returned true.
            Assert.Equal("D1", (string)Assert.Single(inventory.Elements("System").Single(s => (string)s.Attribute("DeviceID") == "ST2").Elements("Device")).Attribute("componentID"));
        }
    }
}
