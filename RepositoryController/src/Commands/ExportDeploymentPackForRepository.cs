/*
 * Exports each bundle as a deployment pack on disk. For every bundle it finds the components, then
 * writes a Linux script, a Windows script and a BRIVOVO readme into an output folder, and gathers
 * the files to download. Construction removes bundles whose OS type is ANY and picks a Linux or a
 * Windows download manager, returning that manager to the caller through ref. Execute then
 * downloads all gathered assets in one batch unless light-script mode is on, and GetHashFileList
 * exposes the gathered asset map afterwards. Folder layout follows the shared
 * ExportLWDPOptionDataModel singleton.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;
using Utilities;
using System.Text;
using LinuxDownloadManager;
using DownloadManager;
using RollingLog;
using RepositoryController.Receivers;
using System.Net;

namespace RepositoryController.Commands
{
    #region Export Deployment Package For Repository

    public sealed class ExportDeploymentPackForRepository : ICommand
    {
        private List<IBundle> m_lstBundles;
        private string m_strOutputFolder;
        private string m_strLinuxLogPath;
        /// <summary>
        /// Created in Init with a concrete type that matches bOnlyLinuxBundles, which Execute
        /// relies on when it casts it back.
        /// </summary>
        private IDownloadManager m_downloadManager = null;
        /// <summary>
        /// When true, Execute writes scripts and readmes and fills hashFileList, but skips every
        /// download.
        /// </summary>
        private bool isLightScript = false;
        /// <summary>
        /// Null until Execute has finished its bundle loop.
        /// </summary>
        private Dictionary<IFileAsset, string> hashFileList = null;
        /// <summary>
        /// Starts true and is cleared by the first bundle whose OS type is windows, so an empty
        /// bundle list leaves it true.
        /// </summary>
        private bool bOnlyLinuxBundles = true;
        private ExportLWDPOptionDataModel exportLwdpOptionDataModel;

        public ExportDeploymentPackForRepository(string strOutputFolder, List<IBundle> lstBundles, ref IDownloadManager downloadManager, string strLinuxLogPath, bool lightScript)
        {
            isLightScript = lightScript;
            Init(strOutputFolder, lstBundles, ref downloadManager, strLinuxLogPath);
        }

        public ExportDeploymentPackForRepository(string strOutputFolder, List<IBundle> lstBundles, ref IDownloadManager downloadManager, string strLinuxLogPath)
        {
            Init(strOutputFolder, lstBundles, ref downloadManager, strLinuxLogPath);
        }

        /// <summary>
        /// ANY bundles are removed before the Windows check, so they never affect which download
        /// manager is picked. The chosen manager is both stored and written to the caller's ref
        /// variable, so the caller holds the same instance that Execute later drives.
        /// </summary>
        private void Init(string strOutputFolder, List<IBundle> lstBundles, ref IDownloadManager downloadManager, string strLinuxLogPath)
        {
            m_lstBundles = lstBundles;
            exportLwdpOptionDataModel = Utilities.ExportLWDPOptionDataModel.INSTANCE;
            RemoveAnyOSBundles();
            m_strOutputFolder = strOutputFolder;

            foreach (IBundle bundle in lstBundles)
            {
                // Both sides are lowered, so "Windows" and "WINDOWS" match alike.
                if (bundle.OSType.ToLower() == "windows".ToLower())
                {
                    bOnlyLinuxBundles = false; break;
                }
            }

            if (bOnlyLinuxBundles)
            {                
                // Before the Linux manager is created, it is given the same web proxy that the
                // Windows download manager uses.
                LinuxDownloadManager.Proxy.WebProxy = DownloadManager.Proxy.WebProxy;
                DownloadManager.ProtocolPolicy linuxProtocolPolicy = new DownloadManager.ProtocolPolicy();
                downloadManager = m_downloadManager = new LinuxDownloadManager.LinuxDownloadManager(linuxProtocolPolicy);
            }
            else
            {
                DownloadManager.ProtocolPolicy protocolPolicy = new DownloadManager.ProtocolPolicy();
                downloadManager = m_downloadManager = new DownloadManager.DownloadManager(protocolPolicy);                
            }

            m_strLinuxLogPath = strLinuxLogPath;
            // A null or empty log path falls back to apply_components.log in the current
            // directory; the path goes to the Linux script writer.
            if (string.IsNullOrEmpty(strLinuxLogPath))
            {
                m_strLinuxLogPath = "./apply_components.log";
            }         
        }

        /// <summary>
        /// Removes from the same list object the caller passed in, so the caller's list loses its
        /// ANY bundles too. It iterates over a copy, because removing from a list while a foreach
        /// enumerates it throws.
        /// </summary>
        private void RemoveAnyOSBundles()
        {
            if (m_lstBundles != null)
            {
                List<IBundle> bundles = new List<IBundle>(m_lstBundles);
                foreach (IBundle bundle in bundles)
                {
                    if (bundle.OSType.ToLower() == "ANY".ToLower())
                    {
                        m_lstBundles.Remove(bundle);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces every character that is not a letter or digit with an underscore, e.g. "Drivers
        /// 1.0_" becomes "Drivers_1_0_".
        /// </summary>
        private string ScrubFileName(String filename)
        {
            StringBuilder builder = new StringBuilder();
            foreach (char c in filename.ToCharArray())
            {
                char newChar = c;
                if (!Char.IsLetterOrDigit(c))
                {
                    newChar = '_';
                }
                builder.Append(newChar);
            }

            return builder.ToString();
        }

        public IStatus Execute()
        {
            IStatus status = new CommandStatus(eStatus.SUCCESS);

            Dictionary<IFileAsset, string> gatheredFileAssets = new Dictionary<IFileAsset, string>();            
            // Each bundle starts from the previous bundle's status. The loop stops at the first
            // failure, and assets gathered up to then stay in the map but are not downloaded.
            foreach (IBundle bundle in m_lstBundles)
            {
                List<IComponent> lstComponents = new List<IComponent>();
                // Components are searched on a clone that CloneBundle places in a temporary
                // repository of its own.
                IBundle bundleClone = CloneBundle(bundle);
                List<IBundle> lstBundles = new List<IBundle>(1);lstBundles.Add(bundleClone);
                SearchBundlesForComponents cmdSearchBundlesForComponents = new SearchBundlesForComponents(null, lstBundles, ref lstComponents);
                status = CommandUtilities.RunCommand(cmdSearchBundlesForComponents, "Unable to create command to find components in bundle", "Unable to execute command to find components in bundle");

                // A bundle whose search succeeds but finds no components writes nothing, and the
                // loop moves on with SUCCESS.
                if (status.Status == eStatus.SUCCESS && lstComponents.Count > 0)
                {
                    string bundleFolderName = bundle.Name;

                    bundleFolderName = FileIOOperations.ReplaceIllegalCharactersInFileName(bundleFolderName, "_");

                    string locationToExportPackage = m_strOutputFolder;
                    // In combined mode every bundle writes into the same output folder, and the
                    // scrubbed name set here becomes the prefix of file names such as the readme.
                    // Otherwise each bundle gets its own subfolder, <output folder>/<bundle name>.
                    if (exportLwdpOptionDataModel.CombineOption)
                    {
                        // The bundle name is used in the name of the script file later,
                        // so we really only need to set the magic name, which is globally used.
                        exportLwdpOptionDataModel.CurrentBundleName = ScrubFileName(bundleFolderName + "_");
                    }
                    else
                    {
                        locationToExportPackage += Path.DirectorySeparatorChar + bundleFolderName;
                    }

                    string outputFolder = locationToExportPackage;

                    // create a repository from the bundle and components
                    IRepository newRepoFromBundleAndComponents = CreateRepoFromBundleAndComponents((Bundle)bundle, lstComponents);


                    DownloadManager.ProtocolPolicy exportprotocolPolicy = new DownloadManager.ProtocolPolicy();

                    ImportExportReceiver importExportCommand = new ImportExportReceiver();

                    // Adds this bundle's files to the map shared by all bundles, so the single
                    // download pass at the end covers every bundle.
                    importExportCommand.GenerateFlatDirectoryStructureDownloadList(outputFolder, lstComponents, ref gatheredFileAssets);
                                        
                    // Both script commands compute their script path here, although the folder is
                    // only created below; until Execute writes, the path is just a string.
                    WriteLinuxComponentApplicationScript writeLinuxScriptCommand = new WriteLinuxComponentApplicationScript(outputFolder, lstComponents, m_strLinuxLogPath);
                    WriteWindowsComponentApplicationScript writeWindowsScriptCommand = new WriteWindowsComponentApplicationScript(outputFolder, lstComponents);

                    // The readme name reads CurrentBundleName from the singleton.
                    // GetUniqueFilePath keeps it from overwriting a readme that an earlier bundle
                    // wrote into the same folder, as happens in combined mode.
                    string strBRIVOVOFileName = Utilities.ExportLWDPOptionDataModel.INSTANCE.CurrentBundleName +  "ReadMe.html";
                    strBRIVOVOFileName = GetUniqueFilePath(outputFolder + Path.DirectorySeparatorChar + strBRIVOVOFileName);
                    BRIVOVOReadme cmdBRIVOVOReadme = new BRIVOVOReadme(newRepoFromBundleAndComponents, strBRIVOVOFileName, "Summarized Information of the devices, OS, and platforms in your deployment pack.");
                    
                    // The folder must exist before any of the three writers below runs, since all
                    // of them target outputFolder.
                    if (!Directory.Exists(outputFolder))
                    {
                        FileIOOperations.ConstructNestedFoldersIfNeeded(outputFolder);
                    }

                    // The Linux script, then the Windows script, then the readme are written. Each
                    // runs only when the previous step succeeded, and a failure stops the rest for
                    // this bundle and then breaks the loop.
                    status = CommandUtilities.RunCommand(writeLinuxScriptCommand, "Unable to create command to write linux scripts to disc", "Unable to write linux scripts to disc");

                    if (status.Status == eStatus.SUCCESS)
                    {
                        status = CommandUtilities.RunCommand(writeWindowsScriptCommand, "Unable to create command to write windows scripts to disc", "Unable to write windows scripts to disc");
                    }

                    if (status.Status == eStatus.SUCCESS)
                    {                                                                    
                        status = CommandUtilities.RunCommand(cmdBRIVOVOReadme, "Unable to create command to write BRIVOVO readme to file", "Unable to write write BRIVOVO readme to file");
                    }
                }

                if (status.Status != eStatus.SUCCESS)
                    break;
            }            

            // Perform the the nasty casting as appropriate...
            this.hashFileList = gatheredFileAssets;
            // Light-script mode returns once files and the asset map are prepared, without
            // touching the download manager.
            if (isLightScript)
            {
                return status;
            }
            // Downloading happens once, and only when every bundle step succeeded and at least one
            // asset was gathered.
            if (status.Status == eStatus.SUCCESS && gatheredFileAssets.Count > 0)
            {
                // The cast must match the manager created in Init; this is the same flag that
                // chose it there.
                if (bOnlyLinuxBundles)
                {
                    (m_downloadManager as LinuxDownloadManager.LinuxDownloadManager).SetTotalDownloads(gatheredFileAssets.Count);
                    (m_downloadManager as LinuxDownloadManager.LinuxDownloadManager).SetListOfDownloadFiles(gatheredFileAssets);
                    (m_downloadManager as LinuxDownloadManager.LinuxDownloadManager).DownloadFiles();
                }
                else
                {
                    (m_downloadManager as DownloadManager.DownloadManager).SetTotalDownloads(gatheredFileAssets.Count);
                    (m_downloadManager as DownloadManager.DownloadManager).SetListOfDownloadFiles(gatheredFileAssets);
                    (m_downloadManager as DownloadManager.DownloadManager).DownloadFiles();
                }
            }            
            return status;
        }

        /// <summary>
        /// Given a full file path, if the file already exists,
        /// returns a unique path of form: "filename_[number]".
        /// Ex: "MyFile.txt" would produce "MyFile_1.txt", then "MyFile_2.txt", etc.
        /// </summary>
        /// <param name="fullPath">Full path of the file to check</param>
        /// <returns>The next unique full path, else the given path</returns>
        private string GetUniqueFilePath(string fullPath)
        {
            string directory = Path.GetDirectoryName(fullPath);
            string filename = Path.GetFileNameWithoutExtension(fullPath);
            string extension = Path.GetExtension(fullPath);

            // Each candidate is built from the original name, so suffixes never stack:
            // ReadMe_1.html is followed by ReadMe_2.html, not ReadMe_1_2.html.
            int fileSuffixCounter = 1;
            while (File.Exists(fullPath))
            {
                RollingTrace.TraceInformation("File with same name found: " + fullPath);
                fullPath = Path.Combine(directory, filename + "_" + fileSuffixCounter + extension);
                fileSuffixCounter++;
            }

            return fullPath;
        }

        /// <summary>
        /// Returns the asset map from the last Execute, or null before any Execute. In light-script
        /// mode this is how callers get the files that were not downloaded.
        /// </summary>
        public Dictionary<IFileAsset, string> GetHashFileList()
        {
            return this.hashFileList;
        }

        /// <summary>
        /// Creates a repo containing the bundle and its components.
        /// </summary>
        /// <param name="bundle"></param>
        /// <param name="lstComponents"></param>
        /// <returns></returns>
        private IRepository CreateRepoFromBundleAndComponents(Bundle bundle, List<IComponent> lstComponents)
        {
            // Builds an in-memory repository on a dataset named temp, used only for the readme;
            // each component is imported before the bundle.
            Repository repo = new Repository();
            System.Data.DataSet dataSet = RepositoryControllerUtilities.CreateNewEmptyRepositoryDataSet("temp");

            repo.SetData(dataSet);

            foreach (IComponent component in lstComponents)
            {
                Component comp = (Component) component;
                repo.ImportComponent(comp);
            }

            repo.ImportBundle(bundle);
            return repo;
        }
        
        /// <summary>
        /// Clones a bundle by adding it to a fresh temporary repository and reading it back with a
        /// search. It returns null if creating the repository, adding the bundle or searching does
        /// not succeed, and otherwise the first bundle found in that repository.
        /// </summary>
        private IBundle CloneBundle(IBundle bundle)
        {
            IRepository repo = null;
            IBundle clonedBundle = null;
            // The constructor already creates the repository and sets repo through ref, before
            // RunCommand is called.
            CreateEmptyRepository createRepoCommand = new CreateEmptyRepository(ref repo, "temp");
            IStatus status = CommandUtilities.RunCommand(createRepoCommand, "","");
            if (status.Status == eStatus.SUCCESS)
            {
                AddExistingBundleToRepository addExistingBundleCommand = new AddExistingBundleToRepository(bundle,repo,false);
                status = CommandUtilities.RunCommand(addExistingBundleCommand, "", "");
                if (status.Status == eStatus.SUCCESS)
                {
                    List<IBundle> lstBundles = null;
                    SearchRepositoryForBundles searchForBundleCommand = new SearchRepositoryForBundles(null,
                        repo, ref lstBundles);

                    status = CommandUtilities.RunCommand(searchForBundleCommand, "", "");
                    if (status.Status == eStatus.SUCCESS)
                    {
                        clonedBundle = lstBundles[0];
                    }
                }
            }
            return clonedBundle;
        }
    }
    #endregion
}
