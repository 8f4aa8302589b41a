using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows;
using ControlLibrary.Controls.Dialog;
using QuabeDor;
using RepositoryManager.Utilities;
using RMDataServiceLibrary.CatalogParser;
using RMDataServiceLibrary.CatalogParser.ImportCatalog;
using RollingLog;
using Utilities.BRIVOVO;

namespace RMCoreLibrary.RMCore
{
    /// <summary>
    /// Checks the connection to the online catalog site before an online step, asking for proxy
    /// credentials when the proxy requires them.
    /// </summary>
    public static class CheckConnectionUtility
    {
        private const string OnlineCatalogFolder = "http://ftp.torritix.com/catalog/";

        /// <summary>
        /// Shown above the error when the check fails; callers set it for one check and clear it after.
        /// </summary>
        public static string MessageText { get; set; }

        /// <summary>
        /// True when the catalog site can be reached. A failure is shown to the user; a proxy that
        /// wants credentials gets the credentials dialog, and its result decides.
        /// </summary>
        /// <param name="location">The location the caller is about to use, named in the error.</param>
        public static bool CheckConnection(string location)
        {
            string error = string.Empty;
            try
            {
                if (Utility.CheckConnection(ref error))
                {
                    return true;
                }
            }
            catch (UnauthorizedAccessException e)
            {
                RollingTrace.TraceWarning("Proxy authentication required: " + e.Message);
                return RunOnUiThread(() =>
                {
                    ShowError(e.Message, location);
                    DialogBox dialog = NetworkCredentialsContent.HostDialog;
                    dialog.MainContent = new NetworkCredentialsContent();
                    return dialog.ShowDialog() == true;
                });
            }
            catch (Exception e)
            {
                error = e.Message;
            }

            RollingTrace.TraceError("Connection check failed: " + error);
            RunOnUiThread(() => ShowError(error, location));
            return false;
        }

        /// <summary>
        /// Reads the file names (upper case) and the date of the online catalog of the edition
        /// (catalog.cab for the server, catalogPC.cab for the client). Any failure gives an empty
        /// list and leaves the date as it was.
        /// </summary>
        public static List<string> GetOnlineCatalogFileList(bool isServer, ref DateTime catalogDate)
        {
            string catalogName = isServer ? "catalog.cab" : "catalogPC.cab";
            using (TemporaryDirectory tempDir = new TemporaryDirectory())
            {
                try
                {
                    string cabFile = Path.Combine(tempDir.TempDirectoryString, catalogName);
                    using (WebClient webClient = new WebClient())
                    {
                        webClient.Proxy = DownloadManager.Proxy.WebProxy;
                        webClient.DownloadFile(OnlineCatalogFolder + catalogName, cabFile);
                    }

                    CabUtilities.ExtractCab(cabFile, tempDir.TempDirectoryString);
                    string catalogXml = Directory.GetFiles(tempDir.TempDirectoryString, "*.xml").First();
                    var manifest = new CatalogImporter(null).ReadManifest(catalogXml);
                    DateTime manifestDate;
                    if (DateTime.TryParse(manifest.dateTime, out manifestDate))
                    {
                        catalogDate = manifestDate;
                    }

                    return (manifest.SoftwareComponent ?? new ManifestSoftwareComponent[0])
                        .Select(component => Path.GetFileName(component.path.Replace('\\', '/')).ToUpper())
                        .Distinct().ToList();
                }
                catch (Exception e)
                {
                    RollingTrace.TraceError("Reading the online catalog failed: " + e.Message);
                    return new List<string>();
                }
            }
        }

        private static void ShowError(string error, string location)
        {
            string message = string.IsNullOrEmpty(location) ? error : string.Format("Unable to connect to {0}\n{1}", location, error);
            if (!string.IsNullOrEmpty(MessageText))
            {
                message = MessageText + "\n\n" + message;
            }

            Torritix_MessageBox.Show(message, "Connection Failure", MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        private static bool RunOnUiThread(Func<bool> action)
        {
            if (Application.Current == null || Application.Current.Dispatcher.CheckAccess())
            {
                return action();
            }

            return (bool)Application.Current.Dispatcher.Invoke(action);
        }

        private static void RunOnUiThread(Action action)
        {
            RunOnUiThread(() => { action(); return true; });
        }
    }
}
