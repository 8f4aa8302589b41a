/*
 * Edits a Criticality search filter with three independent check boxes, Optional, Recommended and
 * Urgent. Each box's handler copies its Checked state into the matching flag of the shared filter
 * and calls FilterChanged. m_bDoEvent is cleared while SetOptions loads a filter into the boxes,
 * so loading raises nothing. SetSearchIndication marks the parent's leading LinkLabel with " *"
 * whenever any box is checked, and removes the mark when none is.
 */
namespace RepositoryManager.Controls.SearchFilterControls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using RepositoryManager;
    using RepositoryManager.Utilities.Filters;

    public class ctrlCrticality : ctrlSeachFilterbase
    {
        private CheckBox chkUrgent;
        private CheckBox chkRecommended;
        private CheckBox chkOptional;
        private Criticality m_criticality;
        /// <summary>
        /// Gate for the three handlers; false during InitializeComponent and inside SetOptions.
        /// </summary>
        private bool m_bDoEvent;
        private System.ComponentModel.IContainer components;

        public ctrlCrticality(SearchFilterBase filter)
        {
            this.InitializeComponent();
            if(filter != null)
            {
                m_searchFilterBase = filter;
                // Throws InvalidCastException for a filter of another type. The constructor does
                // not call SetOptions, so the boxes keep their designer state, unchecked, until
                // SetSearch runs.
                m_criticality = (Criticality)m_searchFilterBase;
            }
            else
            {
                m_criticality = new Criticality();
                m_searchFilterBase = m_criticality;
            }
            m_bDoEvent = true;
        }
        #region Events
        private void chkOptional_CheckedChanged(object sender, EventArgs e)
        {
            if(m_bDoEvent)
            {
                // Each box maps to one flag, so any combination of the three can be set, and every
                // click raises FilterChanged, unchecking included.
                m_criticality.Optional = chkOptional.Checked;
                FilterChanged();
            }
        }

        private void chkRecommended_CheckedChanged(object sender, EventArgs e)
        {
            if(m_bDoEvent)
            {
                m_criticality.Recommended = chkRecommended.Checked;
                FilterChanged();
            }
        }

        private void chkUrgent_CheckedChanged(object sender, EventArgs e)
        {
            if(m_bDoEvent)
            {
                m_criticality.Urgent = chkUrgent.Checked;
                FilterChanged();
            }
        }

        #endregion
        private void SetOptions()
        {
            m_bDoEvent = false;
            chkOptional.Checked = m_criticality.Optional;
            chkRecommended.Checked = m_criticality.Recommended;
            chkUrgent.Checked = m_criticality.Urgent;
            m_bDoEvent = true;
        }

        /// <summary>
        /// Acts only when the parent's first child control is a LinkLabel; with no parent, no
        /// children or another control type, nothing changes.
        /// </summary>
        private void SetSearchIndication()
        {
            if(this.Parent != null && this.Parent.Controls.Count > 0)
            {
                if(this.Parent.Controls[0] is LinkLabel)
                {
                    if(chkOptional.Checked || chkRecommended.Checked || chkUrgent.Checked)
                    {
                        // set the ft indicator
                        if(!this.Parent.Controls[0].Text.Contains("*"))
                        {
                            // The Contains check keeps the marker from piling up: "Criticality"
                            // becomes "Criticality *" once, and repeat calls leave it as is.
                            this.Parent.Controls[0].Text += " *";
                        }
                    }
                    else
                    {
                        // remove the search indicator
                        if(this.Parent.Controls[0].Text.Contains("*"))
                        {
                            // Replace strips every " *" in the text, so "Criticality *" goes back
                            // to "Criticality".
                            this.Parent.Controls[0].Text = this.Parent.Controls[0].Text.Replace(" *", "");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Accepts null by creating a new Criticality. SetOptions then runs with m_bDoEvent false,
        /// so loading raises no FilterChanged.
        /// </summary>
        public void SetSearch(SearchFilterBase criticalityFilter)
        {
            if(criticalityFilter != null)
            {
                m_searchFilterBase = criticalityFilter;
                m_criticality = (Criticality)criticalityFilter;
            }
            else
            {
                m_criticality = new Criticality();
                m_searchFilterBase = m_criticality;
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
            this.chkUrgent = new System.Windows.Forms.CheckBox();
            this.chkRecommended = new System.Windows.Forms.CheckBox();
            this.chkOptional = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // chkUrgent
            // 
            this.chkUrgent.AutoSize = true;
            this.chkUrgent.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkUrgent.Location = new System.Drawing.Point(3, 25);
            this.chkUrgent.Name = "chkUrgent";
            this.chkUrgent.Size = new System.Drawing.Size(69, 20);
            this.chkUrgent.TabIndex = 5;
            this.chkUrgent.Tag = "urgent";
            this.chkUrgent.Text = "Urgent";
            this.chkUrgent.UseVisualStyleBackColor = true;
            this.chkUrgent.CheckedChanged += new System.EventHandler(this.chkUrgent_CheckedChanged);
            // 
            // chkRecommended
            // 
            this.chkRecommended.AutoSize = true;
            this.chkRecommended.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkRecommended.Location = new System.Drawing.Point(90, 3);
            this.chkRecommended.Name = "chkRecommended";
            this.chkRecommended.Size = new System.Drawing.Size(122, 20);
            this.chkRecommended.TabIndex = 4;
            this.chkRecommended.Tag = "recommended";
            this.chkRecommended.Text = "Recommended";
            this.chkRecommended.UseVisualStyleBackColor = true;
            this.chkRecommended.CheckedChanged += new System.EventHandler(this.chkRecommended_CheckedChanged);
            // 
            // chkOptional
            // 
            this.chkOptional.AutoSize = true;
            this.chkOptional.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkOptional.Location = new System.Drawing.Point(3, 3);
            this.chkOptional.Name = "chkOptional";
            this.chkOptional.Size = new System.Drawing.Size(80, 20);
            this.chkOptional.TabIndex = 3;
            this.chkOptional.Tag = "optional";
            this.chkOptional.Text = "Optional";
            this.chkOptional.UseVisualStyleBackColor = true;
            this.chkOptional.CheckedChanged += new System.EventHandler(this.chkOptional_CheckedChanged);
            // 
            // ctrlCrticality
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkUrgent);
            this.Controls.Add(this.chkRecommended);
            this.Controls.Add(this.chkOptional);
            this.Name = "ctrlCrticality";
            this.Size = new System.Drawing.Size(219, 48);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
