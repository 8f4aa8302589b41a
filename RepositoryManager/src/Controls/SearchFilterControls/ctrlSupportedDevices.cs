/*
 * Edits a SupportedDevices search filter: radio buttons choose a device category, and a
 * multi-select list shows the matching devices found in a repository. Choosing a category sets its
 * flag in the shared filter, rebuilds the list through SetDevices and raises FilterChanged.
 * Selecting list entries rewrites the filter's SelectedDevices. SetSearch supplies the repository,
 * and until it runs SetDevices only clears the list. m_bDoEvent is cleared while code fills or
 * selects list items, so those changes are not read back as user choices.
 */
namespace RepositoryManager.Controls.SearchFilterControls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Interfaces.Applications.Objects;
    using RepositoryManager;
    using RepositoryManager.Utilities;
    using RepositoryManager.Utilities.Filters;

    public class ctrlSupportedDevices : ctrlSeachFilterbase
    {
        private RadioButton rbtHardDisk;
        private RadioButton rbtPERC;
        private RadioButton rbtAll;
        private RadioButton rbtNIC;
        private ListBox lbDevices;
        private SupportedDevices m_supportedDevices;
        /// <summary>
        /// Set only by SetSearch; while null, SetDevices leaves lbDevices empty.
        /// </summary>
        private IRepository m_repository;
        private bool m_bDoEvent;

        private System.ComponentModel.IContainer components;
        public ctrlSupportedDevices(SearchFilterBase filter)
        {
            this.InitializeComponent();

            if(filter != null)
            {
                m_searchFilterBase = filter;
                // Throws InvalidCastException for a filter of another type.
                m_supportedDevices = (SupportedDevices)m_searchFilterBase;
            }
            else
            {
                m_supportedDevices = new SupportedDevices();
                m_searchFilterBase = m_supportedDevices;
            }
            m_bDoEvent = true;
        }

        private void rbtAll_CheckedChanged(object sender, EventArgs e)
        {
            if(m_bDoEvent)
            {
                m_supportedDevices.AllDevices = rbtAll.Checked;
                if(rbtAll.Checked && m_bDoEvent)
                {
                    SetDevices();
                    FilterChanged();
                }            
            }
        }

        private void rbPERC_CheckedChanged(object sender, EventArgs e)
        {
            // The flag is also written when a button loses its check. The list is rebuilt and
            // FilterChanged raised only for the button gaining it, so switching category gives one
            // rebuild.
            if(m_bDoEvent)
            {
                m_supportedDevices.PERC = rbtPERC.Checked;
                if(rbtPERC.Checked)
                {
                    SetDevices();
                    FilterChanged();
                }
            }
        }

        private void rbtHardDisk_CheckedChanged(object sender, EventArgs e)
        {
            if(m_bDoEvent)
            {
                m_supportedDevices.HardDisk = rbtHardDisk.Checked;
                if(rbtHardDisk.Checked)
                {
                    SetDevices();
                    FilterChanged();
                }
            }
        }

        private void rbtNIC_CheckedChanged(object sender, EventArgs e)
        {
            if(m_bDoEvent)
            {
                m_supportedDevices.NIC = rbtNIC.Checked;
                if(rbtNIC.Checked)
                {
                    SetDevices();
                    FilterChanged();
                }
            }
        }

        private void SetDevices()
        {
            // Kept false for the whole rebuild. Otherwise, adding selections below would fire
            // lbDevices_SelectedIndexChanged, which clears SelectedDevices in the middle of the
            // loop.
            m_bDoEvent = false;
            lbDevices.Items.Clear();
            if(m_repository != null)
            {
                System.Collections.Generic.List<IDevice> lstDevices = new System.Collections.Generic.List<IDevice>();
                string strDevice = "";
                // The first set flag in this order picks the search text. Video, Chipset and Audio
                // have no button here, so they come only from a filter passed in. With none set,
                // as with All Devices, the text stays empty.
                if(m_supportedDevices.PERC)
                {
                    strDevice = @"PERC|CERC|^SAS.+Adapter|^SAS.+Integrated";
                }
                else if(m_supportedDevices.NIC)
                {
                    strDevice = "NIC";
                }
                else if(m_supportedDevices.HardDisk)
                {
                    strDevice = "hard drive";
                }
                else if(m_supportedDevices.Video)
                {
                    strDevice = "video";
                }
                else if(m_supportedDevices.Chipset)
                {
                    strDevice = "chipset";
                }
                else if(m_supportedDevices.Audio)
                {
                    strDevice = "audio";
                }

                string strMessage = "";
                // Devices are added only when the search reports success. On failure the list
                // stays empty, and the loop below then drops every selected device, since none can
                // be found.
                if(ComponentOperations.SearchRepositoryForDevices(strDevice, 
                                                                m_repository,
                                                                ref lstDevices,
                                                                ref strMessage))
                {
                    SortList(ref lstDevices);
                    ListItem item = null;
                    foreach(IDevice device in lstDevices)
                    {
                        item = new ListItem(device.Name, device.ID);
                        // Skips entries the list already contains, judged by ListItem's own
                        // equality.
                        if(!lbDevices.Items.Contains(item))
                        {
                            lbDevices.Items.Add(item);
                        }
                    }
                }

                // Walks backwards so that RemoveAt does not shift entries not yet visited. For
                // example, with [a, b, c] and b no longer listed, i=2 keeps c, i=1 removes b and
                // i=0 keeps a.
                for(int i = m_supportedDevices.SelectedDevices.Count-1; i >= 0; i--)
                {
                    // now find the list item
                    ListItem listItem = null; 
                    listItem = FindItem(m_supportedDevices.SelectedDevices[i]);
                    if(listItem == null || !lbDevices.Items.Contains(listItem))
                    {
                        // we could not find the device in the list remove it from our filter
                        m_supportedDevices.SelectedDevices.RemoveAt(i);
                    }
                    else
                    {
                        lbDevices.SelectedItems.Add(listItem);
                    }
                }
            }
            m_bDoEvent = true;
        }

        /// <summary>
        /// Linear search that matches either the item's value as a string or its text, so an entry
        /// stored as either is found; returns the first match or null.
        /// </summary>
        private ListItem FindItem(string strDeviceID)
        {
            ListItem result = null;
            foreach(object obj in lbDevices.Items)
            {
                ListItem item = obj as ListItem;
                if(item.Value.ToString() ==  strDeviceID ||
                   item.Text ==  strDeviceID)
                {
                    result = item;
                    break;
                }
            }
            return result;
        }

        private void SortList(ref System.Collections.Generic.List<IDevice> lstDevices)
        {
            // In-place exchange sort by Name using string.CompareTo; each pass leaves the smallest
            // remaining name at i. For example, [C, A, B] becomes [A, C, B] for i=0 and then [A,
            // B, C] for i=1.
            for(int i = 0; i < lstDevices.Count; i++)
            {
                for(int j = i; j < lstDevices.Count; j++)
                {
                    if(lstDevices[i].Name.CompareTo(lstDevices[j].Name) > 0)
                    {
                        IDevice temp = lstDevices[i];
                        lstDevices[i] = lstDevices[j];
                        lstDevices[j] = temp;
                    }
                }
            }
        }

        private void SetOptions()
        {
            // Only four of the filter's flags have buttons. Setting them with m_bDoEvent false
            // keeps the radio handlers from rebuilding the list and raising FilterChanged during
            // load.
            m_bDoEvent = false;
            rbtAll.Checked = m_supportedDevices.AllDevices;
            rbtNIC.Checked = m_supportedDevices.NIC;
            rbtHardDisk.Checked = m_supportedDevices.HardDisk;
            rbtPERC.Checked = m_supportedDevices.PERC;
            m_bDoEvent = true;
        }

        public void SetSearch(IRepository repository, SearchFilterBase devicesFilter)
        {
            m_repository = repository;
            if(devicesFilter != null)
            {
                m_supportedDevices = (SupportedDevices)devicesFilter;
                m_searchFilterBase = devicesFilter;
            }
            else
            {
                m_supportedDevices = new SupportedDevices();
                m_searchFilterBase = m_supportedDevices;
            }
            // Order matters: the repository is stored first, and the buttons are set before
            // SetDevices, which reads both the repository and the flags.
            SetOptions();
            SetDevices();
        }

        private void lbDevices_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(m_bDoEvent)
            {
                // Rebuilt from scratch on each change, storing each selected item's Value cast to
                // string. For example, selecting the second and fourth rows leaves exactly those
                // two values.
                m_supportedDevices.SelectedDevices.Clear();
                for(int i = 0; i < lbDevices.SelectedIndices.Count; i++)
                {
                    ListItem item = (ListItem)lbDevices.Items[lbDevices.SelectedIndices[i]];
                    m_supportedDevices.SelectedDevices.Add((string)item.Value);
                }
                FilterChanged();
            }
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
            this.rbtHardDisk = new System.Windows.Forms.RadioButton();
            this.rbtPERC = new System.Windows.Forms.RadioButton();
            this.rbtAll = new System.Windows.Forms.RadioButton();
            this.rbtNIC = new System.Windows.Forms.RadioButton();
            this.lbDevices = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // rbtHardDisk
            // 
            this.rbtHardDisk.AutoSize = true;
            this.rbtHardDisk.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbtHardDisk.Location = new System.Drawing.Point(158, 4);
            this.rbtHardDisk.Name = "rbtHardDisk";
            this.rbtHardDisk.Size = new System.Drawing.Size(87, 20);
            this.rbtHardDisk.TabIndex = 25;
            this.rbtHardDisk.Text = "Hard Disk";
            this.rbtHardDisk.UseVisualStyleBackColor = true;
            this.rbtHardDisk.CheckedChanged += new System.EventHandler(this.rbtHardDisk_CheckedChanged);
            // 
            // rbtPERC
            // 
            this.rbtPERC.AutoSize = true;
            this.rbtPERC.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbtPERC.Location = new System.Drawing.Point(4, 29);
            this.rbtPERC.Name = "rbtPERC";
            this.rbtPERC.Size = new System.Drawing.Size(149, 20);
            this.rbtPERC.TabIndex = 24;
            this.rbtPERC.Text = "Storage Controllers";
            this.rbtPERC.UseVisualStyleBackColor = true;
            this.rbtPERC.CheckedChanged += new System.EventHandler(this.rbPERC_CheckedChanged);
            // 
            // rbtAll
            // 
            this.rbtAll.AutoSize = true;
            this.rbtAll.Checked = true;
            this.rbtAll.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbtAll.Location = new System.Drawing.Point(4, 3);
            this.rbtAll.Name = "rbtAll";
            this.rbtAll.Size = new System.Drawing.Size(95, 20);
            this.rbtAll.TabIndex = 23;
            this.rbtAll.TabStop = true;
            this.rbtAll.Text = "All Devices";
            this.rbtAll.UseVisualStyleBackColor = true;
            this.rbtAll.CheckedChanged += new System.EventHandler(this.rbtAll_CheckedChanged);
            // 
            // rbtNIC
            // 
            this.rbtNIC.AutoSize = true;
            this.rbtNIC.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbtNIC.Location = new System.Drawing.Point(105, 4);
            this.rbtNIC.Name = "rbtNIC";
            this.rbtNIC.Size = new System.Drawing.Size(48, 20);
            this.rbtNIC.TabIndex = 26;
            this.rbtNIC.Text = "NIC";
            this.rbtNIC.UseVisualStyleBackColor = true;
            this.rbtNIC.CheckedChanged += new System.EventHandler(this.rbtNIC_CheckedChanged);
            // 
            // lbDevices
            // 
            this.lbDevices.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbDevices.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbDevices.FormattingEnabled = true;
            this.lbDevices.ItemHeight = 16;
            this.lbDevices.Location = new System.Drawing.Point(3, 56);
            this.lbDevices.Name = "lbDevices";
            this.lbDevices.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbDevices.Size = new System.Drawing.Size(242, 100);
            this.lbDevices.TabIndex = 27;
            this.lbDevices.SelectedIndexChanged += new System.EventHandler(this.lbDevices_SelectedIndexChanged);
            // 
            // ctrlSupportedDevices
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbDevices);
            this.Controls.Add(this.rbtNIC);
            this.Controls.Add(this.rbtHardDisk);
            this.Controls.Add(this.rbtPERC);
            this.Controls.Add(this.rbtAll);
            this.Name = "ctrlSupportedDevices";
            this.Size = new System.Drawing.Size(248, 163);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
