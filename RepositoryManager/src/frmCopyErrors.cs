/*
 * Builds the list of copy-validation results that this dialog shows in its grid. The constructor
 * turns each ValidationError into rows through GetErrorTable and binds the resulting table to
 * dgErrors. The Load handler then places the window relative to the parent form passed in. Each
 * key in a component's ValidationResults becomes its own row, so one component can appear several
 * times.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;

namespace RepositoryManager
{
    /// <summary>
    /// Lists the components that were not copied into a bundle, one row per validation result, with
    /// the reason and what the user can do about it.
    /// </summary>
    public partial class frmCopyErrors : Form
    {
        /// <summary>
        /// Kept only so the Load handler can place this dialog relative to it. The constructor sets
        /// it before Load can fire.
        /// </summary>
        private Form m_parent;

        public frmCopyErrors(List<ValidationError> lstValidationErrors, Form parent)
        {
            InitializeComponent();
            m_parent = parent;
            // This must come after InitializeComponent, because dgErrors is created there.
            dgErrors.DataSource = GetErrorTable(lstValidationErrors);
        }

        /// <summary>
        /// A wrong type, OS or platform is an error; any other result means a newer version is
        /// already in the bundle and is shown as a warning.
        /// </summary>
        private static DataTable GetErrorTable(List<ValidationError> lstValidationErrors)
        {
            DataTable table = new DataTable();
            table.Columns.Add("Type");
            table.Columns.Add("Bundle Name");
            table.Columns.Add("File Name");
            table.Columns.Add("Error Type");
            table.Columns.Add("Action");
            foreach (ValidationError error in lstValidationErrors)
            {
                // Only the keys are read, and the values of ValidationResults are never shown. For
                // example, a component with both an OS and a platform result gives two rows, and
                // an empty result set gives none.
                foreach (eValidationState state in error.ValidationErrors.ValidationResults.Keys)
                {
                    string strType = "ERROR";
                    string strErrorType;
                    string strAction;
                    if (state == eValidationState.ERROR_INVALID_TYPE)
                    {
                        strErrorType = "Bundle Type";
                        strAction = "This component will not be copied to the bundle.  This component is of a different type than the target bundle.";
                    }
                    else if (state == eValidationState.ERROR_INVALID_OS)
                    {
                        strErrorType = "Operating System";
                        strAction = "This component will not be copied to the bundle.  This component does not support the same operating systems as the target bundle.";
                    }
                    else if (state == eValidationState.ERROR_INVALID_PLATFORM)
                    {
                        strErrorType = "Platform";
                        strAction = "This component will not be copied to the bundle.  This component supports different platforms than the target bundle.";
                    }
                    else
                    {
                        strType = "WARNING";
                        strErrorType = "Replaced/Skipped";
                        strAction = "There is a newer version of the component.   This component will not be copied to the bundle.";
                    }
                    // The values are positional, so their order must match the five columns added
                    // above. Reordering either side would put text under the wrong heading.
                    table.Rows.Add(strType, error.Bundle.Name, error.Component.FileName, strErrorType, strAction);
                }
            }
            return table;
        }

        private void frmCopyErrors_Load(object sender, EventArgs e)
        {
            Utility.SetChildWindowPosition(m_parent, this);
        }
    }
}
