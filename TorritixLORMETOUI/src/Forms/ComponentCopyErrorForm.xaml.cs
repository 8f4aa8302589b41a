/*
 * Turns a set of component validation errors into a table, shows it in a grid and closes the host
 * window with a positive dialog result. The constructor builds the table through ConvertList2Dt,
 * which takes its column layout from GetDataTable and adds one row per validation result. The
 * Loaded handler then binds the grid to that table's default view.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Data;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;

namespace Torritix.LORMETO.UI.Forms
{
    /// <summary>
    /// Interaction logic for ComponentCopyErrorForm.xaml
    /// </summary>
    public partial class ComponentCopyErrorForm
    {
        private Window _window;
        private readonly DataTable _errors;
        private const string Error = "ERROR";
        private const string Warning = "WARNING";

        public ComponentCopyErrorForm(IEnumerable<ValidationError> dterrors)
        {
            InitializeComponent();
            _errors = ConvertList2Dt(dterrors);
        }

        /// <summary>
        /// Each ValidationError can hold several entries in ValidationErrors.ValidationResults, and
        /// each entry becomes its own row. An error with three results gives three rows that share
        /// the same bundle and file name. A null input returns null rather than an empty table.
        /// </summary>
        private static DataTable ConvertList2Dt(IEnumerable<ValidationError> dterrors)
        {
            if (dterrors == null)
                return null;
            DataTable dt = GetDataTable();

            foreach (var error in dterrors)
            {
                foreach (var errorlist in error.ValidationErrors.ValidationResults)
                {
                    var dr = dt.NewRow();
                    dr["BundleName"] = error.Bundle.Name;
                    dr["FileName"] = error.Component.FileName;
                    // Only the bundle type, operating system and platform states are marked as
                    // errors; any other state of the result key falls through to the warning
                    // branch.
                    if (errorlist.Key == eValidationState.TypeDiffernt)
                    {
                        // Column 0 is the Type column, because GetDataTable adds it first, so this
                        // index depends on that column order.
                        dr[0] = Error;
                        dr["ErrorType"] = "Bundle Type";
                        dr["Action"] =
                            "This component will not be copied to the bundle.  This component is of a different type than the target bundle.  To correct this error only select components of the same type as the target bundle.";
                    }
                    else if (errorlist.Key == eValidationState.OperatingSystemsNotSupported)
                    {
                        dr[0] = Error;
                        dr["ErrorType"] = "Operating System";
                        dr["Action"] =
                            "This component will not be copied to the bundle.  This component does not support the same operating systems as the target bundle.  To correct this error only select components that support the same operating systems as the target bundle.";
                    }
                    else if (errorlist.Key == eValidationState.PlatformNotSupported)
                    {
                        dr[0] = Error;
                        dr["ErrorType"] = "Platform";
                        dr["Action"] =
                            "This component will not be copied to the bundle.  This component support different platforms than the target bundle.  To correct this error only select components that support the same platforms as the target bundle.";
                    }
                    else
                    {
                        dr[0] = Warning;
                        dr["ErrorType"] = "Replaced/Skipped";
                        dr["Action"] =
                            "There is a newer version of the component.   This component will not be copied to the bundle.";
                    }

                    dt.Rows.Add(dr);
                }
            }

            return dt;
        }

        private static DataTable GetDataTable()
        {
            var dt = new DataTable();
            // Type and BundleName are declared as string, and the other three columns take the
            // DataColumn default type, which is also string.
            DataColumn dc = new DataColumn("Type", typeof(string));
            dt.Columns.Add(dc);
            dc = new DataColumn("BundleName", typeof(string));
            dt.Columns.Add(dc);
            dc = new DataColumn("FileName");
            dt.Columns.Add(dc);
            dc = new DataColumn("ErrorType");
            dt.Columns.Add(dc);
            dc = new DataColumn("Action");
            dt.Columns.Add(dc);
            return dt;
        }
        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            if (!(bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
                _window = Window.GetWindow(this);
            dgErrorsWarnings.ItemsSource = _errors.DefaultView;
            // Clearing the current item keeps the grid from starting with a row selected.
            CollectionViewSource.GetDefaultView(_errors.DefaultView).MoveCurrentTo(null);
        }

        private void BtnCloseClick(object sender, RoutedEventArgs e)
        {
            _window.DialogResult = true;
        }

        
    }
}
