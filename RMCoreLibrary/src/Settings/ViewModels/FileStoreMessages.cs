/*
 * Holds the dialog title and progress texts shown while the FileStore is moved, covering the
 * checks, cleanup, file copying, config update and purge of the old location, plus a success text
 * and an error layout.
 */
using System;

namespace RMCoreLibrary.Settings.ViewModels
{
    /// <summary>
    /// Stores constant messages to display in FileStore Movement workflow
    /// </summary>
    internal static class FileStoreMessages
    {
        public const String BrowseTitle = "Select New FileStore Location";
        public const String BrowseFile = "AnyFile";
        public const String CalcUsedSize = "Calculating current FileStore size...";
        public const String CalcAvailSize = "Calculating available space on New location...";
        public const String ChkWrAccess = "Checking write permission to New location...";
        public const String ChkEmpty = "Checking if New location is Empty...";
        public const String IsContainedInOtherFileStore = "Checking if Parent Folder tree is in use as FileStore...";
        public const String ChkPendingJobs = "Checking pending jobs...";
        public const String ChkSourceDir = "Checking Original location exists...";
        public const String ChkTargetDir = "Checking New location exists...";
        public const String CleanupNew = "Cleaning up New location...";
        /// <summary>
        /// Takes two format arguments, the current file number and the total; for file 3 of 10 it
        /// reads "Copying file 3 of 10...".
        /// </summary>
        public const String CopyFiles = "Copying file {0} of {1}...";
        public const String UpdateConfig = "Updating FileStore Config...";
        public const String DeleteOldFs = "Purging old FileStore location...";
        public const String MoveSuccess = "FileStore moved successfully!";
        /// <summary>
        /// {0} takes the error message and {1} the stack, each after its label, separated by a line
        /// break.
        /// </summary>
        public const String ErrorFormat = "Message:{0}\nStack:{1}";
    }
}
