/*
 * Exports the selected bundles as an SUU ISO or an SUU directory on a background STA thread
 * through ExportBundlesReceiver. ExecuteThread first drops the bundles that the controller's SUU
 * validation rejects and those whose OS type is any, editing exportData.SelectedBundles in place,
 * and fails when no bundles remain. The outcome is kept in m_result and message, which GetProgress
 * and GetReport read; a failure not caused by Cancel deletes the output folder. Cancel waits up to
 * three seconds for the thread and then aborts it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;
using Utilities;
using RepositoryAPI.Receiver;
using RepositoryManager.Utilities;
using RollingLog;

namespace RepositoryAPI.Commands
{
    public class AdvancedExportBundleToSUU : IAdvancedCommand
    {
        ExportData exportData;
        ExportBundlesReceiver exportReceiver;
        string message;
        Thread exportThread;
        /// <summary>
        /// Starts true, and stays true when neither export flag is set, because no export branch
        /// runs in that case.
        /// </summary>
        bool m_result = true;
        /// <summary>
        /// Set by Cancel so that GetProgress does not treat the stop as a failed export.
        /// </summary>
        bool m_bCancel;

        public AdvancedExportBundleToSUU(ExportData exportData)
        {
            exportReceiver = new ExportBundlesReceiver();
            this.exportData = exportData;
            exportThread = new Thread(ExecuteThread);
            exportThread.SetApartmentState(ApartmentState.STA);
        }

        #region IAdvancedCommand Members

        public IStatus Execute()
        {
            exportThread.Start();
            return new CommandStatus(eStatus.Success, "Export SUU thread started");
        }

        public void ExecuteThread()
        {
            // Both helpers remove items from the list itself, so exportData.SelectedBundles ends
            // up holding only the bundles left for the export and for the report's count.
            RemoveNoPlatformBundles(ref exportData.SelectedBundles);
            RemoveAnyOSBundles(ref exportData.SelectedBundles);

            // Example: of three bundles, one fails validation and one has OS type Any, so one
            // bundle is left and the export goes ahead; if all are removed, the run fails with the
            // message below.
            if (exportData.SelectedBundles.Count == 0)
            {
                m_result = false;
                message = "No bundles found for export to destination.";
                return;
            }
            else
            {
                // ISO wins when both flags are set; with neither set, nothing is exported and
                // m_result stays true.
                if (exportData.ExportToSUUISO)
                {
                    m_result = exportReceiver.ExportToSuuIso(exportData.OutPutFolder, exportData.SelectedBundles, ref message);
                }
                else if (exportData.ExportToSUUDirectory)
                {
                    m_result = exportReceiver.ExportToSuuDirectory(exportData.OutPutFolder, exportData.SelectedBundles, ref message);
                }
            }
        }


        public Interfaces.Applications.Objects.IStatus AlternateAction()
        {
            throw new NotSupportedException();
        }

        public IStatus Cancel()
        {
            m_bCancel = true;
            exportReceiver.SetCancel();
            if (exportThread.IsAlive)
            {
                // Waits up to 3000 ms for the worker to notice the cancel; a thread still running
                // after that is aborted.
                exportThread.Join(3000);
            }
            if (exportThread.IsAlive)
            {
                exportThread.Abort();
            }
            return new CommandStatus(eStatus.Cancelled, "Cancelled export to SUU");
        }

        public IStatus Undo()
        {
            try
            {
                Utilities.FileIOOperations.DeleteReadFilesAndDir(exportData.OutPutFolder);
            }
            catch (Exception ex)
            {
                RollingTrace.TraceError("Error deleting output directory: " + ex.Message);
            }
            return new CommandStatus(eStatus.Success);
        }

        public IProgress GetProgress()
        {
            // Every poll after a failure tries the delete again; any exception is logged and the
            // failure progress is still returned.
            if (!m_result && !m_bCancel)
            {
                try
                {
                    Utilities.FileIOOperations.DeleteReadFilesAndDir(exportData.OutPutFolder);
                }
                catch (Exception ex)
                {
                    RollingTrace.TraceError("Error deleting output directory: " + ex.Message);
                }

                IStatus _istatus = new CommandStatus(eStatus.Failure, message);
                return new Progress(_istatus);
            }
            var progress = new Progress
            {
                Message = exportReceiver.CurrentMessage,
                Completed = exportReceiver.StepNum,
                Total = exportReceiver.TotalSteps,
                ThreadAlive = exportThread.IsAlive
            };
            return progress;
        }

        public IReport GetReport()
        {
            SimpleReport report = null;

            // Format index 2 holds the word ISO or directory, taken from ExportToSUUISO, so a run
            // with neither flag set is labelled directory.
            if (m_result)
            {
                report = new SimpleReport
                {
                    Title = "SUU Creation",
                    Body =
                        string.Format("SUU {2} created at {0}\n{1} Bundles exported",
                                      exportData.OutPutFolder, exportData.SelectedBundles.Count,
                                      exportData.ExportToSUUISO ? "ISO" : "directory"),
                    StatusIcon = SimpleReport.STATUS_ICON_SUCCESS,
                    StatusMessage = string.Format("SUU {0} created successfully.",
                                                  exportData.ExportToSUUISO ? "ISO" : "directory")
                };
            }
            else
            {
                // Partial output is removed before the failure report is built; message holds the
                // text set by ExecuteThread or by the receiver.
                if (System.IO.Directory.Exists(exportData.OutPutFolder))
                {
                    Utilities.FileIOOperations.DeleteReadFilesAndDir(exportData.OutPutFolder);
                }
                report = new SimpleReport
                {
                    Title = "SUU Creation",
                    Body = string.Format("SUU {0} creation failed with error \n{1}",
                                         exportData.ExportToSUUISO ? "ISO" : "directory", message),
                    StatusIcon = SimpleReport.STATUS_ICON_FAILURE,
                    StatusMessage = string.Format("SUU {0} creation failed!",
                                                  exportData.ExportToSUUISO ? "ISO" : "directory")
                };
            }

            return report;

        }

        #endregion

        /// <summary>
        /// Remove bundles that are NOT Platform specific.
        /// </summary>
        private void RemoveNoPlatformBundles(ref List<IBundle> bundles)
        {
            if (bundles != null)
            {
                // The controller fills bundleValidation through the ref argument, and each entry
                // whose BundleIsValid is false has its bundle removed; if the dictionary stays
                // null, no bundle is removed.
                var iController = RepositoryManager.Utilities.Utility.CreateController();
                Dictionary<IBundle, IBundleValidation> bundleValidation = null;
                iController.ValidateBundlesAreSuitableForSUUExport(bundles, ref bundleValidation);

                if (bundleValidation != null)
                {
                    foreach (var keyValue in bundleValidation)
                    {
                        if (!keyValue.Value.BundleIsValid)
                        {
                            bundles.Remove(keyValue.Key);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Remove any OS Bundles from selection
        /// </summary>
        private void RemoveAnyOSBundles(ref List<IBundle> bundles)
        {

            if (bundles != null)
            {
                // The loop runs over a copy because removing items from the list being enumerated
                // would throw InvalidOperationException.
                var bundlesCopy = new List<IBundle>(bundles);
                foreach (var bundle in bundlesCopy)
                {
                    // Both sides are lowercased, so Any, ANY and any all match.
                    if (bundle.OSType.ToLower() == ("ANY").ToLower())
                    {
                        bundles.Remove(bundle);
                    }
                }
            }

        }

    }
}
