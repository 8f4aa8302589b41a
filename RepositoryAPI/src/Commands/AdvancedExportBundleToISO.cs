/*
 * Builds a bootable ISO from the Linux bundles of an export request on a background STA thread,
 * using ExportBundlesReceiver.ExportToISO. ExecuteThread picks the custom script mode from the
 * append and replace flags, narrows SelectedBundles to Linux bundles and refuses to export when
 * they hold no components. It records the outcome in m_bSuccess and m_strError. GetProgress and
 * GetReport read those fields, delete the output folder on failure and show the error, while the
 * flag set by Cancel keeps GetProgress from treating a cancelled run as a failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;
using Utilities;
using Utilities.BRIVOVO;
using RepositoryAPI.Receiver;
using RepositoryManager.Utilities;
using RollingLog;

namespace RepositoryAPI.Commands
{
    public class AdvancedExportBundleToISO : IAdvancedCommand
    {
        ExportData exportData;
        ExportBundlesReceiver exportReceiver;
        Thread exportThread;
        /// <summary>
        /// Starts true, so progress is shown normally until the thread records a failure.
        /// </summary>
        bool m_bSuccess = true;
        string m_strError = string.Empty;
        /// <summary>
        /// Set by Cancel so that GetProgress does not report a cancelled run as an error.
        /// </summary>
        bool m_bCancel;

        public AdvancedExportBundleToISO(ExportData exportData)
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
            // Append only gives postBoot and replace only gives outBoot; with both set or neither
            // set, the mode stays none.
            BRIVOVOUtilities.enumCustomScript scriptType = BRIVOVOUtilities.enumCustomScript.none;

            if (exportData.AppendScript && !exportData.ReplaceScript)
                scriptType = BRIVOVOUtilities.enumCustomScript.postBoot;

            if (!exportData.AppendScript && exportData.ReplaceScript)
                scriptType = BRIVOVOUtilities.enumCustomScript.outBoot;

            // OSType is lowercased before the comparison, so Linux and LINUX both match.
            List<IBundle> linuxbundles =
                exportData.SelectedBundles.Where(b => b.OSType.ToLower() == "linux").ToList();

            // SelectedBundles is overwritten with the filtered list, so the bundle count in
            // GetReport counts only Linux bundles.
            exportData.SelectedBundles = linuxbundles;

            // Return if no bundles are selected.
            if (NumberComponents(exportData.SelectedBundles) == 0)
            {
                m_bSuccess = false;
                m_strError = "No components found in bundles.";
                return;
            }

            // m_strError is passed by ref, so the receiver's error text becomes the message shown
            // by GetProgress and GetReport.
            m_bSuccess = exportReceiver.ExportToISO(exportData.CustomBundleScript,
                scriptType, exportData.OutPutFolder, exportData.Repository, exportData.SelectedBundles, ref m_strError);
        }

        /// <summary>
        /// Returns the total number of components in all the bundles.
        /// </summary>
        private static int NumberComponents(List<IBundle> bundles)
        {
            // Each IBundle is converted to Bundle because the component list is read from the
            // concrete type. Example: bundles with 3 and 0 components give 3, so the export goes
            // ahead.
            List<Bundle> bundlesCast = bundles.ConvertAll(TypeConverter.ArbitraryCast<IBundle, Bundle>());
            return bundlesCast.Sum(bundle => bundle.Components.Count);
        }


        public Interfaces.Applications.Objects.IStatus AlternateAction()
        {
            throw new NotSupportedException();
        }

        public IStatus Cancel()
        {
            // The flag is set before the receiver is cancelled, so a poll during the stop does not
            // delete the folder as if the export had failed.
            m_bCancel = true;
            exportReceiver.SetCancel();
            if (exportThread.IsAlive)
            {
                // Join has no timeout, so Cancel blocks until the worker returns.
                exportThread.Join();
            }
            return new CommandStatus(eStatus.Cancelled, "Cancelled export to ISO");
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
            // Each poll after a failure deletes the output folder if it is present and logs the
            // error again.
            if (!m_bSuccess && !m_bCancel)
            {
                if (System.IO.Directory.Exists(exportData.OutPutFolder))
                {
                    try
                    {
                        Utilities.FileIOOperations.DeleteReadFilesAndDir(exportData.OutPutFolder);
                    }
                    catch (Exception ex)
                    {
                        RollingTrace.TraceError("Error deleting output directory: " + ex.Message);
                    }
                }
                RollingTrace.TraceError("Error creating ISO image: " + m_strError);
                IStatus _istatus = new CommandStatus(eStatus.Failure, m_strError);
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

            if (m_bSuccess)
            {


                report = new SimpleReport
                {
                    Title = "ISO Creation",
                    Body =
                        string.Format("Bootable ISO created at {0}\n{1} Bundles added",
                                      exportData.OutPutFolder, exportData.SelectedBundles.Count),
                    StatusIcon = SimpleReport.STATUS_ICON_SUCCESS,
                    StatusMessage = "ISO creation was successful."
                };
            }
            else
            {
                // The failure report removes any partial output and points the user to the Log
                // folder under the local application data directory.
                if (System.IO.Directory.Exists(exportData.OutPutFolder))
                {
                    Utilities.FileIOOperations.DeleteReadFilesAndDir(exportData.OutPutFolder);
                }
                var currentUserFolder = new System.IO.DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
                var resultfolder = System.IO.Path.Combine(currentUserFolder.FullName, "RepositoryManager\\Log");

                // An empty error text is shown as Unknown.
                report = new SimpleReport
                {
                    Title = "ISO Creation",
                    Body = string.Format("Bootable ISO creation failed with error: \n{0}\nFor more details refer to the runtime log at {1}", string.IsNullOrEmpty(m_strError) ? "Unknown" : m_strError, resultfolder),
                    StatusIcon = SimpleReport.STATUS_ICON_FAILURE,
                    StatusMessage = "ISO creation failed!"
                };
            }

            return report;
        }

        #endregion
    }
}
