using System;
using System.Configuration;
using System.IO;
using RMLibrary;
using Xunit;

namespace RMLibraryTests
{
    /// <summary>
    /// Points the VersionFileLocation setting at one temp file for the whole class (the settings
    /// are read once per change of the file, so they are set only once) and removes both after.
    /// </summary>
    public sealed class VersionFileSetting : IDisposable
    {
        public readonly string FilePath = Path.Combine(Path.GetTempPath(), "RMLibraryTests_" + Guid.NewGuid().ToString("N") + ".xml");

        public VersionFileSetting()
        {
            Set(FilePath);
        }

        public void Dispose()
        {
            Set(null);
            File.Delete(FilePath);
        }

        private static void Set(string strPath)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings.Remove("VersionFileLocation");
            if (strPath != null)
            {
                config.AppSettings.Settings.Add("VersionFileLocation", strPath);
            }
            config.Save();
            ConfigurationManager.RefreshSection("appSettings");
        }
    }

    /// <summary>
    /// The update check as the program runs it: the version file named by the VersionFileLocation
    /// setting is read for the offered version, then compared with the installed one.
    /// </summary>
    public class RepositoryManagerInstallerTests : IClassFixture<VersionFileSetting>
    {
        private const string RmUid = "79B7E141-1805-4596-A82B-9F3300E0E2E3";
        private readonly string _file;

        public RepositoryManagerInstallerTests(VersionFileSetting setting)
        {
            _file = setting.FilePath;
        }

        private RepositoryManagerInstaller WriteVersionFile(string strUid)
        {
            File.WriteAllText(_file, $@"<?xml version=""1.0"" encoding=""utf-8""?>
<Applications><Application Uid=""{strUid}""><Version>1.10.0</Version><ReleaseNotes>Fixes</ReleaseNotes>
<FileLocation>http://127.0.0.1/rm/RepositoryManager.msi</FileLocation><ReleaseDate>2020-06-01</ReleaseDate></Application></Applications>");
            return new RepositoryManagerInstaller();
        }

        /// <summary>
        /// Versions compare by number, part by part: 1.10 is newer than 1.9.
        /// </summary>
        [Theory]
        [InlineData("1.9.0", true)]
        [InlineData("1.10.0", false)]
        [InlineData("2.0", false)]
        public void VersionFileDecidesWhetherAnUpdateIsNeeded(string strInstalled, bool bExpected)
        {
            RepositoryManagerInstaller installer = WriteVersionFile(RmUid);
            string strError = string.Empty;

            string strSupported = installer.CheckRmVersionSupported(ref strError);

            Assert.Equal("1.10.0", strSupported);
            Assert.Equal(string.Empty, strError);
            Assert.Equal("http://127.0.0.1/rm/RepositoryManager.msi", installer.MsiLocation);
            Assert.Equal("Fixes", installer.ReadReleaseNotesfromVersionFile);
            Assert.Equal("2020-06-01", installer.releaseDate);
            Assert.Equal(bExpected, installer.CompareVersionsAndCheckIfUpdateNeeded(strInstalled, strSupported));
        }

        [Fact]
        public void VersionFileWithoutThisProgramGivesNoVersionAndAnError()
        {
            RepositoryManagerInstaller installer = WriteVersionFile(Guid.NewGuid().ToString().ToUpper());
            string strError = string.Empty;

            string strSupported = installer.CheckRmVersionSupported(ref strError);

            Assert.Equal(string.Empty, strSupported);
            Assert.Contains("could not complete", strError);
        }
    }
}
