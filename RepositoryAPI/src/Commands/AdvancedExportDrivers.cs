/*
 * Runs a driver-pack export on its own STA thread and exposes it through the IAdvancedCommand
 * operations. Execute starts the thread and returns at once. The thread calls
 * ExportBundlesReceiver.ExtractDriversFull, adds the failed components to FailedResults, and
 * deletes the output folder if the export reports failure. GetProgress and GetReport read the
 * shared receiver's state during or after the run. Cancel sets the receiver's cancel flag and then
 * waits for the thread. ParentWindow must be set before Execute, because the thread copies it to
 * the receiver when it starts.
 */
using System.Collections.Generic;
using System.Threading;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryAPI.Receiver;
using RepositoryController.Objects;

namespace RepositoryAPI.Commands
{
    public class AdvancedExportDrivers : IAdvancedCommand
    {
        private readonly ExportBundlesReceiver exportBundlesReceiver;
        private string strMessage = string.Empty;
        private readonly List<IBundle> m_lstBundles;
        private List<IComponent> failedResults;
        private readonly string m_strOutTarget;
        private readonly Thread exportThread;
        private bool m_bSuccess;

        public object ParentWindow;

        public AdvancedExportDrivers(List<IBundle> lstBundles, string strOutTarget)
        {
            m_lstBundles = lstBundles;
            m_strOutTarget = strOutTarget;
            failedResults = new List<IComponent>();
            exportBundlesReceiver = new ExportBundlesReceiver();
            // The thread is created once per instance, and a Thread can only be started once, so
            // Execute may be called at most once; a second call throws ThreadStateException.
            // SetApartmentState is only allowed before Start, which is why it is set here.
            exportThread = new Thread(ExecuteThread);
            exportThread.SetApartmentState(ApartmentState.STA);
            

        }

        public IStatus Execute()
        {
            // SUCCESS here only means the thread was started; the export's real outcome comes
            // later through GetReport and FailedResults.
            exportThread.Start();
            return new CommandStatus(eStatus.SUCCESS);
        }

        private void ExecuteThread()
        {
            // ExtractDriversFull replaces this list with a new one, so its contents are appended
            // to failedResults afterwards rather than shared, and any list assigned through the
            // setter keeps its earlier entries.
            List<IComponent> failures = new List<IComponent>();
            exportBundlesReceiver.ParentWindow = ParentWindow;
            m_bSuccess = exportBundlesReceiver.ExtractDriversFull(
                m_strOutTarget, m_lstBundles, ref failures, ref strMessage);
            failedResults.AddRange(failures);

            if (!m_bSuccess)
            {
                // Remove any folders left over from the failure
                try
                {
                    // If cleanup fails, the error is only logged so the thread still ends
                    // normally.
                    Utilities.FileIOOperations.DeleteReadFilesAndDir(m_strOutTarget);
                }
                catch (System.Exception ex)
                {
                    RollingLog.RollingTrace.TraceError("Error deleting output directory: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Returns a list of failed components that could not be exported to the driver pack
        /// </summary>
        public List<IComponent> FailedResults
        {
            get
            {
                return failedResults;
            }
            set
            {
                failedResults = value;
            }
        }

        public IStatus AlternateAction()
        {
            // Always throws; this command has no alternate action.
            throw new System.NotSupportedException();
        }

        public IStatus Cancel()
        {
            exportBundlesReceiver.SetCancel();

            if (exportThread.IsAlive)
            {
                // Join blocks the caller until the export notices the cancel flag and returns.
                // CANCELLED is returned even if the thread had already finished.
                exportThread.Join();
            }
            return new CommandStatus(eStatus.CANCELLED, "Cancelled export to driver pack");
        }

        public IStatus Undo()
        {
            // erase target folder
            try
            {
                // Undo reports SUCCESS even when the deletion throws; the error is only logged.
                Utilities.FileIOOperations.DeleteReadFilesAndDir(m_strOutTarget);
            }
            catch (System.Exception ex)
            {
                RollingLog.RollingTrace.TraceError("Error deleting output directory: " + ex.Message);
            }

            return new CommandStatus(eStatus.SUCCESS);
        }

        public IProgress GetProgress()
        {
            // Completed and Total come from the receiver's counters, which the export updates
            // while it runs; ThreadAlive lets a caller tell when the export has ended.
            Progress p = new Progress
            {
                Message = exportBundlesReceiver.CurrentMessage,
                Completed = exportBundlesReceiver.StepNum,
                Total = exportBundlesReceiver.TotalSteps,
                ThreadAlive = exportThread.IsAlive
            };
            return p;
        }

        public IReport GetReport()
        {
            // Null until ExtractDriversFull builds a report; an early failure in the component
            // lookup returns without building one.
            return exportBundlesReceiver.GetDriverPackReport();
        }
    }
}
