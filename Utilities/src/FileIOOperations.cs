/*
 * Provides file-system helpers: recursive copy, folder creation, timestamped subfolders, file
 * listing, path-character cleanup and forced deletion. CopyDirectory lists files with
 * FindAllFilesInDirectory and creates each target's parent folders with
 * ConstructNestedFoldersIfNeeded before copying. Most helpers log failures through RollingTrace
 * and carry on. CopyDirectory instead lets a failure propagate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace Utilities
{
    public static class FileIOOperations
    {
        public static void CopyDirectory(string strSourcePath, string strDestinationPath)
        {
            // Defaults to overwriting existing destination files.
            CopyDirectory(strSourcePath, strDestinationPath, true);
        }

        public static void CopyDirectory(string strSourcePath, string strDestinationPath, bool bOverwrite)
        {
            DirectoryInfo diInfoSource = new DirectoryInfo(strSourcePath);
            // Normalizing to the full path makes the StartsWith test below match, because the
            // listed files are full paths.
            strSourcePath = diInfoSource.FullName;

            List<string> strLFilesToCopy = FindAllFilesInDirectory(strSourcePath);
            bool bDestinationExists = Directory.Exists(strDestinationPath);

            if (strLFilesToCopy.Count > 0)
            {
                // Files are copied only when the destination root already exists. Otherwise the
                // method returns with nothing copied.
                if (bDestinationExists)
                {
                    foreach (string strSourceFilePath in strLFilesToCopy)
                    {
                        string strPathFragment = null;
                        int nSourceSubStrStartIndex = strSourcePath.Length;

                        if (strSourceFilePath.StartsWith(strSourcePath))
                        {
                            // The separator after the source root is trimmed, whether or not the
                            // source ended with one. For example, C:\src\a\b.txt under C:\src
                            // or C:\src\ gives a\b.txt.
                            strPathFragment = strSourceFilePath.Substring(nSourceSubStrStartIndex).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                        }

                        // For example, destination D:\out and fragment a\b.txt give
                        // D:\out\a\b.txt.
                        string strDestinationFilePath = strDestinationPath + Path.DirectorySeparatorChar + strPathFragment;
                        try
                        {
                            DirectoryInfo destinationDiInfo = new DirectoryInfo(strDestinationFilePath);
                            string strDestinationParentFolder = destinationDiInfo.Parent.FullName;
                            // File.Copy does not create folders, so each file's parent chain is
                            // built first.
                            ConstructNestedFoldersIfNeeded(strDestinationParentFolder);

                            // With bOverwrite false, an existing target makes File.Copy throw,
                            // which ends the whole copy.
                            File.Copy(strSourceFilePath, strDestinationFilePath, bOverwrite);
                        }
                        catch (Exception)
                        {
                            // A failure on one file stops the copy and reaches the caller, so a
                            // partial copy is never taken for a finished one.
                            throw;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Flags only a parent step followed by a separator. For example, "a/../b" or "a\..\b" give
        /// true, but "a..b" gives false. Both patterns are checked, and either one sets the result.
        /// </summary>
        public static bool ContainsInvalidRelativePath(string strPath)
        {
            bool bContainsInvalidPath = false;

            string[] strArrIllegalRelativePaths =
            {
                "../",
                "..\\",
            };

            foreach (string strIllegalRelativePath in strArrIllegalRelativePaths)
            {
                if (strPath.Contains(strIllegalRelativePath))
                {
                    bContainsInvalidPath = true;
                }
            }

            return bContainsInvalidPath;
        }

        public static void ConstructNestedFoldersIfNeeded(string strFullPathToFolder)
        {
            DirectoryInfo diInfo = new DirectoryInfo(strFullPathToFolder);

            //To create nested folders must manually construct nested folders, creating one directory at a time.
            try
            {
                // Splitting only on the primary separator, C:\x\y yields C:, then C:\x, then
                // C:\x\y, each created if absent.
                string[] strArrSplitFolders = strFullPathToFolder.Split(Path.DirectorySeparatorChar);
                string strSubFolderProcessed = null;

                foreach (var strSplitFolder in strArrSplitFolders)
                {
                    if (strSubFolderProcessed == null)
                    {
                        strSubFolderProcessed = strSplitFolder;
                    }
                    else
                    {
                        strSubFolderProcessed += Path.DirectorySeparatorChar + strSplitFolder;
                    }

                    // A rooted path without a drive (/tmp/...) starts with an empty segment.
                    if (strSubFolderProcessed.Length > 0 && !Directory.Exists(strSubFolderProcessed))
                    {
                        Directory.CreateDirectory(strSubFolderProcessed);
                    }
                }
            }
            catch (Exception ex)
            {
                // Creation errors are logged, not thrown. A later File.Copy into the missing
                // folder is what fails.
                RollingLog.RollingTrace.TraceError("Creating directory failed with error: " + ex.Message);
            }

        }

        /// <summary>
        /// find all files within a directory recursively off of a file path
        /// </summary>
        /// <param name="strDirectoryPath">root directory</param>
        public static List<string> FindAllFilesInDirectory(string strDirectoryPath)
        {
            return FindAllFilesInDirectory(strDirectoryPath, true);
        }

        public static string CreateDateStampSubfolder(string directory, string addFolder)
        {
            DirectoryInfo diInfo = new DirectoryInfo(directory);
            try
            {
                // The name is addFolder, an underscore, and the local time as yyyy-MM-dd_HH-mm-ss.
                // Two calls within the same second name the same folder.
                string format = addFolder + string.Format("_{0:yyyy-MM-dd_HH-mm-ss}", DateTime.Now);
                ConstructNestedFoldersIfNeeded(directory);
                DirectoryInfo tempDi = diInfo.CreateSubdirectory(format);
                return tempDi.ToString();
            }
            catch (Exception ex)
            {
                RollingLog.RollingTrace.TraceError("Creating directory failed with error: " + ex.Message);
                // Null, not an exception, signals failure, so callers must check it.
                return null;
            }
        }

        /// <summary>
        /// find all files within a directory 
        /// </summary>
        /// <param name="strDirectoryPath">root directory</param>
        /// <param name="bRecursive">whether to recursively search subdirectories</param>
        public static List<string> FindAllFilesInDirectory(string strDirectoryPath, bool bRecursive)
        {
            List<string> fileList = new List<string>();
            List<DirectoryInfo> directories = new List<DirectoryInfo>();

            bool directoryExists = Directory.Exists(strDirectoryPath);

            // A missing root yields an empty list rather than an error.
            if(directoryExists == true)
            {
                DirectoryInfo rootDi = new DirectoryInfo(strDirectoryPath);
                directories.Add(rootDi);

                while (directories.Count > 0)
                {
                    // The list works as a stack whose top is index 0.
                    DirectoryInfo currentDir = directories[0];
                    FileInfo[] fileInfoArray = null;

                    try
                    {
                        // An unreadable or vanished folder is logged and skipped. Listing its
                        // subfolders below is guarded the same way.
                        fileInfoArray = currentDir.GetFiles("*.*");
                    }
                    catch (UnauthorizedAccessException e)
                    {
                        RollingLog.RollingTrace.TraceError(e.Message);
                    }
                    catch (DirectoryNotFoundException e)
                    {
                        RollingLog.RollingTrace.TraceError(e.Message);
                    }

                    if (fileInfoArray != null)
                    {
                        foreach (var curFileInfo in fileInfoArray)
                        {
                            fileList.Add(curFileInfo.FullName);
                        }
                    }

                    {
                        if (bRecursive)
                        {
                            try
                            {
                                DirectoryInfo[] curChildDirs = currentDir.GetDirectories();
                                foreach (var curChildDir in curChildDirs)
                                {
                                    // Each child goes in at index 1, just behind the current
                                    // folder. For children c1, c2, c3 the list becomes current,
                                    // c3, c2, c1, so the search goes depth-first and takes
                                    // siblings in reverse order.
                                    directories.Insert(1, new DirectoryInfo(curChildDir.FullName));
                                }
                            }
                            catch (UnauthorizedAccessException e)
                            {
                                RollingLog.RollingTrace.TraceError(e.Message);
                            }
                            catch (DirectoryNotFoundException e)
                            {
                                RollingLog.RollingTrace.TraceError(e.Message);
                            }
                        }

                        // Only after the current folder is removed from the front does its
                        // last-inserted child become index 0.
                        directories.Remove(currentDir);
                    }
                }
            }

            return fileList;            
        }

        public static string ReplaceIllegalCharactersInPath(string strPath, string strReplaceCharactersWith)
        {
            string strCharactersToReplace = new string(Path.GetInvalidPathChars());   

            return ReplaceCharactersInString(strPath, strCharactersToReplace, strReplaceCharactersWith);
        }

        public static string ReplaceIllegalCharactersInFileName(string strFileName, string strReplaceCharactersWith)
        {
            string strCharactersToReplace = new string(Path.GetInvalidFileNameChars());

            return ReplaceCharactersInString(strFileName, strCharactersToReplace, strReplaceCharactersWith);
        }

        private static string ReplaceCharactersInString(string strTargetString, string strCharactersToReplace, string strReplaceCharactersWith)
        {
            string strRegEx = string.Format("{0}", strCharactersToReplace);
            // Each forbidden character is escaped and placed in one character class, so every
            // single occurrence is replaced. On Windows, for example, "a<b>c" with "_" as a file
            // name becomes "a_b_c".
            Regex rxReplace = new Regex(string.Format("[{0}]", Regex.Escape(strRegEx)));

            string strResultString = rxReplace.Replace(strTargetString, strReplaceCharactersWith);    // replace invalid navigation characters

            return strResultString;
        }

        public static void DeleteDirectory(string dirPath)
        {
            if (Directory.Exists(dirPath))
            {
                DeleteReadFilesAndDir(dirPath);
            }
        }

        public static void DeleteReadFilesAndDir(string dirPath)
        {
            try
            {
                string[] files = Directory.GetFiles(dirPath);
                string[] dirs = Directory.GetDirectories(dirPath);

                foreach (string file in files)
                {
                    // Clearing attributes such as read-only lets File.Delete succeed.
                    File.SetAttributes(file, FileAttributes.Normal);
                    File.Delete(file);
                }

                foreach (string dir in dirs)
                {
                    // Children are emptied first, because the non-recursive Directory.Delete below
                    // needs an empty folder.
                    DeleteReadFilesAndDir(dir);
                }

                Directory.Delete(dirPath, false);
            }
            catch(Exception e)
            {
                // Any error stops work on this folder only. A failure inside a child is caught in
                // the child's call, so the parent's delete later fails as not empty and is logged
                // here too.
                RollingLog.RollingTrace.TraceWarning(e.Message);
            }
        }
    }
}
