/*
 * Builds the summary page of the copy-components wizard. Before the copy runs, it also checks
 * whether each selected component can be copied into its target bundles. SetSummary lists the
 * selected component file names and describes the chosen destination. For bundle destinations it
 * calls ComponentOperations.ValidateCopy for each component and bundle, and passes every non-empty
 * result to AddValidationError. When anything was collected, ShowValidationErrors reveals the
 * errors label and button, and the button opens a dialog that shows the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Torritix.LORMETO.UI.Forms.Wizards.StepControls;
using RM = Torritix.LORMETO.UI.Forms.Wizards;
using RepositoryManager.Utilities;
using InterfacesApp = Interfaces.Applications.Objects;
using System.Windows.Controls.Primitives;
using Torritix.LORMETO.UI.View;
using Torritix.LORMETO.UI.ViewModel;
using Interfaces.Applications.Objects;
using RollingLog;
using ValidationError = RepositoryManager.Utilities.ValidationError;

namespace Torritix.LORMETO.UI.Forms.Wizards.StepControls
{
    /// <summary>
    /// Interaction logic for ctrlExportComponentsSummary.xaml
    /// </summary>
    public partial class ctrlExportComponentsSummary : UserControl
    {
        private IWizard m_parent = null;
        private ExportData m_exportData = null;
        private ImportData m_importData = null;
        /// <summary>
        /// Cap on collected validation errors for the existing-bundle check. HasTooManyErrors uses
        /// a strict greater-than, so the loops stop only after the 1025th error has been added.
        /// </summary>
        private int MAXERRORALLOWED = 1024;
        /// <summary>
        /// Errors gathered by the last SetSummary run. Each run starts this as a new list, and the
        /// error dialog receives it unchanged.
        /// </summary>
        private List<ValidationError> _lstValidationErrors = new List<ValidationError>();

        /// <summary>
        /// Only stores references. The export and import data objects are shared, so the changes
        /// SetSummary makes to SelectedBundles and DirtyFlag are visible to anyone else holding the
        /// same objects.
        /// </summary>
        public ctrlExportComponentsSummary(ref ExportData exportData, ImportData importData, IWizard parent)
        {
            m_parent = parent;
            m_exportData = exportData;
            m_importData = importData;
            InitializeComponent();
        }

        /// <summary>
        /// Runs each time the step is shown. Next is always enabled here, even when validation
        /// errors are listed.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            m_parent.SetTitle("Copy Component Summary");
            m_parent.EnableNextButton(true);
            // The summary is rebuilt only when the dirty flag is set, so returning without changes
            // keeps the previous summary and error list. Clearing the flag afterwards makes the
            // next load skip the rebuild.
            if (m_exportData.DirtyFlag == true)
            {
                SetSummary();
                m_exportData.DirtyFlag = false;
            }
        }

        /// <summary>
        /// Shows the errors from the last SetSummary in a modal warning dialog. The button is
        /// visible only when that list is non-empty.
        /// </summary>
        private void btnErrors_Warnings_Click(object sender, RoutedEventArgs e)
        {
            ControlLibrary.Controls.Dialog.DialogBox dlgError = new ControlLibrary.Controls.Dialog.DialogBox();
            dlgError.Title = "Errors and Warnings";
            dlgError.EnableDoNotShowThisAgain = false;
            dlgError.IconType = ControlLibrary.Controls.Dialog.IconType.Warning;
            dlgError.ResizeMode = ResizeMode.NoResize;
            dlgError.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            dlgError.VerticalContentAlignment = VerticalAlignment.Stretch;
            ComponentCopyErrorForm errForm = new ComponentCopyErrorForm(_lstValidationErrors);
            dlgError.MainContent = errForm;
            dlgError.ShowDialog();
        }

        /// <summary>
        /// The destination flags are tried in order and the first true one wins. The error label
        /// and button are hidden first, so a rebuild that finds no errors leaves them hidden.
        /// </summary>
        private void SetSummary()
        {
            _lstValidationErrors = new List<ValidationError>();
            lblErrorsAndWarnings.Visibility = System.Windows.Visibility.Hidden;
            btnErrors_Warnings.Visibility = System.Windows.Visibility.Hidden;

            StringBuilder selectedComponentsAsString = new StringBuilder();
            // Each selected component's file name goes on its own CRLF-terminated line.
            foreach (InterfacesApp.IComponent component in m_exportData.SelectedComponents)
            {
                selectedComponentsAsString.Append(component.FileName);
                selectedComponentsAsString.Append("\r\n");
            }

            txtSelectedComponents.Text = selectedComponentsAsString.ToString();

            StringBuilder summaryString = new StringBuilder();
            // New bundle: lists the name, version, operating systems and platforms. Validation
            // then runs against only the first selected bundle, without the error cap used for
            // existing bundles.
            if (m_exportData.ExportToNewBundle == true)
            {
                summaryString.Append("Copying to New Bundle(s)....\r\n");
                summaryString.Append("Bundle Name: ");
                summaryString.Append(m_exportData.strBundleName);
                summaryString.Append("\r\n");
                summaryString.Append("Bundle Version: ");
                summaryString.Append(m_exportData.strBundleVersion);
                summaryString.Append("\r\n");

                summaryString.Append("\r\n");

                summaryString.Append(" Associated Operating Systems: ");
                summaryString.Append("\r\n");
                foreach (InterfacesApp.IOperatingSystem os in m_exportData.lstOperatingSystems)
                {
                    summaryString.Append("    " + os.Description);
                    summaryString.Append("\r\n");
                }

                summaryString.Append("\r\n");
                summaryString.Append("\r\n");

                summaryString.Append(" Associated Platforms: ");
                summaryString.Append("\r\n");
                foreach (InterfacesApp.IPlatform platform in m_exportData.lstPlatforms)
                {
                    // Brand and model are joined with no separator.
                    summaryString.Append("    " + platform.BrandName + platform.ModelName);
                    summaryString.Append("\r\n");
                }

                txtProperties.Text = summaryString.ToString();

                // With no selected bundle nothing is validated, and the error controls stay
                // hidden.
                if (m_exportData.SelectedBundles.Count > 0)
                {
                    InterfacesApp.IBundleValidation bundleValidation = null;
                    foreach (InterfacesApp.IComponent component in m_exportData.SelectedComponents)
                    {
                        // The same bundleValidation variable is passed by ref on every call, so
                        // the check below reads whatever ValidateCopy left in it. An error is
                        // recorded only when the call returns true and there is at least one
                        // result.
                        if (ComponentOperations.ValidateCopy(component, m_exportData.SelectedBundles[0], ref bundleValidation))
                        {
                            if (bundleValidation != null && bundleValidation.ValidationResults.Count > 0)
                            {
                                ValidationError validationError = new ValidationError(m_exportData.SelectedBundles[0], component, bundleValidation); 
                                AddValidationError(validationError);
                            }
                        }
                    }
                    ShowValidationErrors();
                }
            }
            else if (m_exportData.ExportToExistingBundle == true)
            {
                // Existing bundles: the export's bundle list is replaced with a new list holding
                // the bundles picked in the import data, and both the summary and the validation
                // use that list.
                m_exportData.SelectedBundles = new List<InterfacesApp.IBundle>();
                m_exportData.SelectedBundles.AddRange(m_importData.SelectedBundles);
                summaryString.Append("Copying to Existing Bundle(s)....\r\n");
                foreach (InterfacesApp.IBundle bundle in m_exportData.SelectedBundles)
                {
                    summaryString.Append(bundle.Name);
                    summaryString.Append("\r\n");
                }

                txtProperties.Text = summaryString.ToString();

                InterfacesApp.IBundleValidation bundleValidation = null;
                foreach (InterfacesApp.IComponent component in m_exportData.SelectedComponents)
                {
                    // Checked before each component and again before each bundle, so both loops
                    // stop once the cap is passed. Only this outer check writes to the trace log.
                    // With 3 components and 2 bundles there are at most 6 ValidateCopy calls.
                    if (HasTooManyErrors())
                    {
                        RollingTrace.TraceError(string.Format("The errors exceed maximum count ({0}) while copying component to bundle(s). Check and fix the errors, then retry again.", MAXERRORALLOWED));
                        break;
                    }          
                    foreach (InterfacesApp.IBundle bundle in m_exportData.SelectedBundles)
                    {
                        if (HasTooManyErrors())
                        {
                            break;
                        }

                        if (ComponentOperations.ValidateCopy(component, bundle, ref bundleValidation))
                        {
                            if (bundleValidation != null && bundleValidation.ValidationResults.Count > 0)
                            {
                                ValidationError validationError = new ValidationError(bundle, component, bundleValidation); 
                                AddValidationError(validationError);
                            }
                        }
                    }
                }
                // Called even when the cap stopped the loops, so the errors found so far are still
                // shown.
                ShowValidationErrors();
            }
            else if (m_exportData.ExportToExisting == true)
            {
                summaryString.Append("Copying components to existing repository(s)....\r\n");
                foreach (InterfacesApp.IRepository repository in m_exportData.SelectedRepositories)
                {
                    summaryString.Append("Repository: " + Utility.GetRepositoryName(repository) + "\r\n");
                }

                txtProperties.Text = summaryString.ToString();
            }
            else if (m_exportData.ExportToNew == true)
            {
                // The new repository's name is taken from the import data, not the export data.
                summaryString.Append(string.Format("Copying components to new repository\r\nRepository Name: {0}", m_importData.Name));
                txtProperties.Text = summaryString.ToString();
            }
        }

        /// <summary>
        /// Only reveals the controls; hiding them is left to the start of SetSummary.
        /// </summary>
        private void ShowValidationErrors()
        {
            if (_lstValidationErrors.Count > 0)
            {
                lblErrorsAndWarnings.Visibility = System.Windows.Visibility.Visible;
                btnErrors_Warnings.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Contains relies on ValidationError's own equality, so an error equal to one already
        /// listed is dropped and does not count toward the cap.
        /// </summary>
        private void AddValidationError(ValidationError validationError)
        {
            if (!_lstValidationErrors.Contains(validationError))
            {
                _lstValidationErrors.Add(validationError);
            }
        }

        /// <summary>
        /// True once the list holds more than MAXERRORALLOWED entries. A null list counts as not
        /// too many.
        /// </summary>
        private bool HasTooManyErrors()
        {
            if (_lstValidationErrors != null && _lstValidationErrors.Count > MAXERRORALLOWED)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
