/*
 * Free-text search filter panel that keeps a SearchText filter in step with one text box. Typing
 * writes the trimmed text into the filter without notifying anyone, and only Enter calls
 * FilterChanged. SetSearch swaps in another filter and shows its text while the change handler is
 * muted.
 */
namespace RepositoryManager.Controls.SearchFilterControls
{
    using System;
    using System.Windows.Forms;
    using RepositoryManager.Utilities.Filters;

    /// <summary>
    /// Free-text filter panel. The text is stored as typed; the search runs on Enter.
    /// </summary>
    public class ctrlSearchText : ctrlSeachFilterbase
    {
        private TextBox txtSearch;
        private SearchText m_searchText;
        /// <summary>
        /// Gate for txtSearch_TextChanged. It is false (the bool default) until the constructor
        /// ends, and SetSearch holds it false while it writes the box, so text set by code is not
        /// copied back into the filter.
        /// </summary>
        private bool m_bDoEvent;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// A non-null filter must be a SearchText or the cast throws.
        /// </summary>
        public ctrlSearchText(SearchFilterBase filter)
        {
            this.InitializeComponent();
            SetFilter(filter);
            m_bDoEvent = true;
        }

        private void SetFilter(SearchFilterBase filter)
        {
            // Null gives a fresh SearchText. The inherited m_searchFilterBase is pointed at the
            // same object.
            m_searchText = (filter != null) ? (SearchText)filter : new SearchText();
            m_searchFilterBase = m_searchText;
        }

        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            if (m_bDoEvent)
            {
                // Example: typing "  abc " stores "abc". No search runs here; it waits for Enter.
                m_searchText.SearchString = txtSearch.Text.Trim();
            }
        }

        private void txtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                FilterChanged();
            }
        }

        public void SetSearch(SearchFilterBase searchTextFilter)
        {
            SetFilter(searchTextFilter);
            m_bDoEvent = false;
            txtSearch.Text = m_searchText.SearchString;
            m_bDoEvent = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txtSearch
            // 
            this.txtSearch.Font = new System.Drawing.Font("Arial", 10F);
            this.txtSearch.Location = new System.Drawing.Point(3, 3);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(210, 23);
            this.txtSearch.TabIndex = 0;
            this.txtSearch.TextChanged += new System.EventHandler(this.txtSearch_TextChanged);
            this.txtSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSearch_KeyDown);
            // 
            // ctrlSearchText
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtSearch);
            this.Name = "ctrlSearchText";
            this.Size = new System.Drawing.Size(219, 30);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
