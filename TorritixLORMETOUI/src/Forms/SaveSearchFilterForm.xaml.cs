/*
 * Edits the name and description of the SerializedFilter passed in and saves it through
 * SearchUtilities. It rejects a name already used by another stored filter. The constructor copies
 * the filter into the text boxes and records its original name. Window_Loaded then loads the
 * stored filters into m_hashFilters for the duplicate check. OK gives the filter a new file name
 * when needed, checks for duplicates, saves, and closes the host window with DialogResult. The
 * passed object itself is changed, so the caller sees the new name, description and file name, and
 * Success tells it whether the save worked.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using ControlLibrary.Controls.Dialog;
using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;

namespace Torritix.LORMETO.UI.Forms
{
    /// <summary>
    /// Interaction logic for SaveSearchFilterForm.xaml
    /// </summary>
    public partial class SaveSearchFilterForm : UserControl
    {
        #region Private Members

		/// <summary>
		/// Read by Window_Loaded and by the save, so it must be set before the window loads.
		/// </summary>
		private bool _bIsBundle = true;

        public bool IsBundle
		{
			get { return _bIsBundle; }
			set { _bIsBundle = value; }
		}
        private SerializedFilter m_filter;
        /// <summary>
        /// Recorded at construction so that keeping the original name is not reported as a
        /// duplicate.
        /// </summary>
        private string m_strOldFilterName;
        private Dictionary<string, SerializedFilter> m_hashFilters;

        /// <summary>
        /// Becomes true only after SaveSearchFilter succeeds; it stays false on failure, on a
        /// duplicate name, or when the window is closed without OK.
        /// </summary>
        private bool success;

        public bool Success
        {
            get { return success; }
            set { success = value; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// m_filter refers to the caller's object, so every change made in btnOk_Click is visible
        /// to the caller. SetControls has to run after InitializeComponent, because the text boxes
        /// exist only then.
        /// </summary>
        public SaveSearchFilterForm(ref SerializedFilter filter)
        {
            InitializeComponent();
            m_filter = filter;
            SetControls();
        }

        #endregion

        #region Events


        private void txtFilterName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // OK stays disabled while the name is blank or only whitespace.
            btnOk.IsEnabled = !string.IsNullOrEmpty(txtFilterName.Text.Trim());
        }
        #endregion

        #region Private Members

        private void SetControls()
        {
            if (null != m_filter)
            {
                txtDescription.Text = m_filter.Description;
                txtFilterName.Text = m_filter.FilterName;
                m_strOldFilterName = m_filter.FilterName;
            }
        }

        #endregion

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // A new file name is made when the filter has never been saved (no FileName) or its
            // name differs exactly from the original. For example, renaming "A" to "B" gives "<new
            // guid>.bin"; the old file is not deleted here.
            if (string.IsNullOrEmpty(m_filter.FileName) || m_strOldFilterName != txtFilterName.Text)
            {
                m_filter.FilterName = txtFilterName.Text;
                m_filter.Description = txtDescription.Text;
                m_filter.FileName = Guid.NewGuid().ToString() + ".bin";
            }
            else
            {
                m_filter.Description = txtDescription.Text;
            }
            string strError = "";

            if (!FindFilter(m_filter.FilterName.Trim()))
            {
                // On a failed save the error is shown and the window closes with DialogResult
                // false.
                if (!SearchUtilities.SaveSearchFilter(m_filter.FileName, m_filter, _bIsBundle, ref strError))
                {
                    Torritix_MessageBox.Show(strError, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    Window win = Window.GetWindow(this);

                    if (null != win)
                    {
                        win.DialogResult = false;
                    }
                }
                else
                {
                    Success = true;
                    Window win = Window.GetWindow(this);
                    if (null != win)
                    {
                        win.DialogResult = true;
                    }
                }
            }
            else
            {
                // A duplicate leaves the window open so that another name can be typed.
                Torritix_MessageBox.Show("A filter is already added with the same name\r\nPlease provide a different name","Duplicate Name",MessageBoxButton.OK,MessageBoxImage.Information);
            }
        }

        private bool FindFilter(string strFilterName)
        {
            //when the user is editing, and chooses the original filter name
            if( m_strOldFilterName.Trim() == strFilterName.Trim())
            {
                return false;
            }
            // The map stays null until Window_Loaded runs; before that, no name counts as a
            // duplicate.
            if (null != m_hashFilters)
            {
                foreach (SerializedFilter filter in m_hashFilters.Values)
                {
                    // The comparison is exact and case-sensitive, so "Filter" and "filter" are
                    // treated as different names.
                    if (filter.FilterName == strFilterName)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            string strError = "";
            List<object> filters = SearchUtilities.GetSearchFilters(_bIsBundle, ref strError);
            // The map is rebuilt on each load; only the first stored filter with a given name is
            // kept.
            m_hashFilters = new Dictionary<string, SerializedFilter>();
            foreach (object  filterObject in filters)
            {
                SerializedFilter filter = (SerializedFilter) filterObject;
                if (!m_hashFilters.ContainsKey(filter.FilterName))
                {
                    m_hashFilters.Add(filter.FilterName, filter);
                }
            }

            // Focus is queued on the Dispatcher so that it runs after loading finishes. The action
            // runs on the UI thread, so the 100 ms sleep briefly blocks that thread.
            Action doSomeWork = new Action(() =>
            {
                Thread.Sleep(100);
                System.Windows.Input.Keyboard.Focus(txtFilterName);
            });
            Dispatcher.BeginInvoke(doSomeWork);

        }
    }
}
