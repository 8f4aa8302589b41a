/*
 * Shows the final summary of a bundle export before it runs: it lists the selected bundles,
 * describes the chosen destination, and checks that the bundles fit the chosen export mode. The
 * constructor prepares an empty six-column DataTable, and UserControl_Loaded fills it on every
 * load. It first runs the OS-type checks, then either the SUU check through the repository
 * controller or the per-component OS match, adding one row per problem through
 * AddBundleValidationError. ShowValidationErrors runs last and shows the errors button only when
 * rows exist. Clicking that button hands the same table to BundleExportErrorForm.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using Torritix.LORMETO.UI.Forms.Wizards;
using Torritix.LORMETO.UI.Forms.Wizards.StepControls;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;

namespace Torritix.LORMETO.UI.Forms.Wizards.StepControls
{
    public partial class ctrlExportBundlesSummary : UserControl
    {
        #region Member Variables
        /// <summary>
        /// Holds one row per validation problem found during the last load. Its column names must
        /// match the keys written in AddBundleValidationError.
        /// </summary>
        DataTable dtValidationErrors = new DataTable();
        IWizard m_parent;
        /// <summary>
        /// The export options object passed in by the caller. This step only reads it, except that
        /// the constructor creates it when it is null.
        /// </summary>
        ExportData m_exportBundlesData;
        #endregion

        #region Implementation

        /// <summary>
        /// Because the options are passed by ref, a null argument is replaced in the caller's
        /// variable too, so the caller and this step work on the same new ExportData.
        /// </summary>
        public ctrlExportBundlesSummary(IWizard parent, ref ExportData exportBundlesData)
        {
            InitializeComponent();

            m_parent = parent;
            if (exportBundlesData == null)
            {
                exportBundlesData = new ExportData();
            }
            m_exportBundlesData = exportBundlesData;

            //Set the script visibility
            EnableCustomScriptSummary(false);

            //Hide the error and warning button
            this.lblErrorsAndWarnings.Visibility = Visibility.Hidden;
            // Hidden keeps the label and button in the layout while they are invisible. After a
            // load, ShowValidationErrors sets them to Visible or Collapsed.
            btnErrors_Warnings.Visibility = Visibility.Hidden;

            //Start to construct validation data table
            dtValidationErrors.Columns.Add(new System.Data.DataColumn("Type", typeof(System.String)));
            // The column order here sets the column order the error form receives; rows are always
            // filled by column name.
            dtValidationErrors.Columns.Add(new System.Data.DataColumn("Bundle", typeof(System.String)));
            dtValidationErrors.Columns.Add(new System.Data.DataColumn("Component", typeof(System.String)));
            dtValidationErrors.Columns.Add(new System.Data.DataColumn("Error", typeof(System.String)));
            dtValidationErrors.Columns.Add(new System.Data.DataColumn("BundleType", typeof(System.String)));
            dtValidationErrors.Columns.Add(new System.Data.DataColumn("Action", typeof(System.String)));
        }

        /// <summary>
        /// Order matters here: validation rows must all be added before ShowValidationErrors reads
        /// the row count at the end, and the table is cleared first so an earlier load's rows are
        /// not counted again.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            m_parent.SetTitle("Export Summary");

            string strSelectedComponents = "";

            // Loaded can run more than once for the same control, and without this reset every
            // reload would add a second copy of each validation row.
            if (dtValidationErrors.Rows.Count > 0)
            {
                //Need to reset error data table
                dtValidationErrors.Clear();
            }

            // Every branch appends the bundle name and a CRLF, so each selected bundle is listed
            // on its own line whatever its OS type or export mode.
            foreach (IBundle bundle in m_exportBundlesData.SelectedBundles)
            {
                if (m_exportBundlesData.ExportDriverPack && bundle.OSType.ToLower() == "windows")
                {
                    //Create driver pack and only export windows bundles
                    strSelectedComponents += bundle.Name + "\r\n";
                }
                else if (m_exportBundlesData.ExportDriverPack && (bundle.OSType.ToLower() == "linux"))
                {
                    //Not supported: linux bundles cannot export raw driver packs
                    strSelectedComponents += bundle.Name + "\r\n";
                }
                else if (m_exportBundlesData.ExportToISO && bundle.OSType.ToLower() == "linux")
                {
                    //Bootable ISO only supports implied bundle type of Linux
                    strSelectedComponents += bundle.Name + "\r\n";
                }
                else if (m_exportBundlesData.ExportToISO && (bundle.OSType.ToLower() == "windows"))
                {
                    //Not supported: windows bundles cannot export a bootable iso
                    strSelectedComponents += bundle.Name + "\r\n";
                }
                else
                {
                    strSelectedComponents += bundle.Name + "\r\n";
                }
            }

            ///Validate the OS selection criteria for options with an implied OS
            ValidateAnyOSCombinations();

            // The two SUU modes use the controller-based check. All other modes use the local
            // component OS-type check, which can also disable the Next button.
            if( m_exportBundlesData.ExportToSUUDirectory || m_exportBundlesData.ExportToSUUISO ) 
            {
                BundlesAreValidForSuuExport();
            }
            else
            {
                //CheckBundleComponentOsTypeMatch() only inserts values if there is an error or warning.
                //We don't want to do this if we are exporting to an SUU because verification 
                // exchanges the validity code with the more correct BundlesAreValidForSuuExport()
                CheckBundleComponentOsTypeMatch(m_exportBundlesData.SelectedBundles);
            }

            ///Show selected bundles
            txtSelectedBundles.Text = strSelectedComponents;

            ///Show the destination properites
            ///Create the export data based on parameters 
            ///
            string strDestinationProperites="";
            // Only the first export flag that is true sets the destination text, checked in the
            // order ISO, SUU ISO, SUU directory, driver pack, light weight, existing, new. If no
            // flag is set, the text box and script visibility stay as they were.
            if (m_exportBundlesData.ExportToISO)
            {
                strDestinationProperites = "Exporting Bundles to ISO....\r\n";
                strDestinationProperites += "ISO Output Directory: " + m_exportBundlesData.OutPutFolder;
                txtDestinationProperties.Text = strDestinationProperites;
                // Only the bootable ISO mode shows the custom script, and it shows the script text
                // from the export options.
                EnableCustomScriptSummary(true);
                txtboxCustomScript.Text = m_exportBundlesData.CustomBundleScript;
            }
            else if (m_exportBundlesData.ExportToSUUISO)
            {
                strDestinationProperites = "Exporting Bundles to SUU ISO....\r\n";
                strDestinationProperites += "ISO Output Directory: " + m_exportBundlesData.OutPutFolder;
                txtDestinationProperties.Text = strDestinationProperites;
                EnableCustomScriptSummary(false);
            }
            else if (m_exportBundlesData.ExportToSUUDirectory)
            {
                strDestinationProperites = "Exporting Bundles as SUU to Directory....\r\n";
                strDestinationProperites += "SUU Output Directory: " + m_exportBundlesData.OutPutFolder;
                txtDestinationProperties.Text = strDestinationProperites;
                EnableCustomScriptSummary(false);
            }
            else if (m_exportBundlesData.ExportDriverPack)
            {
                strDestinationProperites = "Exporting Drivers....\r\n";
                strDestinationProperites += "Driver Output Directory: " + m_exportBundlesData.OutPutFolder;
                txtDestinationProperties.Text = strDestinationProperites;
                EnableCustomScriptSummary(false);
            }
            else if (m_exportBundlesData.ExportLightWeightDeploy)
            {
                strDestinationProperites = "Exporting light weight deployment scripts....\r\n";
                strDestinationProperites += "Output Directory: " + m_exportBundlesData.OutPutFolder;
                txtDestinationProperties.Text = strDestinationProperites;
                EnableCustomScriptSummary(false);
            }
            else if (m_exportBundlesData.ExportToExisting)
            {
                strDestinationProperites = "Exporting bundles to existing repository(s)....\r\n";
                // Lists one line per selected repository. With no repositories selected, only the
                // heading line is shown.
                foreach (IRepository repo in m_exportBundlesData.SelectedRepositories)
                {
                    strDestinationProperites += "Repository: " + Utility.GetRepositoryName(repo) + "\r\n";
                }
                txtDestinationProperties.Text = strDestinationProperites;
                EnableCustomScriptSummary(false);
            }
            else if (m_exportBundlesData.ExportToNew)
            {
                strDestinationProperites =
                    string.Format("Exporting bundles to new repository\r\nRepository Name: {0}",
                    m_exportBundlesData.strNewRepositoryName);
                txtDestinationProperties.Text = strDestinationProperites;
                EnableCustomScriptSummary(false);
            }

            //Show the error controls on this page only if there are validation errors
            ShowValidationErrors();
        }
        #endregion

        #region Control Event
        //Handle error and warning button click event
        private void btnErrors_Warnings_Click(object sender, RoutedEventArgs e)
        {
            // The dialog is modal, so this handler returns only after the user closes the error
            // list.
            ControlLibrary.Controls.Dialog.DialogBox dlg = new ControlLibrary.Controls.Dialog.DialogBox();
            dlg.Title = "Errors and Warnings";
            dlg.EnableDoNotShowThisAgain = false;
            dlg.IconType = ControlLibrary.Controls.Dialog.IconType.Warning;
            dlg.ResizeMode = ResizeMode.NoResize;
            dlg.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch;
            dlg.VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch;
            // The form receives the table itself rather than a snapshot, so it shows whatever rows
            // the last load produced.
            BundleExportErrorForm content = new BundleExportErrorForm(dtValidationErrors);
            dlg.MainContent = content;
            dlg.ShowDialog();
        }
        #endregion

        #region Implementation
        /// <summary>
        /// Show custom bundle setting
        /// </summary>
        /// <param name="bDisplay"></param>
        private void EnableCustomScriptSummary(bool bDisplay)
        {
            //Enable the custom scrip summary
            if (bDisplay)
            {
                //Change the visibility of custom script to visiable
                lblCustomBundleScript.Visibility = System.Windows.Visibility.Visible;
                // Collapsed in the else branch removes both controls from the layout, so the space
                // they use is given back to the other controls.
                txtboxCustomScript.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                lblCustomBundleScript.Visibility = System.Windows.Visibility.Collapsed;
                txtboxCustomScript.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Show validation errors
        /// </summary>
        private void ShowValidationErrors()
        {
            //Only show validation errors when there are errors
            if (dtValidationErrors.Rows.Count > 0)
            {
                // The label and button are shown only when the current load added at least one
                // row, whether it is an error or a warning.
                lblErrorsAndWarnings.Visibility = Visibility.Visible;
                btnErrors_Warnings.Visibility = Visibility.Visible;
            }
            else
            {
                lblErrorsAndWarnings.Visibility = Visibility.Collapsed;
                btnErrors_Warnings.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Check bundle os type matching
        /// </summary>
        /// <param name="bundles"></param>
        private void CheckBundleComponentOsTypeMatch(List<IBundle> bundles)
        {
            // ArbitraryCast uses "as", so any entry that is not the concrete repository Bundle
            // type becomes null in this list.
            List<RepositoryController.Objects.Bundle> bundleList = bundles.ConvertAll(TypeConverter.ArbitraryCast<IBundle, RepositoryController.Objects.Bundle>());
            // Counts usable components across all selected bundles together, not per bundle. A
            // component counts only if the current export mode can use its OS type.
            int validComponentCount = 0;
            foreach (RepositoryController.Objects.Bundle bundle in bundleList)
            {
                List<IComponent> icomponents = new List<IComponent>(bundle.Components);
                List<RepositoryController.Objects.Component> components =                    icomponents.ConvertAll(TypeConverter.ArbitraryCast<IComponent, RepositoryController.Objects.Component>());

                // An empty bundle is reported only in driver pack, ISO and light weight modes. The
                // call passes bError as true, so the row shows as ERROR.
                if (components.Count == 0)
                {
                    //Still add the message but don't fail the bundle addition.
                    //TTP 54838  - After fixing the bug where bundles without components were
                    //causing the wrong validation errors to occur, the resulting errors and warnings
                    //did not exist.  Their is no case where we should not export the bundle, but this
                    //must be placed in the errors and warning as a warning.
                    if (m_exportBundlesData.ExportDriverPack || m_exportBundlesData.ExportToISO || m_exportBundlesData.ExportLightWeightDeploy)
                    {
                        AddBundleValidationError(bundle.Name, "NA", GetValidationErrorString(eValidationState.NoContentFound), true, bundle.OSType, GetValidationActionString(eValidationState.NoContentFound));
                    }
                }

                // Components whose cast fails are null and are skipped below. Components whose
                // file type code is neither enterprise Windows nor enterprise Linux are neither
                // checked nor counted.
                string bundleOsType = bundle.OSType;
                foreach (RepositoryController.Objects.Component component in components)
                {
                    if (component != null) //GTS 54983: There are components marked as deleted and not removed so server doesnt return any kind of file type code.
                    {
                        string fileTypeCode = component.FileTypeCode;

                        // Both sides are upper-cased, so the file type code is compared without
                        // regard to case.
                        if (fileTypeCode.ToUpper().Equals(Utilities.BRIVOVO.BRIVOVOComponents.EnterpriseWindows.ToUpper()))
                        {
                            //Windows
                            if (!bundleOsType.ToUpper().Equals(Utilities.BRIVOVO.BRIVOVOBundles.WindowsBundle.ToUpper()))
                            {
                                //Not matched
                                AddBundleValidationError(bundle.Name, component.FileName, GetValidationErrorString(eValidationState.OSTypeNotMatch), true, bundle.OSType, GetValidationActionString(eValidationState.OSTypeNotMatch, bundle.OSType));
                            }
                            // A Windows component counts for driver pack, light weight, new
                            // repository and repository exports, even when its OS type does not
                            // match the bundle. It never counts for ISO.
                            if (m_exportBundlesData.ExportDriverPack || m_exportBundlesData.ExportLightWeightDeploy ||
                                m_exportBundlesData.ExportToNew || m_exportBundlesData.ExportToRepository)
                            {
                                validComponentCount++;
                            }
                        }
                        else if (fileTypeCode.ToUpper().Equals(Utilities.BRIVOVO.BRIVOVOComponents.EnterpriseLinux.ToUpper()))
                        {
                            //Linux
                            if (!bundleOsType.ToUpper().Equals(Utilities.BRIVOVO.BRIVOVOBundles.LinuxBundle.ToUpper()))
                            {
                                //Not matched
                                AddBundleValidationError(bundle.Name, component.FileName, GetValidationErrorString(eValidationState.OSTypeNotMatch), true, bundle.OSType, GetValidationActionString(eValidationState.OSTypeNotMatch, bundle.OSType));
                            }
                            // A Linux component counts for light weight, new repository,
                            // repository and ISO exports, but not for driver packs.
                            if (m_exportBundlesData.ExportLightWeightDeploy ||
                                m_exportBundlesData.ExportToNew ||
                                m_exportBundlesData.ExportToRepository ||
                                m_exportBundlesData.ExportToISO)
                            {
                                //Bootable ISO generates a bootable media from linux bundle components.
                                validComponentCount++;
                            }
                        }
                    }
                }
            }

            // New repository and repository exports never block the job. In any other mode, zero
            // usable components adds a job-wide error and disables Next. For example, an ISO
            // export of one Windows bundle with two Windows components leaves the count at 0 and
            // triggers this.
            if (validComponentCount == 0 && !m_exportBundlesData.ExportToNew && !m_exportBundlesData.ExportToRepository)
            {
                //If there is no valid component on some export mode.
                //It is selected an valid export mode, which is not export to new or export to repository.
                AddBundleValidationError("NA", "NA", GetValidationErrorString(eValidationState.NoValidComponents), true, "NA", GetValidationActionString(eValidationState.NoValidComponents));
                // Only this branch touches the Next button; the else branch just clears the
                // description label.
                m_parent.EnableNextButton(false);
                this.lblFinalButtonDescription.Text = "The export job does not contain any valid components and cannot continue.";
            }
            else
            {
                //Clear the previous message
                this.lblFinalButtonDescription.Text = "";
            }
        }

        /// <summary>
        /// Add bundle validation errors
        /// </summary>
        /// <param name="strBundleName"></param>
        /// <param name="strComponentName"></param>
        /// <param name="strError"></param>
        /// <param name="bError"></param>
        /// <param name="strType"></param>
        private void AddBundleValidationError(string strBundleName, string strComponentName, string strError, bool bError, string strType, string strAction)
        {
            // Null or empty bundle, component and bundle type values are stored as "NA". Error and
            // action text are stored as given.
            DataRow dr = dtValidationErrors.NewRow();

            if (String.IsNullOrEmpty(strBundleName))
            {
                strBundleName = "NA";
            }
            dr["Bundle"] = strBundleName;

            if (String.IsNullOrEmpty(strComponentName))
            {
                strComponentName = "NA";
            }
            dr["Component"] = strComponentName;
            dr["Error"] = strError;

            if (String.IsNullOrEmpty(strType))
            {
                strType = "NA";
            }
            dr["BundleType"] = strType;
            dr["Action"] = strAction;

            // The bError flag chooses the Type column: true gives "ERROR", false gives "WARNING".
            if (bError == true)
            {
                //Add error
                dr["Type"] = "ERROR";
            }
            else
            {
                //Add warning
                dr["Type"] = "WARNING";
            }

            //Add the buinld validation to table
            dtValidationErrors.Rows.Add(dr);
        }

        /// <summary>
        /// Maps a validation state to the text shown in the Error column. Any state not listed here
        /// gets the generic unknown message.
        /// </summary>
        private static string GetValidationErrorString(eValidationState validationState)
        {
            switch (validationState)
            {
                case eValidationState.IllegalFileReplacement:
                    return "Illegal replacement of file";
                case eValidationState.OsNotMatch:
                    return "Bundle contains a component that does not support the same supported operating systems as the bundle supports.";
                case eValidationState.PlatformNotMatch:
                    return "Bundle contains a component that does not have support for the same platforms as the bundle.";
                case eValidationState.OSTypeNotMatch:
                    return "Bundle contains a component that is not for the same operating system type.";
                case eValidationState.NoPlatformSpecified:
                    return "SUU requires at least one platform per bundle";
                case eValidationState.NoContentFound:
                    return "Bundle does not contain any components";
                case eValidationState.NoValidComponents:
                    return "None of the bundles selected contain a valid component for this export.";
                default:
                    return "Unknown general error";
            }
        }

        private static string GetValidationActionString(eValidationState validationState)
        {
            // Passes "NONE" as the OS type, which does not equal "windows", so an OS-type mismatch
            // would get the Linux-bundle text. The callers use this overload only for states whose
            // text does not depend on OS.
            return GetValidationActionString(validationState, "NONE");
        }

        /// <summary>
        /// Get the action text for a validation state
        /// </summary>
        /// <param name="validationState"></param>
        /// <returns></returns>
        /// 
        //Build 1.6 TTP 47818: The wording used to describe the action taken when a component is left out was not consistent and wasn't effective.
        private static string GetValidationActionString(eValidationState validationState, string ostype)
        {
            // A null OS type counts as Windows. Any other value counts as Windows only when it
            // equals "windows" ignoring case.
            bool bIsWindows = true;
            if (ostype != null)
            {
                bIsWindows = ostype.ToLower() == "windows";
            }
            switch (validationState)
            {
                case eValidationState.IllegalFileReplacement:
                    return "The specified component from this bundle will not be included in the export job as part of the bundle.";
                case eValidationState.OsNotMatch:
                    return "This bundle will not be included in the export job. To correct this error remove the components from the bundle that do not support the operation system listed by the bundle.";
                case eValidationState.PlatformNotMatch:
                    return "This bundle will not be included in the export job. To correct this error remove the components from the bundle that do not support the platforms listed by the bundle.";
                case eValidationState.OSTypeNotMatch:
                    // Only the OS-type mismatch text depends on the bundle's OS. For a "Windows"
                    // bundle it tells the user to remove the Linux component; for "Linux" or "any"
                    // it tells them to remove the Windows component.
                    if (bIsWindows)
                    {
                        return "This bundle will not be included in the export job.  To correct this error remove the Linux component from the Windows bundle.";
                    }
                    else
                    {
                        return "This bundle will not be included in the export job.  To correct this error remove the Window component from the Linux bundle.";
                    }
                case eValidationState.NoPlatformSpecified:
                    return "This bundle will not be included in the export job. To correct this error select a bundle which specifies a platform. SUU requires bundles with a platform specified which it uses to compare with the target system.";
                case eValidationState.NoValidComponents:
                    return "No components are included in the export Job.  To correct this error select bundles that contain components for the export job.  The export job cannot be started.";
                case eValidationState.NoContentFound:
                    return "This bundle will not be included in the export Job.  To correct this error only select bundles that contain valid components for the export job.";
                default:
                    return "This bundle will not be included in the export job. An unknown error has occurred.";
            }
        }
        #endregion

        #region Validation
        /// <summary>
        /// Check whether there is anyOs combinations
        /// </summary>
        private void ValidateAnyOSCombinations()
        {
            // Each mode check below is a separate if, so one bundle can add a row for every
            // enabled mode that rejects its OS type. Bundles whose type is not windows, linux or
            // any pass every check.
            foreach (IBundle bundle in m_exportBundlesData.SelectedBundles)
            {
                bool bIsWindows = (bundle.OSType.ToLower() == "windows");
                bool bIsLinux = (bundle.OSType.ToLower() == "linux");
                bool bIsAny = (bundle.OSType.ToLower() == "any");
                //Make sure bundle OS list is supported for export mode 
                if (m_exportBundlesData.ExportDriverPack)
                {
                    // Driver pack export accepts only Windows bundles. Linux and "any" bundles
                    // each add an error row.
                    if (bIsLinux || bIsAny)
                    {
                        // 'Driver pack export is not supported for any bundle type' error
                        AddBundleValidationError(bundle.Name, "NA", 
                            "Linux bundles do not support extraction of driver files (Raw driver packs)", 
                            true, 
                            bundle.OSType, 
                            "This bundle will not be included in the export Job.  To correct this error only select bundles with a bundle type of windows for Raw Driver Pack export.");
                    }
                }

                ///The OS type might be "Any OS", but it shows exporting driverback arror, 
                /// so need to handle the circumstance
                if (m_exportBundlesData.ExportLightWeightDeploy)
                {
                    // Light weight deployment rejects only bundles whose type is "any".
                    if (bIsAny)
                    {
                        // 'Not Supported for any ostype" error
                        AddBundleValidationError(bundle.Name, "NA",
                            "Bundle does not support exporting to Light weight deployment scripts", 
                            true, 
                            bundle.OSType,
                            "This bundle will not be included in the export job.  To correct this error only select bundles with a bundle type of windows or Linux for Light Weight Deployment.  Bundles that do not specify a bundle type are not supported.");
                    }
                }

                if (m_exportBundlesData.ExportToISO)
                {
                    // Bootable ISO accepts only Linux bundles, so Windows and "any" bundles are
                    // rejected.
                    if (bIsWindows || bIsAny)
                    {
                        // 'Not supported for windows or any type' error
                        AddBundleValidationError(bundle.Name, "NA",
                            "Windows bundles are not supported for creating Bootable ISO.",
                            true, 
                            bundle.OSType,
                            " To correct this error only select bundles with a bundle type of Linux for Bootable ISO.  Bundle with a bundle type of windows are not support by Bootable ISO.");
                    }
                }

                // Both SUU modes reject only "any" bundles. Their other checks come from
                // BundlesAreValidForSuuExport.
                if (m_exportBundlesData.ExportToSUUISO || m_exportBundlesData.ExportToSUUDirectory)
                {
                    if (bIsAny)
                    {
                        // 'Not Supported for any ostype" error
                        AddBundleValidationError(bundle.Name, "NA",
                            "Bundle does not support exporting to SUU ISO or directory",
                            true,
                            bundle.OSType,
                            "This bundle will not be included in the export job.  To correct this error only select bundles with a bundle type of Linux or Windows for SUU export jobs.  Bundles that do not specify a bundle type are not supported.");
                    }
                }

            }
        } // End ValidateAnyOSCombinations()

        /// <summary>
        /// The controller fills a per-bundle validation result through the ref argument. Invalid
        /// bundles produce ERROR rows per failed state and component. Newer-version replacements
        /// produce WARNING rows for both valid and invalid bundles.
        /// </summary>
        private void BundlesAreValidForSuuExport()
        {
            var controller = Utility.CreateController();
            Dictionary<IBundle, IBundleValidation> extendedBundleValidation = null;
            controller.ValidateBundlesAreSuitableForSUUExport(m_exportBundlesData.SelectedBundles, ref extendedBundleValidation);

            // If the controller leaves the dictionary null, no rows are added.
            if (extendedBundleValidation != null)
            {
                foreach (var valpair in extendedBundleValidation)
                {
                    if (!valpair.Value.BundleIsValid)
                    {
                        for (int i = 0; i < valpair.Value.ValidationResults.Count; i++)
                        {
                            // Keys and Values of the results are read at the same index i to pair
                            // each validation state with its list of affected components.
                            var validationState = valpair.Value.ValidationResults.Keys.ElementAt(i);

                            // A state with no affected components still adds one bundle-level row,
                            // with "NA" as the component.
                            if (valpair.Value.ValidationResults.Values.ElementAt(i).Count == 0)
                            {
                                AddBundleValidationError(valpair.Key.Name,
                                      "NA",
                                      GetValidationErrorString(validationState),
                                      true,
                                      valpair.Key.OSType,
                                      GetValidationActionString(validationState, valpair.Key.OSType));
                            }

                            foreach (var component in valpair.Value.ValidationResults.Values.ElementAt(i))
                            {
                                // Every state except a file replacement adds one ERROR row per
                                // affected component.
                                if (validationState != eValidationState.IllegalFileReplacement)
                                {
                                    AddBundleValidationError(valpair.Key.Name,
                                          component.FileName,
                                          GetValidationErrorString(validationState),
                                          true,
                                          valpair.Key.OSType,
                                          GetValidationActionString(validationState, valpair.Key.OSType));
                                }
                                else
                                {
                                    List<string> componentErrors = valpair.Value.ComponentErrors;
                                    // Picks the component error strings that mention this
                                    // component's file name. The query is lazy, so Count and the
                                    // loop below each run it.
                                    IEnumerable<string> queryResult = from errorString in componentErrors
                                                                      where errorString.Contains(component.FileName)
                                                                      select errorString;
                                    if (queryResult.Count() > 0)
                                    {
                                        foreach (var result in queryResult)
                                        {
                                            //Remove the ID from the error string
                                            string shortName = result.Split(',').First<string>();
                                            AddBundleValidationError(valpair.Key.Name,
                                                  shortName,
                                                  string.Format("A newer version ({0}) was found. This component will be removed from the bundle in the destination SUU.", result.Split(',')[1]),
                                                  false,
                                                  valpair.Key.OSType,
                                                  "The specified component from this bundle will not be included in the export job as part of the bundle.");
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // For a valid bundle every listed component is looked up in the component
                        // errors, whatever its state, and each match is added only as a WARNING.
                        for (int i = 0; i < valpair.Value.ValidationResults.Count; i++)
                        {
                            foreach (var component in valpair.Value.ValidationResults.Values.ElementAt(i))
                            {
                                List<string> componentErrors = valpair.Value.ComponentErrors;
                                IEnumerable<string> queryResult = from errorString in componentErrors
                                                                  where errorString.Contains(component.FileName)
                                                                  select errorString;
                                if (queryResult.Count() > 0)
                                {
                                    foreach (var result in queryResult)
                                    {
                                        //Remove the ID from the error string
                                        string shortName = result.Split(',').First<string>();
                                        AddBundleValidationError(valpair.Key.Name,
                                              shortName,
                                              string.Format("A newer version ({0}) was found. This component will be removed from the bundle in the destination SUU.", result.Split(',')[1]),
                                              false,
                                              valpair.Key.OSType,
                                              "The specified component from this bundle will not be included in the export job as part of the bundle.");
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Supplies Converter delegates for List.ConvertAll between interface types and concrete
        /// types.
        /// </summary>
        public static class TypeConverter
        {
            /// <summary>
            /// Casts the source to the more specific derived version of itself.  It \n
            /// assumes you already checked the inheritence and the objects are in \n
            /// fact castable.
            /// 
            /// Taken From stack overflow:  
            /// http://stackoverflow.com/questions/855008/c-sharp-derived-from-anonymous-method-and-lambda-expressions
            /// </summary>
            /// <typeparam name="T"></typeparam>
            /// <typeparam name="TU"></typeparam>
            /// <returns></returns>
            public static Converter<T, TU> UpCast<T, TU>() where T : TU
            {
                // The constraint T : TU lets each item convert implicitly, so this delegate never
                // yields null for a non-null item.
                return delegate(T item)
                {
                    return item;
                };
            }

            /// <summary>
            /// Casts the source to the desired specification if it can.  \n
            /// If the source cannot be casted then a null is returned.
            /// 
            /// Taken From example on Msdn
            /// http://msdn.microsoft.com/en-us/library/bb549151.aspx
            /// </summary>
            /// <typeparam name="T"></typeparam>
            /// <typeparam name="TU"></typeparam>
            /// <returns></returns>
            public static Converter<T, TU> ArbitraryCast<T, TU>() where TU : class
            {
                // Uses "as", so an item that is not a TU, or a null item, becomes null instead of
                // throwing.
                return delegate(T item)
                {
                    return item as TU;
                };
            }
        }
    }
}
