using System;
using System.Diagnostics;
using System.IO;
using System.Security;
using Microsoft.Win32;
using RollingLog;

namespace InvCollectors
{
    /// <summary>
    /// The OpenManage Essentials console installed on this machine: finds it through its registry
    /// key and reads its tables through the console's export tool in its installation folder.
    /// </summary>
    public static class OMEInventory
    {
        const string OMERegistryKey = @"SOFTWARE\Torritix\OpenManage Essentials";
        const string InstallPathValue = "InstallPath";
        const string VersionValue = "Version";

        /// <summary>
        /// The console's command-line export tool: writes the named table as CSV (header line
        /// first) to its standard output.
        /// </summary>
        const string ExportTool = "OMEDataExport.exe";

        /// <summary>
        /// Account the export tool runs as; empty runs it as the current user.
        /// </summary>
        public static string strUserName = string.Empty;
        public static string strDomain = string.Empty;
        public static SecureString strPassword;

        /// <summary>
        /// Version of the installed console, set by GetOMEVersion.
        /// </summary>
        public static string OMEVersion = string.Empty;

        public static bool OMEInstalled()
        {
            return !string.IsNullOrEmpty(GetOMEInstallationPath());
        }

        /// <summary>
        /// Reads the installed console's version into OMEVersion; false when none is recorded.
        /// </summary>
        public static bool GetOMEVersion()
        {
            OMEVersion = ReadOMERegistryValue(VersionValue);
            return !string.IsNullOrEmpty(OMEVersion);
        }

        /// <summary>
        /// Installation folder of the console, or an empty string when it is not installed.
        /// </summary>
        public static string GetOMEInstallationPath()
        {
            string path = ReadOMERegistryValue(InstallPathValue);
            return Directory.Exists(path) ? path : string.Empty;
        }

        /// <summary>
        /// Exports one console table ("Device", "SoftwareInventory", "SoftwareInventoryOS") to a CSV
        /// file in the temporary folder and returns the file's path in strRetXML. Runs the export
        /// tool as strUserName when one is set; false when the tool cannot run or exports nothing.
        /// </summary>
        public static bool GetOMEData(string strTable, string strInstallPath, ref string strRetXML)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(Path.Combine(strInstallPath, ExportTool), "\"" + strTable + "\"");
            startInfo.WorkingDirectory = strInstallPath;
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;
            startInfo.RedirectStandardOutput = true;
            if (!string.IsNullOrEmpty(strUserName))
            {
                startInfo.UserName = strUserName;
                startInfo.Domain = strDomain;
                startInfo.Password = strPassword;
            }

            try
            {
                string data;
                int exitCode;
                using (Process tool = Process.Start(startInfo))
                {
                    data = tool.StandardOutput.ReadToEnd();
                    tool.WaitForExit();
                    exitCode = tool.ExitCode;
                }
                if (exitCode != 0 || string.IsNullOrEmpty(data))
                {
                    RollingTrace.TraceError("OME export of table " + strTable + " failed, exit code " + exitCode);
                    return false;
                }

                string file = Path.Combine(Path.GetTempPath(), "OME_" + strTable + ".csv");
                File.WriteAllText(file, data);
                strRetXML = file;
                return true;
            }
            catch (Exception ex)
            {
                RollingTrace.TraceError("Exception exporting OME table " + strTable + ": " + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// A value of the console's registry key, empty off Windows or when it is missing.
        /// </summary>
        private static string ReadOMERegistryValue(string name)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return string.Empty;

            RegistryView view = Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Default;
            using (RegistryKey hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
            using (RegistryKey key = hklm.OpenSubKey(OMERegistryKey))
            {
                object value = (key == null) ? null : key.GetValue(name);
                return (value == null) ? string.Empty : value.ToString();
            }
        }
    }
}
