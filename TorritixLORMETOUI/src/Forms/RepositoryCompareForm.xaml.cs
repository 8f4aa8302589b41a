using System;
using System.Data;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Collections.Generic;
using Interfaces.Applications.Objects;

namespace Torritix.LORMETO.UI.Forms
{
    /// <summary>
    /// Shows the result of comparing two bundles
    /// in a tabbed report.
    /// </summary>
    public partial class RepositoryCompareForm : System.Windows.Controls.UserControl
    {
        #region Public Instance Constructors
        /// <summary>
        /// Create a new instance of a Repository Compare Report form.
        /// </summary>
        /// <param name="baseBundle">Bundle the comparison is based on.</param>
        /// <param name="comparisonBundle">Bundle compared against the base bundle.</param>
        /// <param name="data">DataSet of information.</param>
        /// <param name="iReportOptions">Report options to decide which pages to be added</param>
        /// <exception cref="ArgumentNullException">
        /// baseBundle, comparisonBundle or data is a null reference (Nothing in Visual Basic)</exception>
        public RepositoryCompareForm(IBundle baseBundle, IBundle comparisonBundle, DataSet data, int iReportOptions)
        {
            // InitializeComponent runs before the argument checks because the named controls must
            // exist before ProcessDataGrids uses them.
            InitializeComponent();

            if (baseBundle == null)
                throw new ArgumentNullException("baseBundle");

            if (comparisonBundle == null)
                throw new ArgumentNullException("comparisonBundle");

            if (data == null)
                throw new ArgumentNullException("data");

            m_baseBundle = baseBundle;
            m_comparisonBundle = comparisonBundle;
            _data = data;
            m_iReportOptions = iReportOptions;

            // The grids and tabs are set up here rather than in Loaded, so a data set lacking a
            // table fails when the form is created.
            ProcessDataGrids( );
        }//end constructor
        #endregion

        /// <summary>
        /// Event handler for when the dialog window is loaded.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // GetWindow returns null while the control has no hosting window, so the title is only
            // set when one is found.
            _window = Window.GetWindow(this);
            
            // The bundle names are read in Loaded, after the constructor has rejected null
            // bundles.
            txtBaseRepository.Text = m_baseBundle.Name;
            txtComparisonRepository.Text = m_comparisonBundle.Name;

            //set the Title bar of the window
            if (_window != null)
                _window.Title = "Bundle Comparison Report";
        }//end method

        /// <summary>
        /// Populates the data grids.
        /// </summary>
        private void ProcessDataGrids()
        {
            // All four tables are bound whether or not their tab is shown, so each named table
            // must exist in the data set. A missing one yields null here and the constructor
            // throws.
            this.dgNewerVersions.ItemsSource = _data.Tables["NewerVersions"].DefaultView;
            this.dgAddedUpdates.ItemsSource = _data.Tables["AddedUpdates"].DefaultView;
            this.dgRemovedUpdates.ItemsSource = _data.Tables["RemovedUpdates"].DefaultView;
            this.dgChangedFiles.ItemsSource = _data.Tables["ChangedFiles"].DefaultView;

            // Bit 1 of the report options shows the Newer Versions tab; 2 is Changed Files, 4 is
            // Added Updates and 8 is Removed Updates. For example, a value of 5 shows Newer
            // Versions and Added Updates only.
            if ((m_iReportOptions & 1) > 0)
            {
                tpgNewerVersions.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                // Unselected tabs are taken out of the TabControl, not just left collapsed, so
                // they cannot be selected or reached by keyboard.
                tabContents.Items.Remove(tpgNewerVersions);
            }

            if ((m_iReportOptions & 2) > 0)
            {
                tpgChangedFiles.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                tabContents.Items.Remove(tpgChangedFiles);
            }

            if ((m_iReportOptions & 4) > 0)
            {
                tpgAddedUpdates.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                tabContents.Items.Remove(tpgAddedUpdates);
            }

            if ((m_iReportOptions & 8) > 0)
            {
                tpgRemovedUpdates.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                tabContents.Items.Remove(tpgRemovedUpdates);
            }
        }//end method

        #region Private Instance Fields
        /// <summary>Report dataset.</summary>
        private DataSet _data = null;
        private IBundle m_baseBundle;
        private IBundle m_comparisonBundle;
        private System.Windows.Window _window = null;
        private int m_iReportOptions;
        #endregion
    }//end class
}//end namespace
