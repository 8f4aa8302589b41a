/*
 * Edits a FormFactor search filter with three independent check boxes, Rack, Tower and Blade. Each
 * handler copies its box into the matching flag of the shared filter and raises FilterChanged.
 * SetSearch swaps in a filter, and SetOptions loads it into the boxes with m_bDoEvent cleared, so
 * loading raises no events.
 */
namespace RepositoryManager.Controls.SearchFilterControls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using RepositoryManager;
    using RepositoryManager.Utilities.Filters;

    public class ctrlFormFactor : ctrlSeachFilterbase
    {
        private CheckBox chkBlade;
        private CheckBox chkTower;
        private CheckBox chkRack;
        private FormFactor m_formFactor;
        /// <summary>
        /// Gate for the handlers; false during InitializeComponent and inside SetOptions.
        /// </summary>
        private bool m_bDoEvent;
        private System.ComponentModel.IContainer components;

        public ctrlFormFactor(SearchFilterBase filter)
        {
            this.InitializeComponent();

            if(filter != null)
            {
                m_searchFilterBase = filter;
                // Throws InvalidCastException for a filter of another type. SetOptions is not
                // called here, so the boxes stay unchecked until SetSearch.
                m_formFactor = (FormFactor)m_searchFilterBase;
            }
            else
            {
                m_formFactor = new FormFactor();
                m_searchFilterBase = m_formFactor;
            }
            m_bDoEvent = true;
        }

        private void chkRack_CheckedChanged(object sender, EventArgs e)
        {
            if(m_bDoEvent)
            {
                // Unchecking also writes false and raises FilterChanged, so each click, either
                // way, reaches the filter.
                m_formFactor.Rack = chkRack.Checked;   
                FilterChanged();
            }
        }

        private void chkTower_CheckedChanged(object sender, EventArgs e)
        {
            if(m_bDoEvent)
            {
                m_formFactor.Tower = chkTower.Checked;
                FilterChanged();
            }
        }

        private void chkBlade_CheckedChanged(object sender, EventArgs e)
        {
            if(m_bDoEvent)
            {
                m_formFactor.Blade = chkBlade.Checked;
                FilterChanged();
            }
        }

        private void SetOptions()
        {
            // Without this, setting each Checked below would fire its handler and raise
            // FilterChanged up to three times while loading.
            m_bDoEvent = false;
            chkBlade.Checked = m_formFactor.Blade;
            chkRack.Checked  = m_formFactor.Rack;
            chkTower.Checked = m_formFactor.Tower;
            m_bDoEvent = true;
        }

        /// <summary>
        /// Null gives a fresh FormFactor, and the boxes then show whatever that new filter's flags
        /// hold.
        /// </summary>
        public void SetSearch(SearchFilterBase formFactorFilter)
        {
            if(formFactorFilter != null)
            {
                m_searchFilterBase = formFactorFilter;
                m_formFactor = (FormFactor)formFactorFilter;
            }
            else
            {
                m_formFactor = new FormFactor();
                m_searchFilterBase = m_formFactor;
            }
            SetOptions();
        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose (disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkBlade = new System.Windows.Forms.CheckBox();
            this.chkTower = new System.Windows.Forms.CheckBox();
            this.chkRack = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // chkBlade
            // 
            this.chkBlade.AutoSize = true;
            this.chkBlade.Font = new System.Drawing.Font("Arial", 10F);
            this.chkBlade.Location = new System.Drawing.Point(148, 3);
            this.chkBlade.Name = "chkBlade";
            this.chkBlade.Size = new System.Drawing.Size(63, 20);
            this.chkBlade.TabIndex = 12;
            this.chkBlade.Text = "Blade";
            this.chkBlade.UseVisualStyleBackColor = true;
            this.chkBlade.CheckedChanged += new System.EventHandler(this.chkBlade_CheckedChanged);
            // 
            // chkTower
            // 
            this.chkTower.AutoSize = true;
            this.chkTower.Font = new System.Drawing.Font("Arial", 10F);
            this.chkTower.Location = new System.Drawing.Point(70, 3);
            this.chkTower.Name = "chkTower";
            this.chkTower.Size = new System.Drawing.Size(66, 20);
            this.chkTower.TabIndex = 11;
            this.chkTower.Text = "Tower";
            this.chkTower.UseVisualStyleBackColor = true;
            this.chkTower.CheckedChanged += new System.EventHandler(this.chkTower_CheckedChanged);
            // 
            // chkRack
            // 
            this.chkRack.AutoSize = true;
            this.chkRack.Font = new System.Drawing.Font("Arial", 10F);
            this.chkRack.Location = new System.Drawing.Point(3, 3);
            this.chkRack.Name = "chkRack";
            this.chkRack.Size = new System.Drawing.Size(59, 20);
            this.chkRack.TabIndex = 10;
            this.chkRack.Text = "Rack";
            this.chkRack.UseVisualStyleBackColor = true;
            this.chkRack.CheckedChanged += new System.EventHandler(this.chkRack_CheckedChanged);
            // 
            // ctrlFormFactor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkBlade);
            this.Controls.Add(this.chkTower);
            this.Controls.Add(this.chkRack);
            this.Name = "ctrlFormFactor";
            this.Size = new System.Drawing.Size(220, 26);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
