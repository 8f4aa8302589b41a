/*
 * Wizard page that picks the bundles for a new repository, either automatically through a version
 * filter or by hand from a multi-select list. Shared state lives in the ImportData passed by ref.
 * OnPaint reloads the list only when its DirtyFlag is set, the radio handlers switch
 * MostRecentBundles and the list's enabled state, and the list's SelectedIndexChanged handler
 * keeps SelectedBundles in step with the selection. Each of these paths ends by re-evaluating the
 * parent wizard's Next button.
 */
namespace RepositoryManager.CreateRepositoryWizard
{
    using Interfaces.Applications.Objects;
    using RepositoryManager.Utilities;
    using RepositoryManager.Utilities.Filters;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class ctrlSelectBundlesList : UserControl
    {
        private RepositoryManager.Utilities.IWizard m_parent;
        private RepositoryManager.Utilities.ImportData m_RepData;
        private IContainer components;
        private Label lblSpecify_Bundles;
        private Panel groupBox1;
        private RadioButton rbtIncludeRecent;
        private RadioButton rbtSelectBundles;
        private ListBox bundlesListBox;
        /// <summary>
        /// Set the first time the page paints in export-components mode, so in that mode the list
        /// is filled and its selection restored only once.
        /// </summary>
        private bool bDisplayed;

        public ctrlSelectBundlesList(RepositoryManager.Utilities.IWizard parent)
        {
            this.InitializeComponent();
            this.m_parent = parent;
        }

        /// <summary>
        /// Chains to the single-argument constructor, so the controls exist before repData is
        /// touched. InitializeComponent checks rbtIncludeRecent before wiring its handler, so no
        /// handler reads m_RepData before this body sets it.
        /// </summary>
        public ctrlSelectBundlesList(ref RepositoryManager.Utilities.ImportData repData, RepositoryManager.Utilities.IWizard parent) : this(parent)
        {
            this.m_RepData = repData;
            this.m_RepData.MostRecentBundles = true;
            this.m_RepData.SelectedBundles = new List<IBundle>();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Next is enabled only when at least one bundle is selected, in either mode: Count 0
        /// disables it and Count 1 enables it.
        /// </summary>
        private void EnableDisableNextButton()
        {
            if (this.m_RepData.ExportComponents)
            {
                this.m_parent.EnableNextButton(this.m_RepData.SelectedBundles.Count >= 1);
            }
            else
            {
                this.m_parent.EnableNextButton(this.m_RepData.SelectedBundles.Count > 0);
            }
        }

        private void IncludeMostRecent()
        {
            if (this.rbtIncludeRecent.Checked)
            {
                this.m_RepData.SelectedBundles.Clear();
                this.SetMostRecentBundles();
            }
        }

        private void InitializeComponent()
        {
            this.lblSpecify_Bundles = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.Panel();
            this.bundlesListBox = new System.Windows.Forms.ListBox();
            this.rbtSelectBundles = new System.Windows.Forms.RadioButton();
            this.rbtIncludeRecent = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            base.SuspendLayout();
            this.lblSpecify_Bundles.Location = new System.Drawing.Point(7, 11);
            this.lblSpecify_Bundles.Name = "lblSpecify_Bundles";
            this.lblSpecify_Bundles.Size = new System.Drawing.Size(0x13d, 0x34);
            this.lblSpecify_Bundles.TabIndex = 4;
            this.lblSpecify_Bundles.Text = "The following bundle(s) are available for the model(s) and operating system(s). Specify which bundle(s) you would like to include in your repository.";
            this.groupBox1.Controls.Add(this.bundlesListBox);
            this.groupBox1.Controls.Add(this.rbtSelectBundles);
            this.groupBox1.Controls.Add(this.rbtIncludeRecent);
            this.groupBox1.Location = new System.Drawing.Point(3, 0x39);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(0x158, 0x10f);
            this.groupBox1.TabIndex = 5;
            this.bundlesListBox.FormattingEnabled = true;
            this.bundlesListBox.Location = new System.Drawing.Point(7, 0x40);
            this.bundlesListBox.Name = "bundlesListBox";
            this.bundlesListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.bundlesListBox.Size = new System.Drawing.Size(0x145, 0xba);
            this.bundlesListBox.TabIndex = 7;
            this.bundlesListBox.SelectedIndexChanged += new EventHandler(this.bundlesListBox_SelectedIndexChanged);
            this.rbtSelectBundles.AutoSize = true;
            this.rbtSelectBundles.Location = new System.Drawing.Point(7, 0x2d);
            this.rbtSelectBundles.Name = "rbtSelectBundles";
            this.rbtSelectBundles.Size = new System.Drawing.Size(0x66, 0x11);
            this.rbtSelectBundles.TabIndex = 4;
            this.rbtSelectBundles.Text = "Select Bundle(s)";
            this.rbtSelectBundles.UseVisualStyleBackColor = true;
            this.rbtSelectBundles.CheckedChanged += new EventHandler(this.rbtSelectBundles_CheckedChanged);
            this.rbtIncludeRecent.AutoSize = true;
            this.rbtIncludeRecent.Checked = true;
            this.rbtIncludeRecent.Location = new System.Drawing.Point(6, 14);
            this.rbtIncludeRecent.Name = "rbtIncludeRecent";
            this.rbtIncludeRecent.Size = new System.Drawing.Size(0xfd, 0x11);
            this.rbtIncludeRecent.TabIndex = 0;
            this.rbtIncludeRecent.TabStop = true;
            this.rbtIncludeRecent.Text = "ONLY include most recent and custom bundle(s)";
            this.rbtIncludeRecent.UseVisualStyleBackColor = true;
            this.rbtIncludeRecent.CheckedChanged += new EventHandler(this.rbtIncludeRecent_CheckedChanged);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.Controls.Add(this.groupBox1);
            base.Controls.Add(this.lblSpecify_Bundles);
            base.Name = "ctrlSelectBundlesList";
            base.Size = new System.Drawing.Size(350, 350);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Runs both when this button gets checked and when it gets unchecked, so the list is
        /// disabled on either transition. rbtSelectBundles_CheckedChanged re-enables the list when
        /// the manual option becomes checked.
        /// </summary>
        private void rbtIncludeRecent_CheckedChanged(object sender, EventArgs e)
        {
            this.m_RepData.MostRecentBundles = this.rbtIncludeRecent.Checked;
            this.bundlesListBox.Enabled = false;
            if (this.rbtIncludeRecent.Checked)
            {
                this.IncludeMostRecent();
            }
            this.EnableDisableNextButton();
        }

        private void rbtSelectBundles_CheckedChanged(object sender, EventArgs e)
        {
            this.m_RepData.MostRecentBundles = this.rbtIncludeRecent.Checked;
            if (this.rbtSelectBundles.Checked)
            {
                this.bundlesListBox.Enabled = true;
            }
        }

        /// <summary>
        /// Works on a copy because each SetSelected raises SelectedIndexChanged, which rebuilds
        /// SelectedBundles from the current selection. With SelectedBundles {A, B}, selecting A
        /// shrinks the live list to {A}, but the copy still holds B, so B is selected as well.
        /// </summary>
        private void SelectSelectedBundles()
        {
            List<IBundle> selected = new List<IBundle>(this.m_RepData.SelectedBundles);
            foreach (object entry in this.bundlesListBox.Items)
            {
                ListItem item = entry as ListItem;
                if ((item != null) && selected.Contains((IBundle) item.Tag))
                {
                    this.bundlesListBox.SetSelected(this.bundlesListBox.Items.IndexOf(item), true);
                }
            }
        }

        /// <summary>
        /// Refills the list with every bundle of the repository, using an empty filter set. Each
        /// item's Tag is the bundle itself, which the selection code casts back to IBundle. A null
        /// repository or a failed lookup leaves the list empty.
        /// </summary>
        private void PopulateBundlesList()
        {
            ListItem item;
            this.bundlesListBox.Items.Clear();
            if (this.m_RepData.Repository != null)
            {
                string errorMessage = "";
                List<IBundle> bundles = new List<IBundle>();
                if (BundleOperations.GetBundlesForRepository(new Utilities.Filters.SearchFilters(), this.m_RepData.Repository, ref bundles, ref errorMessage))
                {
                    foreach (IBundle bundle in bundles)
                    {
                        item = new ListItem(bundle.Name, bundle) {
                            Tag = bundle
                        };
                        this.bundlesListBox.Items.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Runs m_RepData.Bundles through a ComponentVersion filter and makes the result the
        /// selection. Selecting items fires SelectedIndexChanged, which rewrites SelectedBundles,
        /// so the final Clear and AddRange reset it to the exact filter result, including bundles
        /// that have no list item. A failed lookup changes nothing.
        /// </summary>
        private void SetMostRecentBundles()
        {
            Utilities.Filters.SearchFilters filters = new Utilities.Filters.SearchFilters();
            RepositoryManager.Utilities.Filters.ComponentVersion filter = new RepositoryManager.Utilities.Filters.ComponentVersion(false, true, false, "");
            filters.AddFilter(filter);
            List<IBundle> orderedBundles = new List<IBundle>();
            string errorMessage = "";
            if (BundleOperations.GetBundlesForBundles(filters, this.m_RepData.Bundles, ref orderedBundles, ref errorMessage))
            {
                this.m_RepData.SelectedBundles = new List<IBundle>();
                this.bundlesListBox.ClearSelected();
                foreach (object entry in this.bundlesListBox.Items)
                {
                    ListItem item = entry as ListItem;
                    if (((item != null) && orderedBundles.Contains((IBundle) item.Tag)) && !this.m_RepData.SelectedBundles.Contains((IBundle) item.Tag))
                    {
                        this.bundlesListBox.SetSelected(this.bundlesListBox.Items.IndexOf(item), true);
                    }
                }
                this.m_RepData.SelectedBundles.Clear();
                this.m_RepData.SelectedBundles.AddRange(orderedBundles);
            }
        }

        /// <summary>
        /// Paint runs often, so the DirtyFlag gate limits reloading to once per data change, while
        /// Next is re-evaluated on every paint.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            this.m_parent.SetTitle("Select Bundle(s)");
            if (this.m_RepData.DirtyFlag)
            {
                this.m_RepData.DirtyFlag = false;
                if (this.m_RepData.ExportComponents)
                {
                    this.bundlesListBox.Enabled = true;
                    // Checking this unchecks rbtIncludeRecent, since both share groupBox1, so both
                    // handlers run.
                    this.rbtSelectBundles.Checked = true;
                    this.rbtIncludeRecent.Enabled = false;
                    if (!this.bDisplayed)
                    {
                        this.bDisplayed = true;
                        this.PopulateBundlesList();
                        this.SelectSelectedBundles();
                    }
                }
                else
                {
                    this.PopulateBundlesList();
                    this.rbtIncludeRecent.Enabled = true;
                    if (this.m_RepData.MostRecentBundles)
                    {
                        this.SetMostRecentBundles();
                        this.bundlesListBox.Enabled = false;
                    }
                    else
                    {
                        this.SelectSelectedBundles();
                    }
                }
            }
            this.EnableDisableNextButton();
        }

        /// <summary>
        /// Rebuilds SelectedBundles from the list's selection, skipping entries that are not
        /// ListItems or whose Tag is not an IBundle, and dropping duplicates.
        /// </summary>
        private void bundlesListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            List<IBundle> bundles = new List<IBundle>();
            foreach (object entry in this.bundlesListBox.SelectedItems)
            {
                ListItem item = entry as ListItem;
                if (item == null)
                {
                    continue;
                }
                IBundle tag = item.Tag as IBundle;
                if ((tag != null) && !bundles.Contains(tag))
                {
                    bundles.Add(tag);
                }
            }
            this.m_RepData.SelectedBundles.Clear();
            this.m_RepData.SelectedBundles.AddRange(bundles);
            this.EnableDisableNextButton();
        }
    }
}
