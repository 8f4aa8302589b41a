/*
 * Shows one component's properties in a fixed-size dialog whose text boxes are all read-only. The
 * constructor builds the controls and stores the parent form and the ComponentInformation. It then
 * calls DisplayInfo, which copies each single field into its own box and joins each list into a
 * multi-line box, one entry per line. On Load the dialog positions itself against the parent
 * through Utility.SetChildWindowPosition. Clicking the link label passes the component's support
 * link to Process.Start.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using RepositoryManager.Properties;
using RepositoryManager.Utilities;

namespace RepositoryManager
{
    /// <summary>
    /// Summary description for ComponentProperties.
    /// </summary>
    public class frmComponentProperties : System.Windows.Forms.Form
    {
        /// <summary>
        /// The parent form is read only in the Load handler, to place this dialog relative to it.
        /// </summary>
        private Form m_parent = null;
        /// <summary>
        /// Kept after construction because the link click handler reads SupportLink from it, not
        /// from the label's text.
        /// </summary>
        private ComponentInformation m_componentInfo = null;

        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblFileName;
        private System.Windows.Forms.Label lblReleaseDate;
        private System.Windows.Forms.Label lblReleaseType;
        private System.Windows.Forms.TextBox txtFileName;
        private System.Windows.Forms.TextBox txtReleaseDate;
        private System.Windows.Forms.TextBox txtUpdateType;
        private System.Windows.Forms.TextBox txtCategory;
        private System.Windows.Forms.TextBox txtReleaseID;
        private System.Windows.Forms.TextBox txtPath;
        private System.Windows.Forms.Label lblCategory;
        private System.Windows.Forms.Label lblReleaseID;
        private System.Windows.Forms.Label lblPath;
        private System.Windows.Forms.TextBox txtCriticality;
        private System.Windows.Forms.TextBox txtOS;
        private System.Windows.Forms.TextBox txtVersion;
        private System.Windows.Forms.Label lblCriticality;
        private System.Windows.Forms.Label lblOS;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.Label lblSupportedOS;
        private System.Windows.Forms.TextBox txtOSes;
        private System.Windows.Forms.TextBox txtSupportedPlatforms;
        private System.Windows.Forms.Label lblSupportedPlatforms;
        private System.Windows.Forms.TextBox txtPCIDeviceInformation;
        private System.Windows.Forms.Label lblPCIDeviceInformation;
        private System.Windows.Forms.TextBox txtSupportedDevices;
        private System.Windows.Forms.Label lblSupportedDevices;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblComponentPropTitle;
        private System.Windows.Forms.LinkLabel linkComponentPath;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Constructor
        /// </summary>
        public frmComponentProperties(Form parent, ComponentInformation componentInfo)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            //Keep track of the parent form
            this.m_parent = parent;
            m_componentInfo = componentInfo;

            // initialize the info
            DisplayInfo(componentInfo);

        } // end of frmComponentProperties()

        /// <summary>
        /// Every read dereferences info and info.Component, and each foreach enumerates a list
        /// directly, so a null argument, Component or list throws out of the constructor.
        /// </summary>
        private void DisplayInfo(ComponentInformation info)
        {
            txtCategory.Text = info.Component.Category;
            txtFileName.Text = info.Component.FileName;
            txtCriticality.Text = info.Component.Urgency;
            txtVersion.Text = info.Component.Version;
            txtReleaseDate.Text = info.Component.Date;
            txtDescription.Text = info.Component.Description;
            txtOS.Text = info.OS;
            txtUpdateType.Text = info.Component.UpdateType;
            txtPath.Text = info.Component.FullPath;
            // This replaces the designer text "Component Path" with the link itself; the label and
            // the click handler agree only because both read the same SupportLink.
            linkComponentPath.Text = info.Component.SupportLink;
            txtReleaseID.Text = info.Component.ReleaseID;

            // Each entry gets a trailing CRLF so the multi-line box shows one per line. For
            // example, {"A","B"} becomes "A\r\nB\r\n", which leaves an empty last line, and an
            // empty list leaves the box blank.
            string osList = "";
            foreach (string o in info.SupportedOSes)
            {
                osList += o + "\r\n";
            }
            txtOSes.Text = osList;

            string platformList = "";
            foreach (string p in info.SupportedPlatforms)
            {
                platformList += p + "\r\n";
            }
            txtSupportedPlatforms.Text = platformList;

            string deviceList = "";
            foreach (string deviceID in info.SupportedDevices)
            {
                deviceList += deviceID + "\r\n";
            }
            txtSupportedDevices.Text = deviceList;

            // Unlike the other three lists, each PCI entry is reformatted by
            // Utility.GetFormattedPCIInfo before the CRLF is appended.
            string pciInfo = "";
            foreach (string i in info.PCIInformation)
            {
                // parse vendor/device/subven/subdev info.
                string formattedInfo = Utility.GetFormattedPCIInfo(i);

                // append to list
                formattedInfo += "\r\n";
                pciInfo += formattedInfo;
            }
            txtPCIDeviceInformation.Text = pciInfo;


        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
        } // end of OnActivated()

        private void linkComponentPath_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Any exception from Process.Start is swallowed, so a link it cannot start makes
                // the click do nothing, with no message.
                System.Diagnostics.Process.Start(m_componentInfo.Component.SupportLink);
            }
            catch (Exception)
            {
                return;
            }
        }

        private void frmComponentProperties_Load(object sender, System.EventArgs e)
        {
            // Load fires before the form is first shown, so the dialog is placed once and is not
            // moved if the parent moves later.
            Utility.SetChildWindowPosition(m_parent, this);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Child components are disposed only on an explicit Dispose call, not from the
            // finalizer path where disposing is false.
            if( disposing )
            {
                if(components != null)
                {
					components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// btnClose has DialogResult.OK and no Click handler, so it closes the dialog only when the
        /// dialog is shown modally.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmComponentProperties));
            this.btnClose = new System.Windows.Forms.Button();
            this.lblFileName = new System.Windows.Forms.Label();
            this.lblReleaseDate = new System.Windows.Forms.Label();
            this.lblReleaseType = new System.Windows.Forms.Label();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.txtReleaseDate = new System.Windows.Forms.TextBox();
            this.txtUpdateType = new System.Windows.Forms.TextBox();
            this.txtCategory = new System.Windows.Forms.TextBox();
            this.txtReleaseID = new System.Windows.Forms.TextBox();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.lblCategory = new System.Windows.Forms.Label();
            this.lblReleaseID = new System.Windows.Forms.Label();
            this.lblPath = new System.Windows.Forms.Label();
            this.txtCriticality = new System.Windows.Forms.TextBox();
            this.txtOS = new System.Windows.Forms.TextBox();
            this.txtVersion = new System.Windows.Forms.TextBox();
            this.lblCriticality = new System.Windows.Forms.Label();
            this.lblOS = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.lblSupportedOS = new System.Windows.Forms.Label();
            this.txtOSes = new System.Windows.Forms.TextBox();
            this.txtSupportedPlatforms = new System.Windows.Forms.TextBox();
            this.lblSupportedPlatforms = new System.Windows.Forms.Label();
            this.txtPCIDeviceInformation = new System.Windows.Forms.TextBox();
            this.lblPCIDeviceInformation = new System.Windows.Forms.Label();
            this.txtSupportedDevices = new System.Windows.Forms.TextBox();
            this.lblSupportedDevices = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblComponentPropTitle = new System.Windows.Forms.Label();
            this.linkComponentPath = new System.Windows.Forms.LinkLabel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(680, 487);
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 22);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // lblFileName
            // 
            this.lblFileName.AutoSize = true;
            this.lblFileName.Location = new System.Drawing.Point(4, 59);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(54, 13);
            this.lblFileName.TabIndex = 1;
            this.lblFileName.Text = "FileName:";
            // 
            // lblReleaseDate
            // 
            this.lblReleaseDate.AutoSize = true;
            this.lblReleaseDate.Location = new System.Drawing.Point(4, 84);
            this.lblReleaseDate.Name = "lblReleaseDate";
            this.lblReleaseDate.Size = new System.Drawing.Size(75, 13);
            this.lblReleaseDate.TabIndex = 2;
            this.lblReleaseDate.Text = "Release Date:";
            // 
            // lblReleaseType
            // 
            this.lblReleaseType.AutoSize = true;
            this.lblReleaseType.Location = new System.Drawing.Point(4, 109);
            this.lblReleaseType.Name = "lblReleaseType";
            this.lblReleaseType.Size = new System.Drawing.Size(72, 13);
            this.lblReleaseType.TabIndex = 3;
            this.lblReleaseType.Text = "Update Type:";
            // 
            // txtFileName
            // 
            this.txtFileName.Location = new System.Drawing.Point(91, 56);
            this.txtFileName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.ReadOnly = true;
            this.txtFileName.Size = new System.Drawing.Size(180, 20);
            this.txtFileName.TabIndex = 2;
            // 
            // txtReleaseDate
            // 
            this.txtReleaseDate.Location = new System.Drawing.Point(91, 82);
            this.txtReleaseDate.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtReleaseDate.Name = "txtReleaseDate";
            this.txtReleaseDate.ReadOnly = true;
            this.txtReleaseDate.Size = new System.Drawing.Size(180, 20);
            this.txtReleaseDate.TabIndex = 5;
            // 
            // txtUpdateType
            // 
            this.txtUpdateType.Location = new System.Drawing.Point(91, 106);
            this.txtUpdateType.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtUpdateType.Name = "txtUpdateType";
            this.txtUpdateType.ReadOnly = true;
            this.txtUpdateType.Size = new System.Drawing.Size(180, 20);
            this.txtUpdateType.TabIndex = 8;
            // 
            // txtCategory
            // 
            this.txtCategory.Location = new System.Drawing.Point(357, 103);
            this.txtCategory.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtCategory.Name = "txtCategory";
            this.txtCategory.ReadOnly = true;
            this.txtCategory.Size = new System.Drawing.Size(180, 20);
            this.txtCategory.TabIndex = 9;
            // 
            // txtReleaseID
            // 
            this.txtReleaseID.Location = new System.Drawing.Point(357, 78);
            this.txtReleaseID.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtReleaseID.Name = "txtReleaseID";
            this.txtReleaseID.ReadOnly = true;
            this.txtReleaseID.Size = new System.Drawing.Size(180, 20);
            this.txtReleaseID.TabIndex = 6;
            // 
            // txtPath
            // 
            this.txtPath.Location = new System.Drawing.Point(357, 51);
            this.txtPath.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtPath.Name = "txtPath";
            this.txtPath.ReadOnly = true;
            this.txtPath.Size = new System.Drawing.Size(180, 20);
            this.txtPath.TabIndex = 3;
            // 
            // lblCategory
            // 
            this.lblCategory.AutoSize = true;
            this.lblCategory.Location = new System.Drawing.Point(280, 106);
            this.lblCategory.Name = "lblCategory";
            this.lblCategory.Size = new System.Drawing.Size(52, 13);
            this.lblCategory.TabIndex = 9;
            this.lblCategory.Text = "Category:";
            // 
            // lblReleaseID
            // 
            this.lblReleaseID.AutoSize = true;
            this.lblReleaseID.Location = new System.Drawing.Point(280, 82);
            this.lblReleaseID.Name = "lblReleaseID";
            this.lblReleaseID.Size = new System.Drawing.Size(63, 13);
            this.lblReleaseID.TabIndex = 8;
            this.lblReleaseID.Text = "Release ID:";
            // 
            // lblPath
            // 
            this.lblPath.AutoSize = true;
            this.lblPath.Location = new System.Drawing.Point(280, 57);
            this.lblPath.Name = "lblPath";
            this.lblPath.Size = new System.Drawing.Size(32, 13);
            this.lblPath.TabIndex = 7;
            this.lblPath.Text = "Path:";
            // 
            // txtCriticality
            // 
            this.txtCriticality.Location = new System.Drawing.Point(625, 104);
            this.txtCriticality.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtCriticality.Name = "txtCriticality";
            this.txtCriticality.ReadOnly = true;
            this.txtCriticality.Size = new System.Drawing.Size(130, 20);
            this.txtCriticality.TabIndex = 10;
            // 
            // txtOS
            // 
            this.txtOS.Location = new System.Drawing.Point(625, 79);
            this.txtOS.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtOS.Name = "txtOS";
            this.txtOS.ReadOnly = true;
            this.txtOS.Size = new System.Drawing.Size(130, 20);
            this.txtOS.TabIndex = 7;
            // 
            // txtVersion
            // 
            this.txtVersion.Location = new System.Drawing.Point(625, 54);
            this.txtVersion.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtVersion.Name = "txtVersion";
            this.txtVersion.ReadOnly = true;
            this.txtVersion.Size = new System.Drawing.Size(130, 20);
            this.txtVersion.TabIndex = 4;
            // 
            // lblCriticality
            // 
            this.lblCriticality.AutoSize = true;
            this.lblCriticality.Location = new System.Drawing.Point(551, 108);
            this.lblCriticality.Name = "lblCriticality";
            this.lblCriticality.Size = new System.Drawing.Size(51, 13);
            this.lblCriticality.TabIndex = 15;
            this.lblCriticality.Text = "Criticality:";
            // 
            // lblOS
            // 
            this.lblOS.AutoSize = true;
            this.lblOS.Location = new System.Drawing.Point(551, 84);
            this.lblOS.Name = "lblOS";
            this.lblOS.Size = new System.Drawing.Size(25, 13);
            this.lblOS.TabIndex = 14;
            this.lblOS.Text = "OS:";
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new System.Drawing.Point(551, 58);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(45, 13);
            this.lblVersion.TabIndex = 13;
            this.lblVersion.Text = "Version:";
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(4, 149);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(63, 13);
            this.lblDescription.TabIndex = 19;
            this.lblDescription.Text = "Description:";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(82, 147);
            this.txtDescription.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ReadOnly = true;
            this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDescription.Size = new System.Drawing.Size(670, 47);
            this.txtDescription.TabIndex = 11;
            // 
            // lblSupportedOS
            // 
            this.lblSupportedOS.AutoSize = true;
            this.lblSupportedOS.Location = new System.Drawing.Point(33, 204);
            this.lblSupportedOS.Name = "lblSupportedOS";
            this.lblSupportedOS.Size = new System.Drawing.Size(120, 13);
            this.lblSupportedOS.TabIndex = 21;
            this.lblSupportedOS.Text = "Supported OS Versions:";
            // 
            // txtOSes
            // 
            this.txtOSes.Location = new System.Drawing.Point(36, 221);
            this.txtOSes.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtOSes.Multiline = true;
            this.txtOSes.Name = "txtOSes";
            this.txtOSes.ReadOnly = true;
            this.txtOSes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtOSes.Size = new System.Drawing.Size(324, 119);
            this.txtOSes.TabIndex = 12;
            // 
            // txtSupportedPlatforms
            // 
            this.txtSupportedPlatforms.Location = new System.Drawing.Point(431, 221);
            this.txtSupportedPlatforms.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtSupportedPlatforms.Multiline = true;
            this.txtSupportedPlatforms.Name = "txtSupportedPlatforms";
            this.txtSupportedPlatforms.ReadOnly = true;
            this.txtSupportedPlatforms.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtSupportedPlatforms.Size = new System.Drawing.Size(324, 119);
            this.txtSupportedPlatforms.TabIndex = 13;
            // 
            // lblSupportedPlatforms
            // 
            this.lblSupportedPlatforms.AutoSize = true;
            this.lblSupportedPlatforms.Location = new System.Drawing.Point(428, 204);
            this.lblSupportedPlatforms.Name = "lblSupportedPlatforms";
            this.lblSupportedPlatforms.Size = new System.Drawing.Size(105, 13);
            this.lblSupportedPlatforms.TabIndex = 23;
            this.lblSupportedPlatforms.Text = "Supported Platforms:";
            // 
            // txtPCIDeviceInformation
            // 
            this.txtPCIDeviceInformation.Location = new System.Drawing.Point(431, 362);
            this.txtPCIDeviceInformation.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtPCIDeviceInformation.Multiline = true;
            this.txtPCIDeviceInformation.Name = "txtPCIDeviceInformation";
            this.txtPCIDeviceInformation.ReadOnly = true;
            this.txtPCIDeviceInformation.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtPCIDeviceInformation.Size = new System.Drawing.Size(324, 119);
            this.txtPCIDeviceInformation.TabIndex = 15;
            // 
            // lblPCIDeviceInformation
            // 
            this.lblPCIDeviceInformation.AutoSize = true;
            this.lblPCIDeviceInformation.Location = new System.Drawing.Point(428, 346);
            this.lblPCIDeviceInformation.Name = "lblPCIDeviceInformation";
            this.lblPCIDeviceInformation.Size = new System.Drawing.Size(119, 13);
            this.lblPCIDeviceInformation.TabIndex = 27;
            this.lblPCIDeviceInformation.Text = "PCI Device Information:";
            // 
            // txtSupportedDevices
            // 
            this.txtSupportedDevices.Location = new System.Drawing.Point(36, 362);
            this.txtSupportedDevices.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtSupportedDevices.Multiline = true;
            this.txtSupportedDevices.Name = "txtSupportedDevices";
            this.txtSupportedDevices.ReadOnly = true;
            this.txtSupportedDevices.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtSupportedDevices.Size = new System.Drawing.Size(324, 119);
            this.txtSupportedDevices.TabIndex = 14;
            // 
            // lblSupportedDevices
            // 
            this.lblSupportedDevices.AutoSize = true;
            this.lblSupportedDevices.Location = new System.Drawing.Point(32, 346);
            this.lblSupportedDevices.Name = "lblSupportedDevices";
            this.lblSupportedDevices.Size = new System.Drawing.Size(101, 13);
            this.lblSupportedDevices.TabIndex = 25;
            this.lblSupportedDevices.Text = "Supported Devices:";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.BackgroundImage = global::RepositoryManager.Properties.Resources.WizardTitle;
            this.panel1.Controls.Add(this.lblComponentPropTitle);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(767, 44);
            this.panel1.TabIndex = 28;
            // 
            // lblComponentPropTitle
            // 
            this.lblComponentPropTitle.AutoSize = true;
            this.lblComponentPropTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblComponentPropTitle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblComponentPropTitle.Font = new System.Drawing.Font("Arial", 10F);
            this.lblComponentPropTitle.ForeColor = System.Drawing.Color.White;
            this.lblComponentPropTitle.Location = new System.Drawing.Point(194, 14);
            this.lblComponentPropTitle.Name = "lblComponentPropTitle";
            this.lblComponentPropTitle.Size = new System.Drawing.Size(150, 16);
            this.lblComponentPropTitle.TabIndex = 9;
            this.lblComponentPropTitle.Text = "Component Properties";
            // 
            // linkComponentPath
            // 
            this.linkComponentPath.AutoSize = true;
            this.linkComponentPath.Location = new System.Drawing.Point(33, 492);
            this.linkComponentPath.Name = "linkComponentPath";
            this.linkComponentPath.Size = new System.Drawing.Size(86, 13);
            this.linkComponentPath.TabIndex = 29;
            this.linkComponentPath.TabStop = true;
            this.linkComponentPath.Text = "Component Path";
            this.linkComponentPath.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkComponentPath_LinkClicked);
            // 
            // frmComponentProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(767, 514);
            this.Controls.Add(this.linkComponentPath);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.txtPCIDeviceInformation);
            this.Controls.Add(this.lblPCIDeviceInformation);
            this.Controls.Add(this.txtSupportedDevices);
            this.Controls.Add(this.lblSupportedDevices);
            this.Controls.Add(this.txtSupportedPlatforms);
            this.Controls.Add(this.lblSupportedPlatforms);
            this.Controls.Add(this.txtOSes);
            this.Controls.Add(this.lblSupportedOS);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.txtCriticality);
            this.Controls.Add(this.txtOS);
            this.Controls.Add(this.txtVersion);
            this.Controls.Add(this.lblCriticality);
            this.Controls.Add(this.lblOS);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.txtCategory);
            this.Controls.Add(this.txtReleaseID);
            this.Controls.Add(this.txtPath);
            this.Controls.Add(this.lblCategory);
            this.Controls.Add(this.lblReleaseID);
            this.Controls.Add(this.lblPath);
            this.Controls.Add(this.txtUpdateType);
            this.Controls.Add(this.txtReleaseDate);
            this.Controls.Add(this.txtFileName);
            this.Controls.Add(this.lblReleaseType);
            this.Controls.Add(this.lblReleaseDate);
            this.Controls.Add(this.lblFileName);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmComponentProperties";
            this.Text = "Component Properties";
            this.Load += new System.EventHandler(this.frmComponentProperties_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

    } // end of class
} // end of namespace.
