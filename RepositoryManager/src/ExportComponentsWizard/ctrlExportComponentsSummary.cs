/*
 * Final wizard page that shows what will be exported and where, and checks component-to-bundle
 * copies for problems. On paint it sets the title and enables Next, then rebuilds the summary only
 * when ExportData's DirtyFlag is set. SetSummary lists the selected file names, then picks one
 * destination branch from the ExportData flags and writes that branch's properties. For bundle
 * targets it also runs ComponentOperations.ValidateCopy and collects the results into
 * _lstValidationErrors. The error label and button appear only when that list is non-empty, and
 * the button opens frmCopyErrors on the collected errors.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using RepositoryManager.Utilities;
using Interfaces.Applications.Objects;

namespace RepositoryManager.ExportComponentsWizard {
    public partial class ctrlExportComponentsSummary : UserControl {

        #region Constructors

        /// <summary>
        /// Paramterized constructor
        /// </summary>
        /// <param name="exportData"></param>
        /// <param name="importData"></param>
        /// <param name="parent"></param>
        public ctrlExportComponentsSummary(ref ExportData exportData, ImportData importData, IWizard parent) {
            m_parent = parent;
            m_exportData = exportData;
            m_importData = importData;
            //Required to designer support
            InitializeComponent();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// 1) Catch the OnPaint event to change the Parent attributes
        /// 2) Set and display the summary 
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e) {
            m_parent.SetTitle("Export Summary");
            m_parent.EnableNextButton(true);

            // Clearing the flag after building means later repaints keep the existing text instead
            // of re-running validation; the summary is rebuilt only after something sets DirtyFlag
            // true again.
            if (m_exportData.DirtyFlag) {
                SetSummary();
                m_exportData.DirtyFlag = false;
            }

            base.OnPaint(e);
        }

        /// <summary>
        /// Sets the summary of the Export Components operations
        /// </summary>
        void SetSummary() {
            // Each rebuild gets a new list and hides the warning controls, so errors from a
            // previous summary never carry over.
            _lstValidationErrors = new List<ValidationError>();
            lblErrorsAndWarnings.Visible = false;
            btnErrors_Warnings.Visible = false;

            StringBuilder sBuilder = new StringBuilder();
            //Set Selected Components properties.
            foreach (IComponent cmp in m_exportData.SelectedComponents) {
                sBuilder.Append(cmp.FileName);
                sBuilder.Append("\r\n");
            }
            txtSelectedComponents.Text = sBuilder.ToString();

            //Set Destination Properties
            
            sBuilder = new StringBuilder();
            // The flags are tested in a fixed order and only the first true one is used: if both
            // ExportToNewBundle and ExportToExisting were true, only the new-bundle summary would
            // be built.
            if (m_exportData.ExportToNewBundle) {

                sBuilder.Append("Exporting to New Bundle(s)....\r\n");

                // Any SelectedOS other than Windows is labelled Linux.
                if (m_exportData.SelectedOS == OSType.Windows)
                {
                    sBuilder.Append("Bundle Name: ");
                    sBuilder.Append(m_exportData.strBundleName + " (Windows)");
                    sBuilder.Append("\r\n");
                }
                else
                {
                    sBuilder.Append("Bundle Name: ");
                    sBuilder.Append(m_exportData.strBundleName + " (Linux)");
                    sBuilder.Append("\r\n");
                }
                sBuilder.Append("Bundle Version: ");
                sBuilder.Append(m_exportData.strBundleVersion);
                sBuilder.Append("\r\n");
                sBuilder.Append("\r\n");
                sBuilder.Append(" Associated Operating Systems: ");
                sBuilder.Append("\r\n");
                foreach (IOperatingSystem os in m_exportData.lstOperatingSystems) {
                    sBuilder.Append("    " + os.Description);
                    sBuilder.Append("\r\n");
                }
                sBuilder.Append("\r\n");
                sBuilder.Append("\r\n");
                sBuilder.Append(" Associated Platforms: ");
                sBuilder.Append("\r\n");
                foreach (IPlatform plat in m_exportData.lstPlatforms) {
                    sBuilder.Append("    " + plat.BrandName + plat.ModelName);
                    sBuilder.Append("\r\n");
                }

                txtProperties.Text = sBuilder.ToString();

                // For a new bundle, copies are validated only against the first entry of
                // SelectedBundles, and only when the list has at least one entry; with none, no
                // validation runs and the warnings stay hidden.
                if (m_exportData.SelectedBundles.Count > 0) {
                    IBundleValidation bResult = null;
                    foreach (IComponent component in m_exportData.SelectedComponents) {
                        // bResult is passed by reference and shared across iterations; a result is
                        // recorded only when ValidateCopy returns true and the result holds at
                        // least one validation entry.
                        if (ComponentOperations.ValidateCopy(component, m_exportData.SelectedBundles[0], ref bResult)) {
                            if (bResult != null && bResult.ValidationResults.Count > 0) {
                                ValidationError error = new ValidationError(m_exportData.SelectedBundles[0], component, bResult);
                                AddValidationError(error);
                            }
                        }
                    }
                    ShowValidationErrors();
                }
            } else if (m_exportData.ExportToExistingBundle) {
                // SelectedBundles is replaced by a new list filled from the import data's
                // selection, so the export data no longer shares the import data's list object.
                m_exportData.SelectedBundles = new List<IBundle>();
                m_exportData.SelectedBundles.AddRange(m_importData.SelectedBundles);
                sBuilder.Append("Exporting to Existing Bundle(s)....\r\n");

                foreach (IBundle Bundle in m_exportData.SelectedBundles) {
                    sBuilder.Append(Bundle.Name);
                    sBuilder.Append("\r\n");
                }

                txtProperties.Text = sBuilder.ToString();

                IBundleValidation bResult = null;
                foreach (IComponent component in m_exportData.SelectedComponents) {
                    // Every component is checked against every bundle: 2 components and 3 bundles
                    // make 6 ValidateCopy calls.
                    foreach (IBundle bundle in m_exportData.SelectedBundles) {
                        if (ComponentOperations.ValidateCopy(component, bundle, ref bResult)) {
                            if (bResult != null && bResult.ValidationResults.Count > 0) {
                                ValidationError error = new ValidationError(bundle, component, bResult);
                                AddValidationError(error);
                            }
                        }
                    }
                }
                ShowValidationErrors();


            } else if (m_exportData.ExportToExisting) {
                sBuilder.Append("Exporting components to existing repository(s)....\r\n");

                foreach (IRepository repository in m_exportData.SelectedRepositories) {
                    sBuilder.Append("Repository: " + Utility.GetRepositoryName(repository) + "\r\n");
                }

                txtProperties.Text = sBuilder.ToString();
            } else if (m_exportData.ExportToNew) {
                // The new repository's name comes from the import data rather than ExportData, and
                // neither repository branch runs any validation.
                sBuilder.Append(string.Format("Exporting bundles to new repository\r\nRepository Name: {0}", m_importData.Name));
                txtProperties.Text = sBuilder.ToString();
            }
        }

        void ShowValidationErrors() {
            if (_lstValidationErrors.Count > 0) {
                lblErrorsAndWarnings.Visible = true;
                btnErrors_Warnings.Visible = true;
            }
        }

        private void AddValidationError(ValidationError validationError) {
            // Duplicates are dropped using List.Contains, which relies on ValidationError's
            // equality.
            if (!_lstValidationErrors.Contains(validationError)) {
                _lstValidationErrors.Add(validationError);
            }
        }

        private void btnErrors_Warnings_Click(object sender, EventArgs e) {
            // m_parent is cast to Form to own the dialog, so the wizard passed to the constructor
            // must be a Form or this click throws InvalidCastException.
            frmCopyErrors validationErrors = new frmCopyErrors(_lstValidationErrors, ((Form)m_parent));
            validationErrors.ShowDialog();
        }

        #endregion  Methods

        #region Member Variables

        IWizard m_parent;
        ExportData m_exportData;
        ImportData m_importData;
        /// <summary>
        /// Initialised here so that ShowValidationErrors and the click handler have a list even
        /// before SetSummary first runs.
        /// </summary>
        List<ValidationError> _lstValidationErrors = new List<ValidationError>();

        #endregion Member Variables
    }
}
