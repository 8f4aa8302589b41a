/*
 * Tests the catalog writer and the package reader against data sets built in the shared table
 * layout. CreateRepositoryDataSet builds one catalog with a bundle B1 holding two files and a
 * driver C1 with OS, system and device rows; AddFile adds the file rows. The tests write that set
 * to Catalog.xml and read it back. They also read a zipped package description into file and OS
 * rows. Finally, they check which files the download list still needs, before and after base
 * locations point at the repository folder.
 */
using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using Utilities.BRIVOVO;
using Writers;
using Xunit;

namespace Writers.Tests
{
    public class WritersTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "WritersTests_" + Guid.NewGuid().ToString("N"));

        public WritersTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// The bundle lists both files, and B1 and C1 each get OS and system rows. Only C1 has
        /// device rows; C2, the BIOS file, has nothing beyond its file row.
        /// </summary>
        private static DataSet CreateRepositoryDataSet()
        {
            DataSet ds = new DataSet();
            // Adds the default bundle tables first, then the component tables, with the file table
            // name passed in.
            BRIVOVOTableRelations.AddDefaultBundleTablesToDataSet(ref ds);
            BRIVOVOTableRelations.AddDefaultComponentTablesToDataSet(BRIVOVOTableRelations.FileInfoTableName, ref ds);
            BRIVOVOUtilities.SetCatalogName("Test Repository", ds);
            BRIVOVOUtilities.SetBaseLocation("ftp.example.com", ds);
            // After the two setters the catalog table holds the catalog row, so Rows[0] is the
            // catalog.
            DataRow catalog = ds.Tables[BRIVOVOTableRelations.CatalogInfoTableName].Rows[0];
            catalog["ReleaseID"] = "CAT1";
            catalog["Description"] = "Small repository";

            DataRow bundle = ds.Tables[BRIVOVOTableRelations.BundlesTableName].NewRow();
            bundle["BundleID"] = "B1";
            bundle["BundleVersion"] = "A01";
            bundle["Display"] = "Bundle One";
            bundle["OS"] = BRIVOVOBundles.WindowsBundle;
            bundle["dateTime"] = "2011-03-04T10:15:00-06:00";
            bundle["path"] = "sysman/B1.xml";
            ds.Tables[BRIVOVOTableRelations.BundlesTableName].Rows.Add(bundle);
            // The BIOS file is listed first; the catalog puts it after the other files.
            ds.Tables[BRIVOVOTableRelations.BundleContentsTableName].Rows.Add("B1", "bios.exe");
            ds.Tables[BRIVOVOTableRelations.BundleContentsTableName].Rows.Add("B1", "nic.exe");
            // Positional values follow the column order: release ID, system ID, prefix, brand key,
            // brand name, model name.
            ds.Tables[BRIVOVOTableRelations.ReleaseSystemTableName].Rows.Add("B1", "05A3", "OP", "3", "OptiPlex", "OptiPlex 780");
            // Columns are release ID, OS code, vendor, major, minor, architecture and display
            // text. The bundle's OS leaves version and architecture empty.
            ds.Tables[BRIVOVOTableRelations.ReleaseOSesTableName].Rows.Add("B1", "WIN", "Microsoft", "", "", "", "Microsoft Windows");

            AddFile(ds, "nic.exe", "FOLDER1", "C1", "DRVR", "Network Driver");
            AddFile(ds, "bios.exe", "FOLDER2", "C2", "BIOS", "System BIOS");
            ds.Tables[BRIVOVOTableRelations.ReleaseOSesTableName].Rows.Add("C1", "W7", "Microsoft", "6", "1", "x64", "Windows 7");
            ds.Tables[BRIVOVOTableRelations.ReleaseSystemTableName].Rows.Add("C1", "05A3", "OP", "3", "OptiPlex", "OptiPlex 780");
            // Links C1 to device D1, which the next two rows describe.
            ds.Tables[BRIVOVOTableRelations.ReleaseComponentsTableName].Rows.Add("C1", "D1");
            ds.Tables[BRIVOVOTableRelations.ComponentInfoTableName].Rows.Add("D1", "1", "Ethernet Adapter", "D1");
            ds.Tables[BRIVOVOTableRelations.PCIDataTableName].Rows.Add("D1", "1034", "10de", "", "");
            return ds;
        }

        private static void AddFile(DataSet ds, string name, string subDir, string releaseId, string typeCode, string shortName)
        {
            // MD5Hash is "MD5" plus the release ID, for example "MD5C1". Every file gets package
            // type "LWXP" and version 1.0.
            DataRow file = ds.Tables[BRIVOVOTableRelations.FileInfoTableName].NewRow();
            file["FileName"] = name;
            file["SubFileLibDir"] = subDir;
            file["ReleaseID"] = releaseId;
            file["MD5Hash"] = "MD5" + releaseId;
            file["TypeCode"] = typeCode;
            file["FileTypeCode"] = "LWXP";
            file["VendorVersion"] = "1.0";
            file["ShortName"] = shortName;
            ds.Tables[BRIVOVOTableRelations.FileInfoTableName].Rows.Add(file);
        }

        private static DataRow Single(DataSet ds, string table, string filter)
        {
            // DataTable.Select takes a filter expression; Assert.Single fails unless exactly one
            // row matches, and returns that row.
            return Assert.Single(ds.Tables[table].Select(filter));
        }

        [Fact]
        public void Catalog_WrittenFromRepositoryDataSet_ReadsBackWithSameValues()
        {
            string catalogPath = Path.Combine(_dir, "Catalog.xml");

            // One writer writes the set; a second writer, built with no data set, only reads.
            Assert.True(new BRIVOVORepositoryWriter(CreateRepositoryDataSet()).WriteCatalogXml(catalogPath));
            DataSet read = new BRIVOVORepositoryWriter(null).Read(catalogPath);

            DataRow catalog = read.Tables[BRIVOVOTableRelations.CatalogInfoTableName].Rows[0];
            // The name column comes back in lowercase, unlike the other catalog fields.
            Assert.Equal("Test Repository", catalog["name"]);
            Assert.Equal("ftp.example.com", catalog["BaseLocation"]);
            // The catalog ID read back is the release ID set above.
            Assert.Equal("CAT1", BRIVOVOUtilities.GetCatalogID(read));
            Assert.Equal("Small repository", catalog["Description"]);

            DataRow bundle = Single(read, BRIVOVOTableRelations.BundlesTableName, "BundleID='B1'");
            Assert.Equal("Bundle One", bundle["Display"]);
            Assert.Equal("A01", bundle["BundleVersion"]);
            Assert.Equal("sysman/B1.xml", bundle["path"]);
            Assert.Equal(BRIVOVOBundles.WindowsBundle, bundle["OS"]);
            // BIOSID was never set on the bundle row; it comes back from the bundle's system row.
            Assert.Equal("05A3", bundle["BIOSID"]);
            Assert.Equal(new[] { "nic.exe", "bios.exe" },
                         read.Tables[BRIVOVOTableRelations.BundleContentsTableName].Select("BundleID='B1'").Select(r => r["FileName"].ToString()));

            DataRow nic = Single(read, BRIVOVOTableRelations.FileInfoTableName, "FileName='nic.exe'");
            Assert.Equal("FOLDER1", nic["SubFileLibDir"]);
            Assert.Equal("MD5C1", nic["MD5Hash"]);
            Assert.Equal("DRVR", nic["TypeCode"]);
            Assert.Equal("LWXP", nic["FileTypeCode"]);
            Assert.Equal("Network Driver", nic["ShortName"]);
            // Each file row read back carries the catalog's base location.
            Assert.Equal("ftp.example.com", nic["BaseLocation"]);
            // The full path is the base location, folder and file name joined with "/".
            Assert.Equal("ftp.example.com/FOLDER1/nic.exe", BRIVOVOUtilities.ComputeFullFilePathForComponentRow(nic));

            DataRow os = Single(read, BRIVOVOTableRelations.ReleaseOSesTableName, "ReleaseID='C1'");
            // The whole row round-trips in column order.
            Assert.Equal(new object[] { "C1", "W7", "Microsoft", "6", "1", "x64", "Windows 7" }, os.ItemArray);
            Assert.Equal("OptiPlex 780", Single(read, BRIVOVOTableRelations.ReleaseSystemTableName, "ReleaseID='C1'")["ModelName"]);
            Assert.Equal("OptiPlex 780", Single(read, BRIVOVOTableRelations.ReleaseSystemTableName, "ReleaseID='B1'")["ModelName"]);
            Assert.Equal("D1", Single(read, BRIVOVOTableRelations.ReleaseComponentsTableName, "ReleaseID='C1'")["DeviceGenID"]);
            Assert.Equal("Ethernet Adapter", Single(read, BRIVOVOTableRelations.ComponentInfoTableName, "DeviceGenID='D1'")["DeviceName"]);
            Assert.Equal("10de", Single(read, BRIVOVOTableRelations.PCIDataTableName, "DeviceGenID='D1'")["PCIVendorID"]);
        }

        [Fact]
        public void DupAddition_ReadsWindowsPackage_IntoComponentRowsBesideThePackage()
        {
            string packageDir = Path.Combine(_dir, "pkg");
            Directory.CreateDirectory(packageDir);
            // Package.xml is written into a folder that becomes the root of the package archive.
            File.WriteAllText(Path.Combine(packageDir, "Package.xml"),
                "<SoftwareComponent schemaVersion=\"1.0\" releaseID=\"R1\" vendorVersion=\"2.1\" packageType=\"LWXP\">" +
                "<Name><Display lang=\"en\">Network Driver</Display></Name>" +
                "<ComponentType value=\"DRVR\"><Display lang=\"en\">Driver</Display></ComponentType>" +
                "<SupportedOperatingSystems><OperatingSystem osCode=\"W7\" osVendor=\"Microsoft\" osArch=\"x64\">" +
                "<Display lang=\"en\">Windows 7</Display></OperatingSystem></SupportedOperatingSystems>" +
                "</SoftwareComponent>");
            string dup = Path.Combine(_dir, "Network_Driver.exe");
            // Zipped under an .exe name; this archive file is what DUPAddition reads.
            ZipFile.CreateFromDirectory(packageDir, dup);
            string md5;
            using (var stream = File.OpenRead(dup))
            {
                // Uppercase hex of the hash with the hyphens removed, the form expected in
                // MD5Hash.
                md5 = BitConverter.ToString(MD5.Create().ComputeHash(stream)).Replace("-", "");
            }

            DataSet ds = new DUPAddition().Read(dup);

            DataRow file = Assert.Single(ds.Tables[BRIVOVOTableRelations.FileInfoTableName].Rows.Cast<DataRow>());
            // The file row takes the archive's name, an empty folder, and the directory holding
            // the archive as its base location.
            Assert.Equal("Network_Driver.exe", file["FileName"]);
            Assert.Equal("", file["SubFileLibDir"]);
            Assert.Equal(md5, file["MD5Hash"]);
            Assert.Equal(_dir, file["BaseLocation"]);
            // The release ID and type come from Package.xml's attributes.
            Assert.Equal("R1", file["ReleaseID"]);
            Assert.Equal("DRVR", file["TypeCode"]);
            Assert.Equal("W7", Single(ds, BRIVOVOTableRelations.ReleaseOSesTableName, "ReleaseID='R1'")["OSCode"]);
        }

        [Fact]
        public void DupAddition_PackageWithoutPackageXml_ReadsAsNothing()
        {
            string packageDir = Directory.CreateDirectory(Path.Combine(_dir, "pkg")).FullName;
            File.WriteAllText(Path.Combine(packageDir, "readme.txt"), "no package description");
            string dup = Path.Combine(_dir, "Network_Driver.exe");
            ZipFile.CreateFromDirectory(packageDir, dup);

            // Without Package.xml the reader returns null rather than an empty set.
            Assert.Null(new DUPAddition().Read(dup));
        }

        [Fact]
        public void DownloadList_HoldsOnlyFilesFromElsewhere_UntilBaseLocationsPointAtTheRepository()
        {
            DataSet ds = CreateRepositoryDataSet();
            DataTable files = ds.Tables[BRIVOVOTableRelations.FileInfoTableName];
            // The first file keeps the catalog's base location, while the second points at the
            // repository folder.
            files.Rows[0]["BaseLocation"] = "ftp.example.com";
            files.Rows[1]["BaseLocation"] = _dir;
            string catalogPath = Path.Combine(_dir, "Catalog.xml");
            BRIVOVORepositoryWriter writer = new BRIVOVORepositoryWriter(ds);

            // Maps each file row that still has to be fetched to its destination path.
            var downloads = writer.GenerateDownloadList(catalogPath, ds);

            // The destination is the catalog folder, the file's folder and its name, joined with
            // backslashes. bios.exe, whose base location is already the repository folder, is left
            // out.
            Assert.Equal(_dir + "\\FOLDER1\\nic.exe", Assert.Single(downloads, d => d.Key == files.Rows[0]).Value);
            Assert.Single(downloads);

            BRIVOVOUtilities.SetBaseLocation(_dir, ds);
            // Copies the catalog base location onto the file rows, after which nothing is left to
            // download.
            BRIVOVORepositoryWriter.UpdateBaseLocations(ds);
            Assert.Empty(writer.GenerateDownloadList(catalogPath, ds));
        }
    }
}
