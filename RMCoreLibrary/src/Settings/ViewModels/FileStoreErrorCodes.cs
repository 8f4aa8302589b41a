/*
 * Holds the texts reported when relocating the FileStore fails or needs confirmation, covering
 * size and free-space checks, write permission, empty or invalid folders, pending jobs and parent
 * folders already in use.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RMCoreLibrary.Settings.ViewModels
{
    /// <summary>
    /// Error codes for FileStore workflow. Used as custom exception strings
    /// </summary>
    internal static class FileStoreErrorCodes
    {
        public const String CurrentSizeUnknown = "FileStore size not known.";
        public const String AvailSizeUnknown = "Available disk size not known.";
        public const String InsufficentSpace = "Insufficient space on destination.";
        public const String NoWrite = "No write permissions to destination.";
        public const String NotEmpty = "New location is not empty. Torritix Repository Manager needs blank folder for FileStore.";
        public const String InvalidFolder = "Specified location is not a valid folder.";
        public const String InvalidSourceFolder = "Original FileStore location does not exist or is unavailable.";
        /// <summary>
        /// The embedded \n splits the text over two lines when shown.
        /// </summary>
        public const String PendingJobs = "There are running or queued jobs in Job Queue list. Please wait for all\njobs to complete before retrying.";
        /// <summary>
        /// {0} is a composite-format placeholder for the folder path, so the text must pass through
        /// string.Format before display; the path then appears quoted on its own line.
        /// </summary>
        public const String DeleteTargetConfirm = "Delete all files from the following folder\n\"{0}\"\npermanently? Torritix Repository Manager cannot recover deleted files!";
        public const String OldLocation = "New location is same as the old one.";
        public const String NoCancel = "FileStore has been moved successfully. \nOperation cannot be canceled.";
        /// <summary>
        /// Takes the same {0} folder placeholder as DeleteTargetConfirm, shown quoted on its own
        /// line.
        /// </summary>
        public const String DeleteOldWarning = "The action will permanently delete following folder and its contents. Torritix Repository Manager cannot recover deleted files.\n\"{0}\"\nAre you sure you want to continue?";
        public const String ParentFolderIsFileStore = "One of the parent folders is in use as a FileStore.";
    }
}
