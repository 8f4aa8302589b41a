/*
 * Provides a PCI device-info filter with an All option and a Contains option whose text box is
 * editable only while Contains is chosen. Typing is debounced with a 500 ms Windows Forms timer,
 * so the filter text is copied and FilterChanged raised only once the user pauses. SetSearch loads
 * an existing PCIDeviceInfo, or a new one for null, into the controls with m_bDoEvent off so that
 * no handler writes back.
 */
using System;
using System.Windows.Forms;
using RepositoryManager.Utilities.Filters;

namespace RepositoryManager.Controls.SearchFilterControls
{
    public class ctrlPCIDeviceInfo : ctrlSeachFilterbase
    {
        private PCIDeviceInfo m_deviceInfo;
        private bool m_bDoEvent;
        /// <summary>
        /// Restarted by txtContains_TextChanged and stopped again in txtContains_timeout. Being a
        /// Windows Forms timer, its Tick runs on the UI thread.
        /// </summary>
        private Timer m_timer = new System.Windows.Forms.Timer();

        private System.ComponentModel.IContainer components = null;
        private RadioButton rbtContains;
        private RadioButton rbtAll;
        private TextBox txtContains;

        public ctrlPCIDeviceInfo(SearchFilterBase filter)
        {
            this.InitializeComponent();

            if (filter != null)
            {
                m_searchFilterBase = filter;
                // The cast throws InvalidCastException for any other SearchFilterBase type.
                m_deviceInfo = (PCIDeviceInfo)m_searchFilterBase;
            }
            else
            {
                // All must be checked by default
                m_deviceInfo = new PCIDeviceInfo();
                m_searchFilterBase = m_deviceInfo;
            }

            m_bDoEvent = true;

            m_timer.Interval = 500;
            m_timer.Tick += new EventHandler(this.txtContains_timeout);
        }

        private void rbtAll_CheckedChanged(object sender, EventArgs e)
        {
            if (m_bDoEvent)
            {
                // All and Contains are written on both check and uncheck, so each flag follows its
                // own button.
                m_deviceInfo.All = rbtAll.Checked;
                
                if (rbtAll.Checked)
                {
                    // Clearing the text also raises TextChanged, which starts the timer. Its later
                    // tick stores the empty text again and raises a second FilterChanged.
                    txtContains.Text = "";
                    m_deviceInfo.PCIDeviceInfoString = "";
                    txtContains.ReadOnly = true;
                    FilterChanged();
                }
            }
        }        

        private void rbtContains_CheckedChanged(object sender, EventArgs e)
        {
            if (m_bDoEvent)
            {
                txtContains.ReadOnly = false;
                m_deviceInfo.Contains = rbtContains.Checked;
                if (rbtContains.Checked)
                {
                    FilterChanged();
                }
            }
        }
        
        private void txtContains_TextChanged(object sender, EventArgs e)
        {
            // Stop followed by Start restarts the 500 ms countdown. Typing "8086" with keys 200 ms
            // apart therefore leaves a single tick, 500 ms after the last key.
            if (m_timer.Enabled)
            {
                m_timer.Stop();
                m_timer.Start();
            }
            else
            {
                m_timer.Start();
            }
        }

        private void txtContains_timeout(object sender, EventArgs e)
        {
            // Stopping first makes each pause produce one update rather than one every 500 ms.
            m_timer.Stop();
            if (m_bDoEvent)
            {
                m_deviceInfo.PCIDeviceInfoString = txtContains.Text;
                FilterChanged();
            }
        }

        private void SetOptions()
        {
            m_bDoEvent = false;
            rbtAll.Checked = m_deviceInfo.All;
            rbtContains.Checked = m_deviceInfo.Contains;
            txtContains.ReadOnly = !m_deviceInfo.Contains;
            // This assignment starts the timer too. Because m_bDoEvent is true again by the time
            // it ticks, the loaded text is written back and FilterChanged fires once.
            txtContains.Text = m_deviceInfo.PCIDeviceInfoString;
            m_bDoEvent = true;
        }

        public void SetSearch(SearchFilterBase pciDeviceInfoFilter)
        {
            if (pciDeviceInfoFilter != null)
            {
                m_searchFilterBase = pciDeviceInfoFilter;
                m_deviceInfo = (PCIDeviceInfo)pciDeviceInfoFilter;
            }
            else
            {
                // All must be checked by default
                m_deviceInfo = new PCIDeviceInfo();
                m_searchFilterBase = m_deviceInfo;
            }

            this.SetOptions();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.rbtContains = new RadioButton();
            this.rbtAll = new RadioButton();
            this.txtContains = new TextBox();
            this.SuspendLayout();
            // 
            // rbtContains
            // 
            this.rbtContains.AutoSize = true;
            this.rbtContains.Font = new System.Drawing.Font("Arial", 10F);
            this.rbtContains.Location = new System.Drawing.Point(56, 4);
            this.rbtContains.Name = "rbtContains";
            this.rbtContains.Size = new System.Drawing.Size(82, 20);
            this.rbtContains.TabIndex = 26;
            this.rbtContains.Text = "Contains";
            this.rbtContains.UseVisualStyleBackColor = true;
            this.rbtContains.CheckedChanged += new EventHandler(this.rbtContains_CheckedChanged);
            // 
            // rbtAll
            // 
            this.rbtAll.AutoSize = true;
            this.rbtAll.Checked = true;
            this.rbtAll.Font = new System.Drawing.Font("Arial", 10F);
            this.rbtAll.Location = new System.Drawing.Point(3, 4);
            this.rbtAll.Name = "rbtAll";
            this.rbtAll.Size = new System.Drawing.Size(41, 20);
            this.rbtAll.TabIndex = 24;
            this.rbtAll.TabStop = true;
            this.rbtAll.Text = "All";
            this.rbtAll.UseVisualStyleBackColor = true;
            this.rbtAll.CheckedChanged += new EventHandler(this.rbtAll_CheckedChanged);
            // 
            // txtContains
            // 
            this.txtContains.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.txtContains.Font = new System.Drawing.Font("Arial", 10F);
            this.txtContains.Location = new System.Drawing.Point(0, 28);
            this.txtContains.Name = "txtContains";
            this.txtContains.ReadOnly = true;
            this.txtContains.Size = new System.Drawing.Size(150, 23);
            this.txtContains.TabIndex = 23;
            this.txtContains.TextChanged += new EventHandler(this.txtContains_TextChanged);
            // 
            // ctrlPCIDeviceInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.rbtContains);
            this.Controls.Add(this.rbtAll);
            this.Controls.Add(this.txtContains);
            this.Name = "ctrlPCIDeviceInfo";
            this.Size = new System.Drawing.Size(150, 52);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
