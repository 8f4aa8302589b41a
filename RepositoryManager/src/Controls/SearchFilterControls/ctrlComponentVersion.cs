/*
 * Edits a ComponentVersion search filter through three radio buttons that uncheck each other (All,
 * Most Recent, Contains) and a text box for the Contains string. Each handler writes its control's
 * state straight into the shared filter object and calls FilterChanged. m_bDoEvent is cleared
 * whenever code, rather than the user, sets the controls, so SetOptions and SetSearch can load a
 * filter without echoing it back. Typing is debounced by a timer, so the text reaches the filter
 * only 500 ms after the last keystroke.
 */
namespace RepositoryManager.Controls.SearchFilterControls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using RepositoryManager.Utilities.Filters;

    public class ctrlComponentVersion : ctrlSeachFilterbase
    {
        /// <summary>
        /// Same object as m_searchFilterBase, held with its concrete type so the handlers can set
        /// its flags.
        /// </summary>
        private ComponentVersion m_componentVersion;
        /// <summary>
        /// While false, every handler skips its work; it is still false during InitializeComponent,
        /// so the designer checking rbtAll cannot write into a filter that does not exist yet.
        /// </summary>
        private bool m_bDoEvent;
        private System.ComponentModel.IContainer components;
        private TextBox txtContains;
        private RadioButton rbtContains;     
        private RadioButton rbtMostRecent;
        private RadioButton rbtAll;
        /// <summary>
        /// Debounce timer for txtContains: each text change restarts it, and its tick handler stops
        /// it, so a burst of typing yields one tick.
        /// </summary>
        private Timer m_timer = new Timer();

        public ctrlComponentVersion(SearchFilterBase filter)
        {
            this.InitializeComponent();
            if(filter != null)
            {
                m_searchFilterBase = filter;
                // Throws InvalidCastException if the filter passed in is not a ComponentVersion.
                m_componentVersion = (ComponentVersion)m_searchFilterBase;
                SetOptions();
            }
            else
            {
                m_componentVersion = new ComponentVersion();
                m_searchFilterBase = m_componentVersion;
            }
            m_bDoEvent = true;

            m_timer.Interval = 500;
            m_timer.Tick += new System.EventHandler(txtContains_timeout);
        }

        private void rbtContains_CheckedChanged(object sender, EventArgs e)
        {
            // This runs both for the button being checked and for the one losing the check. The
            // flag is written both ways, but FilterChanged is raised only on the check, so a
            // switch gives one event.
            if(m_bDoEvent)
            {
                m_componentVersion.Contains = rbtContains.Checked;
                if(rbtContains.Checked)
                {
                    txtContains.ReadOnly = false;
                    txtContains.Focus();
                    // set focus on the contains text box
                   FilterChanged();
                }
                else
                {
                    txtContains.ReadOnly = true;
                    // Clearing the text fires TextChanged, so the timer later stores an empty
                    // ContainsString; no FilterChanged follows because Contains is then unchecked.
                    txtContains.Text = "";

                }
            }
        }

        private void rbtAll_CheckedChanged(object sender, EventArgs e)
        {
            if(m_bDoEvent)
            {
                m_componentVersion.All = rbtAll.Checked;
                if(rbtAll.Checked)
                {
                   FilterChanged();
                }
            }
        }

        private void txtContains_TextChanged(object sender, EventArgs e)
        {
            if (m_timer.Enabled)
            {
                // If the timer is enabled then we have a timeout pending, so stop it and 
                // resart the timer from teh beggining.  This is essential to proper timeout
                // functionality.  Alternatively you could execute an Stop, Set Interval, Start
                // sequence.
                m_timer.Stop();
                m_timer.Start();
            }
            else
            {
                // If the timer is currently diabled, simply start it from 0.
                m_timer.Start();
            }

        }
        private void txtContains_timeout(object sender, EventArgs e)
        {
            // Fires once per pause in typing. For example, typing "abc" quickly restarts the timer
            // three times, and this runs 500 ms after the "c" and stores "abc".
            m_timer.Stop();
            if(m_bDoEvent)
            {
                m_componentVersion.Contains = rbtContains.Checked;
                m_componentVersion.ContainsString = txtContains.Text;
                if(rbtContains.Checked)
                {
                  FilterChanged();
                }
            }
          
        }
        private void rbtMostRecent_CheckedChanged(object sender, EventArgs e)
        {
            if(m_bDoEvent)
            {
                m_componentVersion.Recent = rbtMostRecent.Checked;
                if(rbtMostRecent.Checked)
                {
                   FilterChanged();
                }
            }
        }

        private void SetOptions()
        {
            m_bDoEvent = false;
            rbtAll.Checked = m_componentVersion.All;
            rbtMostRecent.Checked = m_componentVersion.Recent;
            rbtContains.Checked = m_componentVersion.Contains;
            // TextChanged does not check m_bDoEvent, so this still starts the timer. By its tick
            // m_bDoEvent is true again, so the loaded text is written back and FilterChanged runs
            // if Contains is checked.
            txtContains.Text = m_componentVersion.ContainsString;
            txtContains.ReadOnly = !m_componentVersion.Contains;
            m_bDoEvent = true;
        }

        /// <summary>
        /// Swaps in another filter, or a fresh ComponentVersion on null, then shows its values on
        /// the controls.
        /// </summary>
        public void SetSearch(SearchFilterBase versionFilter)
        {
            if(versionFilter != null)
            {
                m_searchFilterBase = versionFilter;
                m_componentVersion = (ComponentVersion)versionFilter;
            }
            else
            {
                m_componentVersion = new ComponentVersion();
                m_searchFilterBase = m_componentVersion;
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
            this.txtContains = new System.Windows.Forms.TextBox();
            this.rbtContains = new System.Windows.Forms.RadioButton();
            this.rbtMostRecent = new System.Windows.Forms.RadioButton();
            this.rbtAll = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // txtContains
            // 
            this.txtContains.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtContains.Font = new System.Drawing.Font("Arial", 10F);
            this.txtContains.Location = new System.Drawing.Point(0, 49);
            this.txtContains.Name = "txtContains";
            this.txtContains.ReadOnly = true;
            this.txtContains.Size = new System.Drawing.Size(172, 23);
            this.txtContains.TabIndex = 19;
            this.txtContains.TextChanged += new System.EventHandler(this.txtContains_TextChanged);
            // 
            // rbtContains
            // 
            this.rbtContains.AutoSize = true;
            this.rbtContains.Font = new System.Drawing.Font("Arial", 10F);
            this.rbtContains.Location = new System.Drawing.Point(3, 25);
            this.rbtContains.Name = "rbtContains";
            this.rbtContains.Size = new System.Drawing.Size(82, 20);
            this.rbtContains.TabIndex = 22;
            this.rbtContains.Text = "Contains";
            this.rbtContains.UseVisualStyleBackColor = true;
            this.rbtContains.CheckedChanged += new System.EventHandler(this.rbtContains_CheckedChanged);
            // 
            // rbtMostRecent
            // 
            this.rbtMostRecent.AutoSize = true;
            this.rbtMostRecent.Font = new System.Drawing.Font("Arial", 10F);
            this.rbtMostRecent.Location = new System.Drawing.Point(53, 3);
            this.rbtMostRecent.Name = "rbtMostRecent";
            this.rbtMostRecent.Size = new System.Drawing.Size(105, 20);
            this.rbtMostRecent.TabIndex = 21;
            this.rbtMostRecent.Text = "Most Recent";
            this.rbtMostRecent.UseVisualStyleBackColor = true;
            this.rbtMostRecent.CheckedChanged += new System.EventHandler(this.rbtMostRecent_CheckedChanged);
            // 
            // rbtAll
            // 
            this.rbtAll.AutoSize = true;
            this.rbtAll.Checked = true;
            this.rbtAll.Font = new System.Drawing.Font("Arial", 10F);
            this.rbtAll.Location = new System.Drawing.Point(3, 3);
            this.rbtAll.Name = "rbtAll";
            this.rbtAll.Size = new System.Drawing.Size(41, 20);
            this.rbtAll.TabIndex = 20;
            this.rbtAll.TabStop = true;
            this.rbtAll.Text = "All";
            this.rbtAll.UseVisualStyleBackColor = true;
            this.rbtAll.CheckedChanged += new System.EventHandler(this.rbtAll_CheckedChanged);
            // 
            // ctrlComponentVersion
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rbtContains);
            this.Controls.Add(this.rbtMostRecent);
            this.Controls.Add(this.rbtAll);
            this.Controls.Add(this.txtContains);
            this.Name = "ctrlComponentVersion";
            this.Size = new System.Drawing.Size(172, 77);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
