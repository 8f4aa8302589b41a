/*
 * Declares the update operations a caller needs: checking running instances, reading installed and
 * supported versions, comparing them, keeping the "check again" setting, closing running copies
 * and launching the installer. Its properties expose values that the implementation fills in
 * during the version check.
 */
namespace RMLibrary
{
    /// <summary>
    /// Interface for RMUpdates
    /// </summary>
    public interface IRepositoryManagerInstaller
    {
        bool IfAnyRmInstanceRunning();
        void UpdateUserSettingForUpdate(bool isUpdatedNeeded);
        string CheckRmInstalledVersion();
        string CheckRmVersionSupported(ref string Error);
        bool CompareVersionsAndCheckIfUpdateNeeded(string installedVersion, string suportedVersion);
        bool ReadUpdateCheckFromUserSetting();
        bool CheckConnection(ref string Error);

        string ReadReleaseNotesfromVersionFile { get; }
        string MsiLocation { get; }
        long MsiSize { get; }
        bool CloseARunningRM(string processId);
        bool isUpdateNeeded { get; set; }
        string SupportedVersion { get; set; }
        string InstalledVersion { get; set; }
        string releaseDate { get; set; }
        void InstallRMUpdate(string msiLocation);

    }
}
