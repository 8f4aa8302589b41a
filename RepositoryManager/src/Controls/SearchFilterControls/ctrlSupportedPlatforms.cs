/*
 * Platform filter panel that keeps a SupportedPlatforms filter in step with an All/Selected radio
 * pair and a multi-select list of platforms. Choosing All clears the stored model names and calls
 * FilterChanged. Choosing Selected only enables the list, and each list selection change rebuilds
 * the names and calls FilterChanged. SetSearch fills the list from the given repository. While it
 * sets the controls, m_bDoEvent mutes all three handlers.
 */
namespace RepositoryManager.Controls.SearchFilterControls
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Interfaces.Applications.Objects;
    using RepositoryManager.Utilities;
    using RepositoryManager.Utilities.Filters;

    /// <summary>
    /// Platform filter panel: all platforms, or the models picked from the list of the
    /// repository's bundle platforms. The filter stores the model names.
    /// </summary>
    public class ctrlSupportedPlatforms : ctrlSeachFilterbase
    {
        private RadioButton rbtAll;
        private RadioButton rbtSelected;
        private ListBox lbPlatforms;
        private SupportedPlatforms m_supportedPlatforms;
        private IRepository m_repository;
        /// <summary>
        /// False (the bool default) until the constructor ends, and false for the whole of
        /// SetSearch. Each handler checks it first.
        /// </summary>
        private bool m_bDoEvent;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// A non-null filter must be a SupportedPlatforms or the cast throws.
        /// </summary>
        public ctrlSupportedPlatforms(SearchFilterBase filter)
        {
            this.InitializeComponent();
            SetFilter(filter);
            m_bDoEvent = true;
        }

        private void SetFilter(SearchFilterBase filter)
        {
            // Null gives a new SupportedPlatforms. The inherited m_searchFilterBase is set to the
            // same object.
            m_supportedPlatforms = (filter != null) ? (SupportedPlatforms)filter : new SupportedPlatforms();
            m_searchFilterBase = m_supportedPlatforms;
        }

        private void rbtAll_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged also fires on the button being unchecked when the pair flips. The
            // Checked test lets only the newly checked button act.
            if (m_bDoEvent && rbtAll.Checked)
            {
                m_supportedPlatforms.All = true;
                m_supportedPlatforms.SelectedPlatforms.Clear();
                lbPlatforms.Enabled = false;
                FilterChanged();
            }
        }

        private void rbtSelected_CheckedChanged(object sender, EventArgs e)
        {
            if (m_bDoEvent && rbtSelected.Checked)
            {
                // FilterChanged is not called here. The filter is reported only once items are
                // picked in the now-enabled list.
                m_supportedPlatforms.Selected = true;
                lbPlatforms.Enabled = true;
            }
        }

        private void lbPlatforms_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_bDoEvent)
            {
                // Rebuilt from the whole current selection rather than patched. Each item's Value
                // is the model name, so picking "Brand ModelA" stores "ModelA".
                m_supportedPlatforms.SelectedPlatforms.Clear();
                foreach (ListItem item in lbPlatforms.SelectedItems)
                {
                    m_supportedPlatforms.SelectedPlatforms.Add(item.Value.ToString());
                }
                FilterChanged();
            }
        }

        /// <summary>
        /// Lists the platforms of the repository's bundles and reselects the stored models. Events
        /// are off for the rebuild so restoring the selection does not rewrite the filter.
        /// </summary>
        public void SetSearch(IRepository repository, SearchFilterBase platformsFilter)
        {
            m_repository = repository;
            SetFilter(platformsFilter);
            m_bDoEvent = false;
            // Events are off, so these assignments do not run rbtAll's clearing of
            // SelectedPlatforms.
            rbtAll.Checked = !m_supportedPlatforms.Selected;
            rbtSelected.Checked = m_supportedPlatforms.Selected;
            lbPlatforms.Enabled = m_supportedPlatforms.Selected;
            lbPlatforms.Items.Clear();
            if (m_repository != null)
            {
                string strError = "";
                List<IBundle> lstBundles = new List<IBundle>();
                List<IPlatform> lstPlatforms = new List<IPlatform>();
                // If either lookup returns false, the list stays empty.
                if (BundleOperations.GetBundlesForRepository("", m_repository, ref lstBundles, ref strError) &&
                    BundleOperations.GetSystemsForBundles(lstBundles, ref lstPlatforms, ref strError))
                {
                    Utility.SortList(ref lstPlatforms);
                    foreach (IPlatform platform in lstPlatforms)
                    {
                        ListItem item = new ListItem(platform.BrandName + " " + platform.ModelName, platform.ModelName);
                        // The same platform can come from several bundles. Items that compare
                        // equal to one already listed are skipped.
                        if (!lbPlatforms.Items.Contains(item))
                        {
                            lbPlatforms.Items.Add(item);
                            if (m_supportedPlatforms.SelectedPlatforms.Contains(platform.ModelName))
                            {
                                // If events were on, this Add would fire SelectedIndexChanged.
                                // That handler would clear SelectedPlatforms and rebuild it from
                                // the items selected so far, dropping stored models not yet
                                // reached.
                                lbPlatforms.SelectedItems.Add(item);
                            }
                        }
                    }
                }
            }
            // Turned back on only after the list is complete. SetSearch itself never calls
            // FilterChanged.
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
            this.rbtAll = new System.Windows.Forms.RadioButton();
            this.rbtSelected = new System.Windows.Forms.RadioButton();
            this.lbPlatforms = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // rbtAll
            // 
            this.rbtAll.AutoSize = true;
            this.rbtAll.Checked = true;
            this.rbtAll.Font = new System.Drawing.Font("Arial", 10F);
            this.rbtAll.Location = new System.Drawing.Point(3, 3);
            this.rbtAll.Name = "rbtAll";
            this.rbtAll.TabIndex = 0;
            this.rbtAll.TabStop = true;
            this.rbtAll.Text = "All";
            this.rbtAll.UseVisualStyleBackColor = true;
            this.rbtAll.CheckedChanged += new System.EventHandler(this.rbtAll_CheckedChanged);
            // 
            // rbtSelected
            // 
            this.rbtSelected.AutoSize = true;
            this.rbtSelected.Font = new System.Drawing.Font("Arial", 10F);
            this.rbtSelected.Location = new System.Drawing.Point(60, 3);
            this.rbtSelected.Name = "rbtSelected";
            this.rbtSelected.TabIndex = 1;
            this.rbtSelected.Text = "Selected";
            this.rbtSelected.UseVisualStyleBackColor = true;
            this.rbtSelected.CheckedChanged += new System.EventHandler(this.rbtSelected_CheckedChanged);
            // 
            // lbPlatforms
            // 
            this.lbPlatforms.Enabled = false;
            this.lbPlatforms.Location = new System.Drawing.Point(3, 28);
            this.lbPlatforms.Name = "lbPlatforms";
            this.lbPlatforms.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbPlatforms.Size = new System.Drawing.Size(210, 95);
            this.lbPlatforms.TabIndex = 2;
            this.lbPlatforms.SelectedIndexChanged += new System.EventHandler(this.lbPlatforms_SelectedIndexChanged);
            // 
            // ctrlSupportedPlatforms
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbPlatforms);
            this.Controls.Add(this.rbtSelected);
            this.Controls.Add(this.rbtAll);
            this.Name = "ctrlSupportedPlatforms";
            this.Size = new System.Drawing.Size(219, 128);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
