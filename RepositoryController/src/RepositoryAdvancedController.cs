/*
 * Keeps one current advanced repository command and hands it to CommandUtilities to run, undo or
 * cancel it and to query its progress and report. The save, load, sizes and download methods only
 * build a command through CommandFactory, store it with the matching null and failure messages,
 * and return a success status without executing anything. A setup method therefore has to be
 * called before Execute and the other action methods. Each new setup replaces the previous command
 * and messages, so one instance tracks one operation at a time.
 */
using System.Collections.Generic;
using System.Data;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using DownloadManager;

namespace RepositoryController
{
    public class RepositoryAdvancedController
    {
        /// <summary>
        /// Null until one of the setup methods assigns it; the action methods pass it on as it is.
        /// </summary>
        private IAdvancedCommand advancedCommand = null;

        /// <summary>
        /// Empty until a setup method runs; each setup rewrites both messages along with the
        /// command, so they stay paired.
        /// </summary>
        private string nullMessage = string.Empty;
        private string failedMessage = string.Empty;

        public IStatus AlternateAction()
        {
            return CommandUtilities.AltActionCommand(advancedCommand, nullMessage, failedMessage);
        }

        public IStatus Execute()
        {
            return CommandUtilities.RunCommand(advancedCommand, nullMessage, failedMessage);
        }

        public IStatus Undo()
        {
            return CommandUtilities.UndoCommand(advancedCommand, nullMessage, failedMessage);
        }
        public IStatus Cancel()
        {
            return CommandUtilities.CancelCommand(advancedCommand, nullMessage, failedMessage);
        }
        public IStatus GetProgress()
        {
            return CommandUtilities.GetProgressCommand(advancedCommand, nullMessage, failedMessage);
        }
        public IReport GetReport()
        {
            // Unlike the other action methods, the report query takes no messages.
            return CommandUtilities.GetReportCommand(advancedCommand);
        }


        public IStatus SaveRepository(string strTarget, IRepository repository, ref IDownloadManager downloadManager)
        {
            ProtocolPolicy policy = new ProtocolPolicy();
            // Uses a default ProtocolPolicy and keeps the original file structure.
            return SaveRepository(strTarget, repository, ref downloadManager, policy, false);
        }

        public IStatus SaveRepository(string strTarget, IRepository repository, ref IDownloadManager downloadManager, ProtocolPolicy policy, bool bFlattenFileStructure)
        {
            advancedCommand = CommandFactory.CreateAdvancedSaveCommand(strTarget, repository, policy, bFlattenFileStructure);
            // Replaces the caller's ref value with the manager held by the new Save command, so
            // the caller and the command refer to one object.
            downloadManager = ((Commands.Save)advancedCommand).DownloadManager;

            nullMessage = "Could not create a Save command";
            failedMessage = "Save command failed";

            // Success here only means the command was stored; the outcome of the work comes from
            // Execute.
            return new Objects.CommandStatus(eStatus.Success, "");
        }

        public IStatus LoadRemoteRepository(string strTarget, ref IRepository repository, object dispatcher)
        {
            advancedCommand = CommandFactory.CreateAdvancedLoadRemoteCommand(strTarget, ref repository, dispatcher);

            nullMessage = "Could not create a Load Remote command";
            failedMessage = "Load remote command failed";

            return new Objects.CommandStatus(eStatus.Success, "");
        }

        public IStatus LoadRepository(string strTarget, ref IRepository repository, bool bConnectionAvailable, object dispatcher)
        {
            advancedCommand = CommandFactory.CreateAdvancedLoadCommand(strTarget, ref repository, bConnectionAvailable, dispatcher);

            nullMessage = "Could not create a Load command";
            failedMessage = "Load command failed";

            return new Objects.CommandStatus(eStatus.Success, "");
        }

        public IStatus LoadRepository(string strTarget, bool bRemote, ref IRepository repository, bool bConnectionAvailable, object dispatcher)
        {
            // When bRemote is true, bConnectionAvailable is not used; when it is false, the
            // connection flag and dispatcher go to the local load.
            IStatus status = bRemote ? LoadRemoteRepository(strTarget, ref repository, dispatcher) : LoadRepository(strTarget, ref repository, bConnectionAvailable, dispatcher);
            return status;
        }

        public IStatus LoadComponentSizes(string strProtocol, string strBaselocation, DataTable dtFilesTable, ref DataTable dtSizes)
        {
            advancedCommand = CommandFactory.CreateAdvancedComponentSizesCommand(strProtocol, strBaselocation, dtFilesTable, ref dtSizes);

            nullMessage = "Could not create a Sizes command";
            failedMessage = "Load sizes failed";

            return new Objects.CommandStatus(eStatus.Success, "");
        }

        public IStatus DownloadComponents(string strTargetDir, ICollection<IFileAsset> lstFileAssets, ref IDownloadManager downloadManager, DataTable dtSizeTable)
        {
            advancedCommand = CommandFactory.CreateAdvancedComponentDownloadCommand(strTargetDir, lstFileAssets, ref downloadManager, dtSizeTable);
            // The ref manager passed to the factory is then overwritten with the one the created
            // download command exposes.
            downloadManager = ((Commands.AdvancedComponentDownload)advancedCommand).DownloadManager;

            nullMessage = "Could not create a component download command";
            failedMessage = "Component download command failed";

            return new Objects.CommandStatus(eStatus.Success, "");
        }
    }
}
