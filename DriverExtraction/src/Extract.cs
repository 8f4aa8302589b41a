using Utilities;
using System.IO;
namespace DriverExtraction
{
    public class Extract
    {
        /// <summary>
        /// 1) If strInputFileFullPath directory had PayLoad directory, copies only that directory content to output folder.
        /// 2) If input directory does not have PayLoad directoy, copies complete directoy content to the output folder.
        /// Nothing is copied when the selected directory holds no .inf files.
        /// </summary>
        /// <param name="strInputFileFullPath">full path of input directory, which may have a PayLoad folder. In this case content of PayLoad will be copied to output folder</param>
        /// <param name="strOutputFolder">Output Full Path</param>
        /// <param name="strOSSpecificSourceFolder">Names of OS specific driver folders to search for; the first one found is used</param>
        /// <param name="strOSSpecificDestinationFolder">OS specific folder under the output folder that receives the drivers</param>
        /// <returns>Path of the copied drivers relative to the output folder, or null if nothing was copied</returns>
        public static string DriverPackExtraction(string strInputFileFullPath, string strOutputFolder, string[] strOSSpecificSourceFolder, string strOSSpecificDestinationFolder)
        {
            // A null argument throws here; only empty strings are rejected quietly.
            if (strInputFileFullPath.Length == 0 || strOutputFolder.Length == 0)
            {
                return null;
            }
            string tempDirPath = strOutputFolder;
            // The name without extension names the destination subfolder, so an input ending in a
            // name like "Pack.cab" still yields "Pack".
            string folderNameOrCABFileName = Path.GetFileNameWithoutExtension(strInputFileFullPath);

            string strOutputFolderPath = CheckAndCopyPayLoadDirectory(strInputFileFullPath, tempDirPath, folderNameOrCABFileName, strOSSpecificSourceFolder, strOSSpecificDestinationFolder);
            if (strOutputFolderPath != null)
            {
                return strOutputFolderPath;
            }
            return null;
        }

        public static string CheckAndCopyPayLoadDirectory(string strTempDirPath, string strOutFolder, string strDestFileName, string[] strArrOSSpecificSourceFolder, string strOSSpecificDestinationFolder)
        {
            DirectoryInfo di = new DirectoryInfo(strTempDirPath);
            // Kept relative so the caller receives it without the output root, for example
            // "Win7\Pack" for destination "Win7" and input "Pack".
            string strSupportDriverDirPath = strOSSpecificDestinationFolder + Path.DirectorySeparatorChar + strDestFileName;
            string strOutputDirPath = strOutFolder + Path.DirectorySeparatorChar + strSupportDriverDirPath;
            DirectoryInfo diOut = new DirectoryInfo(strOutputDirPath);

            // Searches the whole tree, not just the top level; if several PayLoad folders exist,
            // the first one returned is used.
            DirectoryInfo[] diPayLoad = di.GetDirectories("PayLoad", SearchOption.AllDirectories);
            if (diPayLoad.Length > 0)
            {
                di = diPayLoad[0];
            }
            if (strArrOSSpecificSourceFolder != null && strArrOSSpecificSourceFolder.Length > 0)
            {
                foreach (string strSourceFolderToSearch in strArrOSSpecificSourceFolder)
                {
                    // Searched under the selected PayLoad folder when one was found. Entries are
                    // tried in array order and the first name with a match wins, so list order
                    // sets OS priority.
                    DirectoryInfo[] diOSSpecificDriverSourceFolder = di.GetDirectories(strSourceFolderToSearch, SearchOption.AllDirectories);
                    if (diOSSpecificDriverSourceFolder.Length > 0)
                    {
                        di = diOSSpecificDriverSourceFolder[0];
                        break;
                    }
                }              
            }

            // Counted across all subfolders, so a folder whose .inf files are only nested deeper
            // still qualifies.
            FileInfo[] fileNames = di.GetFiles("*.inf", SearchOption.AllDirectories);
            if (fileNames.Length == 0)
            {
                // Returning before any folder is created leaves the output area untouched.
                return null;
            }          

            FileIOOperations.ConstructNestedFoldersIfNeeded(diOut.FullName);
            CopyAllPayLoadFiles(di, diOut);

            return strSupportDriverDirPath;
        }

        private static void CopyAllPayLoadFiles(DirectoryInfo source, DirectoryInfo target)
        {
            // The existence check keeps the copy from running against a missing target.
            if (!Directory.Exists(target.FullName))
            {
                Directory.CreateDirectory(target.FullName);
            }
            FileIOOperations.CopyDirectory(source.FullName, target.FullName);
        }
    }
}
