/*
 * Computes component file sizes on a background thread and exposes the work as a command that can
 * be started, skipped, cancelled and polled. The constructor only creates the thread, Execute
 * starts it and returns at once, and ExecuteThread replaces m_Sizes with the table returned by the
 * ComponentSize receiver. Callers poll GetProgress while the thread runs, then read ExecuteStatus
 * and GetReport. ExecuteStatus stays null until ExecuteThread completes.
 */
using System;
using System.Data;
using System.Threading;
using Utilities;
using Utilities.BRIVOVO;
using Interfaces.Applications.Objects;

namespace RepositoryController
{
    internal class AdvancedComponentSizes : Interfaces.Applications.IAdvancedCommand
    {
        private ComponentSize componentSizeReceiver;

        public Thread loadThread;
        private DataTable m_Sizes;
        private string m_strprotocol;
        private DataTable m_dtFilesTable;
        private string m_strbaseocation;
        private Interfaces.Applications.Objects.IStatus executeStatus;

        public AdvancedComponentSizes(string strProtocol, string strBaselocation, DataTable dtFilesTable, ref DataTable dtSizes)
        {
            // Holds the caller's table until ExecuteThread overwrites it with the receiver's
            // result.
            this.m_Sizes = dtSizes;

            this.m_strprotocol = strProtocol;
            this.m_strbaseocation = strBaselocation;
            this.m_dtFilesTable = dtFilesTable;

            this.componentSizeReceiver = new ComponentSize(ref dtSizes);
            // The thread is created but not started here, and a Thread can be started only once,
            // so calling Execute twice throws.
            this.loadThread = new Thread(new ThreadStart(ExecuteThread));
        }

        private void ExecuteThread()
        {
            this.m_Sizes = componentSizeReceiver.GetComponentSizes(m_strprotocol, m_strbaseocation, m_dtFilesTable);
            // This is reached only if GetComponentSizes returns normally, so after an abort or
            // exception ExecuteStatus remains null.
            executeStatus = new Objects.CommandStatus(Interfaces.Applications.Objects.eStatus.SUCCESS);
        }

        #region IAdvancedCommand Members

        public Interfaces.Applications.Objects.IStatus ExecuteStatus
        {
            get { return executeStatus; }
        }

        public Interfaces.Applications.Objects.IStatus Execute()
        {
            loadThread.Start();
            // SUCCESS here means the load has started, not that it has finished.
            return new Objects.CommandStatus(Interfaces.Applications.Objects.eStatus.SUCCESS, "Loading sizes started.");
        }

        public Interfaces.Applications.Objects.IStatus AlternateAction()
        {
            // The receiver handles the skip itself; its ActivateAction flag, reported through
            // GetProgress, tells the caller when this action is offered.
            componentSizeReceiver.SkipOperation();
            return new Objects.CommandStatus(Interfaces.Applications.Objects.eStatus.SUCCESS, "Loading sizes skipped.");
        }

        public Interfaces.Applications.Objects.IStatus Cancel()
        {
            if (loadThread.IsAlive)
            {
                loadThread.Abort();
            }
            // Returns FAILED even when the thread had already finished.
            return new Objects.CommandStatus(Interfaces.Applications.Objects.eStatus.FAILED, "Loading sizes has been aborted");
        }

        public Interfaces.Applications.Objects.IStatus Undo()
        {
            // Cannot be undone
            return new Objects.CommandStatus(Interfaces.Applications.Objects.eStatus.SUCCESS);
        }

        public Interfaces.Applications.Objects.IProgress GetProgress()
        {
            // Each call takes a fresh snapshot of counters that the worker thread may still be
            // updating.
            Interfaces.Applications.Objects.IProgress progObj = new Objects.Progress()
            {
                Completed = componentSizeReceiver.StepNum,
                Total = componentSizeReceiver.TotalSteps,
                Message = componentSizeReceiver.CurrentMessage,
                ActivateAltAction = componentSizeReceiver.ActivateAction,
                ThreadAlive = loadThread.IsAlive
            };
            return progObj;
        }

        public Interfaces.Applications.Objects.IReport GetReport()
        {
            // A warning needs both the receiver's flag and at least one row with bytes of -2;
            // otherwise an empty report is returned.
            if (componentSizeReceiver.ComponentsNotFound &&
                m_Sizes != null && m_Sizes.Select("bytes = -2").Length > 0)
            {
                Objects.SimpleReport report = new Objects.SimpleReport();
                report.Title = "Missing File Size information";
                report.Body = "File size information could not be retrieved for some files.\nThe size information has been marked as \"Unknown\" for these files.";
                report.StatusIcon = Objects.SimpleReport.STATUS_ICON_WARNING;
                report.StatusMessage = "Warning: File sizes missing";

                return report;
            }
            else
            {
                return new Objects.SimpleReport();
            }
        }
        #endregion
    }
}
