/*
 * Copies the destination component's current file into a backup folder beside the destination
 * repository's file. Nothing is copied, and the step still succeeds, when either the repository
 * file or the component file is absent. Any exception inside the try becomes an Error and returns
 * false.
 */
using System;
using System.IO;
using Interfaces.Applications.Objects;

namespace RMCoreLibrary.Updater.Updater
{
    internal class BackupComponentFileAction : IUpdateAction
    {
        public bool RunAction(ComponentUpdaterParams componentUpdaterParams)
        {
            var filePath = componentUpdaterParams.DestRepository.Location;
            var fileName = ((IFileAsset)componentUpdaterParams.DestComponent).FullPath;

            // Location is treated as a file path; if no file is there, there is nothing to back up
            // beside it.
            if (!File.Exists(filePath))
                return true;

            try
            {
                var fileInfo = new FileInfo(filePath);

                if (fileInfo.Directory.Exists)
                {
                    if (File.Exists(fileName))
                    {
                        // E.g. a Location of D:\Repo\repo.db gives D:\Repo\backup, and the copy
                        // lands at D:\Repo\backup\ plus the component's FileName, overwriting an
                        // older backup of the same name.
                        string backupDirectoryPath = fileInfo.DirectoryName + @"\backup";
                        if (!Directory.Exists(backupDirectoryPath))
                            Directory.CreateDirectory(backupDirectoryPath);

                        backupDirectoryPath += @"\" + componentUpdaterParams.DestComponent.FileName;
                        File.Copy(fileName, backupDirectoryPath, true);
                    }
                }
            }
            catch (Exception ex)
            {
                var updateError = new UpdateActionError
                    {
                        ComponentName = componentUpdaterParams.DestComponent.FileName,
                        ErrorLevel = UpdateErrorLevel.Error,
                        ErrorMessage = ex.Message
                    };
                componentUpdaterParams.Errors.Add(updateError);
                return false;
            }
            return true;
        }

    }
}
