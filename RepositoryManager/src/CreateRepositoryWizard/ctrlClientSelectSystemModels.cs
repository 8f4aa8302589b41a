/*
 * Shows a wizard page that lists system models matching the chosen line-of-business flags and lets
 * the user keep all of them or pick a subset. The result is stored in
 * ImportData.SelectedSystemModels and AllSystemModels. When a paint finds ImportData.DirtyFlag
 * set, it clears the flag, rebuilds the list through ComponentOperations, fills the selection and
 * restores earlier picks. The radio button and list box handlers keep the stored selection in step
 * with the controls, and EnableBtnNext decides after each change whether the wizard's Next button
 * is usable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using RepositoryManager.Utilities;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities.Filters;
using IComponent = Interfaces.Applications.Objects.IComponent;

namespace RepositoryManager.CreateRepositoryWizard
{
    public class ctrlClientSelectSystemModels : UserControl
    {
        private IWizard m_parent;
        private string m_strFormFactor;
        private IRepository m_Repository;
        private ImportData m_importData;

        private Label lblSpecify_Models;
        private IContainer components;
        private Panel groupBox1;
        private RadioButton rbtIncludeAll;
        private ListBox lstSelectModels;
        private RadioButton rbtSelectModels;

        public ctrlClientSelectSystemModels(IWizard parent)
            : base()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            // Add any initialization after the InitializeComponent() call
            m_parent = parent;
            m_strFormFactor = "";
        }

        public ctrlClientSelectSystemModels(ref ImportData repData, IWizard parent)
            : this(parent)
        {
            m_importData = repData;
            m_Repository = m_importData.Repository;
            m_strFormFactor = GetFormFactorString();
        }

        private void InitControls()
        {
            string error = "";

            m_Repository = m_importData.Repository;

            m_strFormFactor = "";

            // Combines a Windows operating-system filter with the three line-of-business flags and
            // passes the filter set's string form to the repository component lookup.
            SearchFilters searchFilters = new SearchFilters();
            OperatingSystems osFilter = new OperatingSystems();
            LineOfBusiness lineOfBusinessFilter = new LineOfBusiness();

            osFilter.OSFilter = OperatingSystemFilter.Windows;
            searchFilters.AddFilter(osFilter);
            lineOfBusinessFilter.Optiplex = m_importData.Optiplex;
            lineOfBusinessFilter.Latitude = m_importData.Latitude;
            lineOfBusinessFilter.Precision = m_importData.Precision;

            searchFilters.AddFilter(lineOfBusinessFilter);
            List<IComponent> bassComps = new List<IComponent>();
            ComponentOperations.GetComponentsForRepository(searchFilters.ToString(), m_importData.Repository, ref bassComps, ref error);

            List<IPlatform> systems = new List<IPlatform>();
            lstSelectModels.Items.Clear();
            ComponentOperations.GetSystemsForComponents(bassComps, ref systems, ref error);

            // Keeps only systems whose brand matches a chosen flag (see FilterPlatforms) and
            // orders them by brand, then model. This fixes the list order that the index-based
            // selection code relies on.
            List<IPlatform> orderedItems = (from platform in systems
                where this.FilterPlatforms(platform, lineOfBusinessFilter)
                orderby platform.BrandName, platform.ModelName
                select platform).ToList();

            foreach (IPlatform bComp in orderedItems)
            {
                ListItem it = new ListItem(bComp.BrandName + " " + bComp.ModelName, bComp);
                // A platform already in the list, as judged by IPlatform.Equals, is not added a
                // second time.
                if (FindItem(bComp)<0)
                { 
                    lstSelectModels.Items.Add(it);
                }
            }

            // Earlier picks are restored here by object equality, and only in select mode;
            // SetSelectedIndices, called later from OnPaint, matches by display text instead.
            if (m_importData.SelectedSystemModels != null && !m_importData.AllSystemModels)
            {
                foreach (IPlatform bComp in m_importData.SelectedSystemModels)
                {
                    int indx = FindItem(bComp);
                    if (indx >= 0)
                    {
                        lstSelectModels.SelectedIndices.Add(indx);
                    }
                }
            }
        }

        /// <summary>
        /// Linear scan that returns the first index whose stored platform equals the argument, or
        /// -1 when there is none. For example, with items A, B, C, looking up B returns 1.
        /// </summary>
        private int FindItem(IPlatform platform)
        {
            for(int indx = 0;indx <  lstSelectModels.Items.Count;indx++)
            {
                ListItem it = (ListItem)lstSelectModels.Items[indx];
                IPlatform plat = (IPlatform)it.Value;
                if (platform.Equals(plat))
                {
                    return indx;
                }
            }
            return -1;
        }

        /// <summary>
        /// Matching is a case-insensitive substring test on BrandName for each enabled flag, and
        /// the first match returns true. With all three flags off, every platform is rejected and
        /// the list ends up empty.
        /// </summary>
        private bool FilterPlatforms(IPlatform platform, LineOfBusiness lineOfBusinessFilter)
        {
            if (lineOfBusinessFilter.Precision)
            {
                if (platform.BrandName.ToLower().Contains("precision"))
                {
                    return true;
                }
            }
            if (lineOfBusinessFilter.Optiplex)
            {
                if (platform.BrandName.ToLower().Contains("optiplex"))
                {
                    return true;
                }
            }
            if (lineOfBusinessFilter.Latitude)
            {
                if (platform.BrandName.ToLower().Contains("latitude"))
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Rack is written without a comma and the others with a leading one. So Rack plus Tower
        /// gives "Rack,Tower", Tower plus Blade alone gives ",Tower,Blade", and no flags give an
        /// empty string.
        /// </summary>
        private string GetFormFactorString()
        {
            string ff = "";
            if (m_importData.RackFormFactor)
                ff = "Rack";
            if (m_importData.TowerFormFactor)
                ff += ",Tower";
            if (m_importData.BladeChassisFormFactor)
                ff += ",Blade";

            return ff;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            //This class is public so that the setting of Title can be done from Wizard based on selection of Hardware type
            m_parent.SetTitle("Select System Model(s)");

            // Clearing the flag before rebuilding means later repaints skip the rebuild until the
            // flag is set true again.
            if (m_importData.DirtyFlag)//Containing Dialog
            {
                m_importData.DirtyFlag = false;
                InitControls();
                // With Include All checked, this replaces the stored selection with every platform
                // that InitControls has just listed.
                IncludeAll();
                if (!m_importData.AllSystemModels)
                {
                    SetSelectedIndices();
                }
                // With nothing listed, select mode is disabled because Next could never become
                // enabled in it.
                if (lstSelectModels.Items.Count == 0)
                {
                    rbtSelectModels.Enabled = false;
                }
                else
                {
                    rbtSelectModels.Enabled = true;
                }


            }
            EnableBtnNext();
        }

        private void IncludeAll()
        {
            if (rbtIncludeAll.Checked)
            {
                m_importData.SelectedSystemModels = new List<IPlatform>();
                for (int i = 0; i < lstSelectModels.Items.Count;i++ )
                {
                    ListItem it = (ListItem)lstSelectModels.Items[i];
                    IPlatform os = (IPlatform)it.Value;
                    m_importData.SelectedSystemModels.Add(os);
                }
            }
        }

        /// <summary>
        /// Runs both when Include All becomes checked and when it becomes unchecked, so
        /// AllSystemModels follows its state and the list box is disabled either way.
        /// </summary>
        private void rbtIncludeAll_CheckedChanged(object sender, EventArgs e)
        {
            // Clearing the list selection raises SelectedIndexChanged, whose handler replaces the
            // stored selection. IncludeAll runs after that, so when Include All is checked the
            // full list is what remains.
            m_importData.AllSystemModels = rbtIncludeAll.Checked;
            //Disable listbox
            lstSelectModels.Enabled = false;

            //Reset all selected items
            lstSelectModels.SelectedItems.Clear();

            //Select all items - to indicate all
            IncludeAll();

            EnableBtnNext();

        }
        
        /// <summary>
        /// FindString returns the first item whose text starts with the given text, ignoring case.
        /// </summary>
        private void SetSelectedIndices()
        {
            // The handler is detached while indices are added, because each addition would
            // otherwise raise SelectedIndexChanged and replace the stored selection while it is
            // still being read. Removing a new delegate works because delegates compare by target
            // and method.
            lstSelectModels.SelectedIndexChanged -= new EventHandler(lstSelectModels_SelectedIndexChanged);
            foreach (IPlatform os in m_importData.SelectedSystemModels)
            {
                int indx = lstSelectModels.FindString(os.BrandName + " " + os.ModelName);
                if (indx >= 0)
                {
                    lstSelectModels.SelectedIndices.Add(indx);
                }
            }
            lstSelectModels.SelectedIndexChanged += new EventHandler(lstSelectModels_SelectedIndexChanged);
        }

     
        /// <summary>
        /// Runs on check and uncheck alike. The list box is enabled only while this button is
        /// checked, and the stored selection is emptied.
        /// </summary>
        private void rbtSelectModels_CheckedChanged(object sender, EventArgs e)
        {
            m_importData.AllSystemModels = false;
            lstSelectModels.Enabled = rbtSelectModels.Checked;

            //Reset all selected items
            m_importData.SelectedSystemModels.Clear();

            EnableBtnNext();

        }

        private void lstSelectModels_SelectedIndexChanged(object sender, EventArgs e)
        {

            //Reset all selected items
            m_importData.SelectedSystemModels = new List<IPlatform>();

            // Only select mode copies the list's selection into the stored list; otherwise the
            // stored selection stays empty.
            if (rbtSelectModels.Checked)
            {
                for (int indx = 0; indx < lstSelectModels.SelectedIndices.Count; indx++)
                {
                    ListItem it = (ListItem)lstSelectModels.Items[lstSelectModels.SelectedIndices[indx]];
                    IPlatform os = (IPlatform)it.Value;
                    m_importData.SelectedSystemModels.Add(os);
                }
            }
            EnableBtnNext();

        }

        /// <summary>
        /// Next is disabled only in select mode with no list item selected; any other state enables
        /// it.
        /// </summary>
        private void EnableBtnNext()
        {
            if (rbtSelectModels.Checked)
            {
                if (lstSelectModels.SelectedItems.Count > 0)
                {
                    m_parent.EnableNextButton(true);
                }
                else
                {
                    m_parent.EnableNextButton(false);
                }
            }
            else
            {
                m_parent.EnableNextButton(true);
            }
        }

        private void rbtIncludeAll_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyData carries modifier bits, so Shift+Tab does not match and only a plain Tab
            // moves focus to the Select Model(s) button.
            if (e.KeyData == Keys.Tab)
            {
                rbtSelectModels.Select();
                rbtSelectModels.Focus();
            }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblSpecify_Models = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.Panel();
            this.lstSelectModels = new System.Windows.Forms.ListBox();
            this.rbtSelectModels = new System.Windows.Forms.RadioButton();
            this.rbtIncludeAll = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSpecify_Models
            // 
            this.lblSpecify_Models.Location = new System.Drawing.Point(7, 11);
            this.lblSpecify_Models.Name = "lblSpecify_Models";
            this.lblSpecify_Models.Size = new System.Drawing.Size(317, 35);
            this.lblSpecify_Models.TabIndex = 4;
            this.lblSpecify_Models.Text = "Specify the Torritix system model(s)  that you would like to include in your reposit" +
                "ory.";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lstSelectModels);
            this.groupBox1.Controls.Add(this.rbtSelectModels);
            this.groupBox1.Controls.Add(this.rbtIncludeAll);
            this.groupBox1.Location = new System.Drawing.Point(3, 49);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(344, 288);
            this.groupBox1.TabIndex = 5;
            // 
            // lstSelectModels
            // 
            this.lstSelectModels.Enabled = false;
            this.lstSelectModels.FormattingEnabled = true;
            this.lstSelectModels.Location = new System.Drawing.Point(7, 79);
            this.lstSelectModels.Name = "lstSelectModels";
            this.lstSelectModels.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstSelectModels.Size = new System.Drawing.Size(325, 186);
            this.lstSelectModels.TabIndex = 5;
            this.lstSelectModels.SelectedIndexChanged += new System.EventHandler(this.lstSelectModels_SelectedIndexChanged);
            // 
            // rbtSelectModels
            // 
            this.rbtSelectModels.AutoSize = true;
            this.rbtSelectModels.Location = new System.Drawing.Point(7, 50);
            this.rbtSelectModels.Name = "rbtSelectModels";
            this.rbtSelectModels.Size = new System.Drawing.Size(98, 17);
            this.rbtSelectModels.TabIndex = 4;
            this.rbtSelectModels.TabStop = true;
            this.rbtSelectModels.Text = "Select Model(s)";
            this.rbtSelectModels.UseVisualStyleBackColor = true;
            this.rbtSelectModels.CheckedChanged += new System.EventHandler(this.rbtSelectModels_CheckedChanged);
            // 
            // rbtIncludeAll
            // 
            this.rbtIncludeAll.AutoSize = true;
            this.rbtIncludeAll.Checked = true;
            this.rbtIncludeAll.Location = new System.Drawing.Point(6, 19);
            this.rbtIncludeAll.Name = "rbtIncludeAll";
            this.rbtIncludeAll.Size = new System.Drawing.Size(74, 17);
            this.rbtIncludeAll.TabIndex = 0;
            this.rbtIncludeAll.TabStop = true;
            this.rbtIncludeAll.Text = "Include All";
            this.rbtIncludeAll.UseVisualStyleBackColor = true;
            this.rbtIncludeAll.KeyUp += new System.Windows.Forms.KeyEventHandler(this.rbtIncludeAll_KeyUp);
            this.rbtIncludeAll.CheckedChanged += new System.EventHandler(this.rbtIncludeAll_CheckedChanged);
            // 
            // ctrlSelectSystemModels
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lblSpecify_Models);
            this.Name = "ctrlSelectSystemModels";
            this.Size = new System.Drawing.Size(350, 350);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
