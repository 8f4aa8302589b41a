/*
 * Shows one repository's details in a dialog and lets the user rename it, edit its description, or
 * start a comparison with other loaded repositories. The constructor stores the repository and its
 * starting name, and Load fills the controls and locks editing for read-only repositories. Edits
 * to the name enable Apply through TextChanged. Apply checks the trimmed name against the shared
 * loaded-repository dictionary, writes accepted values into the repository object and records the
 * outcome on the Close button. FormClosing then copies that outcome into the form's DialogResult
 * for the caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RepositoryManager.Utilities;

namespace RepositoryManager
{
	public class frmRepositorySummary : Form
	{
		private string m_strOldName = string.Empty;
		private RepositoryInformation m_repositoryInfo;
		private Form m_parent;
		/// <summary>
		/// The ref parameter is never assigned, so the caller's variable is never replaced; edits
		/// reach the caller only through the Repository object that m_repositoryInfo refers to.
		/// </summary>
		public frmRepositorySummary(ref RepositoryInformation repositoryInfo, Form parent)
		{
			InitializeComponent();
			m_repositoryInfo = repositoryInfo;
			m_parent = parent;
			// Captured before any edit, so it is the baseline for both rename detection and the
			// duplicate check.
			m_strOldName = Utility.GetRepositoryName(repositoryInfo.Repository);
		}

		/// <summary>
		/// Filling runs first, and setting the name's Text raises TextChanged, which enables Apply
		/// for any non-blank name; the read-only branch must therefore come afterwards to disable
		/// Apply again.
		/// </summary>
		private void frmRepositorySummary_Load(object sender, EventArgs e)
		{
			Utility.SetChildWindowPosition(m_parent, this);
			SetRepositoryProperties(ref m_repositoryInfo);
			
			if (Utility.CheckRepoTreatedAsReadOnly(m_repositoryInfo.Repository))
			{
				txtRepoName.ReadOnly = true;
				btnApplyChanges.Enabled = false;
			}
		}

		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);
		}

		/// <summary>
		/// Returns false and leaves every control unchanged when repositoryInfo is null; Load does
		/// not use the result.
		/// </summary>
		private bool SetRepositoryProperties(ref RepositoryInformation repositoryInfo)
		{
			if (repositoryInfo != null)
			{
				string strName = string.Empty;
				// An empty name falls back to the location; a null name is not equal to the empty
				// string and is shown as is.
				if (repositoryInfo.Name == string.Empty)
				{
					strName = repositoryInfo.Location;
				}
				else
				{
					strName = repositoryInfo.Name;
				}

				txtRepoName.Text = strName;

				// A null or empty description leaves the designer's empty text in place.
				if (!string.IsNullOrEmpty(repositoryInfo.Repository.Description))
				{
					txtDescription.Text = repositoryInfo.Repository.Description;
				}

				// Past 72 characters the path no longer fits the two-line box, so a vertical
				// scroll bar is added.
				if (repositoryInfo.Location.Length > 72)
				{
					txtLocation.ScrollBars = ScrollBars.Vertical;
				}
				txtLocation.Text = repositoryInfo.Location;
				lblNumComponentsValue.Text = repositoryInfo.NumComponents.ToString();
				lblNumBundlesValue.Text = repositoryInfo.NumBundles.ToString();
				txtSystemModels.Text = repositoryInfo.SystemModels;
				txtFormFactor.Text = repositoryInfo.FormFactor;
				txtOSes.Text = repositoryInfo.OperatingSystems;
				if (repositoryInfo.UnAssignedComponents)
				{
					lblUnassignedComponentValue.Text = "Yes";
				}
				else
				{
					lblUnassignedComponentValue.Text = "No";
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Does nothing when the form was opened without a parent.
		/// </summary>
		private void btnCompareRepos_Click(object sender, EventArgs e)
		{
			if (m_parent != null)
			{
				Dictionary <string, Interfaces.Applications.Objects.IRepository> repositories = LoadedRepositories.Repositories;
				// Comparing needs two distinct loaded repositories; with fewer the user is told
				// instead.
				if (repositories.Count >= 2)
				{
					frmSelectCompareRepositories fscr = new frmSelectCompareRepositories(m_parent, LoadedRepositories.Repositories, LoadedRepositories.SelectedRepository); 
					fscr.ShowDialog();
				}
				else
				{
					MessageBox.Show("Please load at least two repositories for comparison ...", "Load Repositories", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
		}

		private void btnApplyChanges_Click(object sender, EventArgs e)
		{
			// The name is trimmed before the check and the save, so "  A " is compared and stored
			// as "A".
			if (!CheckDuplicateName(txtRepoName.Text.Trim()))
			{
				// The description is written on every successful apply, even when only the name
				// changed.
				m_repositoryInfo.Repository.Description = txtDescription.Text.Trim();
				// A name that differs from the starting name is a rename, so it is written and OK
				// is recorded.
				if (m_strOldName != txtRepoName.Text.Trim())
				{
					m_repositoryInfo.Repository.Name = txtRepoName.Text.Trim();
					btnClose.DialogResult = DialogResult.OK;
				}
				else
				{
					// Covers renaming back: with starting name "A", applying "B" stores B and
					// records OK, and then applying "A" again lands here, where OK is still set,
					// so A is written back and the result drops to Yes.
					if (btnClose.DialogResult == DialogResult.OK)
					{
						m_repositoryInfo.Repository.Name = txtRepoName.Text.Trim();
					}
					btnClose.DialogResult = DialogResult.Yes;
				}
				// Applying disables the button; the next edit to the name re-enables it through
				// TextChanged.
				btnApplyChanges.Enabled = false;
			}
			else
			{
				MessageBox.Show("Please choose a unique name!","Duplicate Name", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		private void txtRepoName_TextChanged(object sender, EventArgs e)
		{
			// Whitespace-only text counts as blank, so "   " disables Apply just like an empty
			// box.
			if (string.IsNullOrEmpty(txtRepoName.Text.Trim()))
			{
				btnApplyChanges.Enabled = false;
			}
			else
			{
				// Skipping read-only repositories keeps Apply disabled after Load locks it, since
				// setting Text also raises TextChanged.
				if (!txtRepoName.ReadOnly)
				{
					btnApplyChanges.Enabled = true;
				}
			}
		}

		private void frmRepositorySummary_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The Close button's DialogResult is the only carrier of the outcome: OK means the
			// name changed, Yes means only the description was applied, Cancel (the designer
			// default) means nothing was applied.
			DialogResult = btnClose.DialogResult;
		}

		private bool CheckDuplicateName(string strName)
		{
			// Keeping the current name is never a duplicate, even though the loaded-repository
			// dictionary still holds it as a key.
			if (strName == m_strOldName)
			{
				return false;
			}
			else
			{
				// Lookup uses the dictionary's own key comparer, so whether "Repo" and "repo"
				// clash depends on how that dictionary was built.
				return LoadedRepositories.Repositories.ContainsKey(strName);
			}
		}

		private IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout and wires the name's TextChanged, both button clicks, Load and
		/// FormClosing; Apply starts disabled until TextChanged enables it.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(frmRepositorySummary));
			this.panel1 = new Panel();
			this.lblRepositorySummaryTitle = new Label();
			this.txtDescription = new TextBox();
			this.txtRepoName = new TextBox();
			this.lblUnassignedComponentValue = new Label();
			this.lblNumComponentsValue = new Label();
			this.lblUnassignedComponents = new Label();
			this.lblOperatingSystems = new Label();
			this.lblSystemModels = new Label();
			this.lblFormFactor = new Label();
			this.lblNumComponents = new Label();
			this.lblLocation = new Label();
			this.lblDescription = new Label();
			this.panel3 = new Panel();
			this.groupBox1 = new GroupBox();
			this.label2 = new Label();
			this.btnClose = new Button();
			this.btnCompareRepos = new Button();
			this.btnApplyChanges = new Button();
			this.txtOSes = new TextBox();
			this.txtFormFactor = new TextBox();
			this.txtLocation = new TextBox();
			this.txtSystemModels = new TextBox();
			this.lblNumBundlesValue = new Label();
			this.lblNumBundles = new Label();
			this.lblName = new Label();
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = Color.Black;
			this.panel1.BackgroundImage = global::RepositoryManager.Properties.Resources.WizardTitle;
			this.panel1.Controls.Add(this.lblRepositorySummaryTitle);
			this.panel1.Dock = DockStyle.Top;
			this.panel1.Location = new Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(674, 44);
			this.panel1.TabIndex = 29;
			// 
			// lblRepositorySummaryTitle
			// 
			this.lblRepositorySummaryTitle.AutoSize = true;
			this.lblRepositorySummaryTitle.BackColor = Color.Transparent;
			this.lblRepositorySummaryTitle.FlatStyle = FlatStyle.Flat;
			this.lblRepositorySummaryTitle.Font = new Font("Arial", 10F);
			this.lblRepositorySummaryTitle.ForeColor = Color.White;
			this.lblRepositorySummaryTitle.Location = new Point(194, 14);
			this.lblRepositorySummaryTitle.Name = "lblRepositorySummaryTitle";
			this.lblRepositorySummaryTitle.Size = new Size(123, 16);
			this.lblRepositorySummaryTitle.TabIndex = 9;
			this.lblRepositorySummaryTitle.Text = "Repository Details";
			// 
			// txtDescription
			// 
			this.txtDescription.Font = new Font("Arial", 9F);
			this.txtDescription.Location = new Point(270, 55);
			this.txtDescription.Multiline = true;
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.Size = new Size(336, 78);
			this.txtDescription.TabIndex = 19;
			// 
			// txtRepoName
			// 
			this.txtRepoName.Font = new Font("Arial", 9F);
			this.txtRepoName.Location = new Point(270, 19);
			this.txtRepoName.Name = "txtRepoName";
			this.txtRepoName.Size = new Size(336, 21);
			this.txtRepoName.TabIndex = 18;
			this.txtRepoName.TextChanged += new EventHandler(this.txtRepoName_TextChanged);
			// 
			// lblUnassignedComponentValue
			// 
			this.lblUnassignedComponentValue.AutoSize = true;
			this.lblUnassignedComponentValue.Font = new Font("Arial", 9F);
			this.lblUnassignedComponentValue.Location = new Point(270, 391);
			this.lblUnassignedComponentValue.Name = "lblUnassignedComponentValue";
			this.lblUnassignedComponentValue.Size = new Size(196, 15);
			this.lblUnassignedComponentValue.TabIndex = 15;
			this.lblUnassignedComponentValue.Text = "[ Unassigned Component Values ]";
			// 
			// lblNumComponentsValue
			// 
			this.lblNumComponentsValue.AutoSize = true;
			this.lblNumComponentsValue.Font = new Font("Arial", 9F);
			this.lblNumComponentsValue.Location = new Point(270, 230);
			this.lblNumComponentsValue.Name = "lblNumComponentsValue";
			this.lblNumComponentsValue.Size = new Size(121, 15);
			this.lblNumComponentsValue.TabIndex = 11;
			this.lblNumComponentsValue.Text = "[ Num Components ]";
			// 
			// lblUnassignedComponents
			// 
			this.lblUnassignedComponents.AutoSize = true;
			this.lblUnassignedComponents.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblUnassignedComponents.Location = new Point(78, 391);
			this.lblUnassignedComponents.Name = "lblUnassignedComponents";
			this.lblUnassignedComponents.Size = new Size(152, 15);
			this.lblUnassignedComponents.TabIndex = 7;
			this.lblUnassignedComponents.Text = "Unassigned Components:";
			// 
			// lblOperatingSystems
			// 
			this.lblOperatingSystems.AutoSize = true;
			this.lblOperatingSystems.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblOperatingSystems.Location = new Point(103, 362);
			this.lblOperatingSystems.Name = "lblOperatingSystems";
			this.lblOperatingSystems.Size = new Size(127, 15);
			this.lblOperatingSystems.TabIndex = 6;
			this.lblOperatingSystems.Text = "Operating System(s):";
			// 
			// lblSystemModels
			// 
			this.lblSystemModels.AutoSize = true;
			this.lblSystemModels.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblSystemModels.Location = new Point(133, 289);
			this.lblSystemModels.Name = "lblSystemModels";
			this.lblSystemModels.Size = new Size(97, 15);
			this.lblSystemModels.TabIndex = 5;
			this.lblSystemModels.Text = "System Models:";
			// 
			// lblFormFactor
			// 
			this.lblFormFactor.AutoSize = true;
			this.lblFormFactor.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblFormFactor.Location = new Point(152, 260);
			this.lblFormFactor.Name = "lblFormFactor";
			this.lblFormFactor.Size = new Size(78, 15);
			this.lblFormFactor.TabIndex = 4;
			this.lblFormFactor.Text = "Form Factor:";
			// 
			// lblNumComponents
			// 
			this.lblNumComponents.AutoSize = true;
			this.lblNumComponents.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblNumComponents.Location = new Point(86, 230);
			this.lblNumComponents.Name = "lblNumComponents";
			this.lblNumComponents.Size = new Size(144, 15);
			this.lblNumComponents.TabIndex = 3;
			this.lblNumComponents.Text = "Number of Components:";
			// 
			// lblLocation
			// 
			this.lblLocation.AutoSize = true;
			this.lblLocation.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblLocation.Location = new Point(171, 149);
			this.lblLocation.Name = "lblLocation";
			this.lblLocation.Size = new Size(59, 15);
			this.lblLocation.TabIndex = 2;
			this.lblLocation.Text = "Location:";
			// 
			// lblDescription
			// 
			this.lblDescription.AutoSize = true;
			this.lblDescription.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblDescription.Location = new Point(155, 55);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new Size(75, 15);
			this.lblDescription.TabIndex = 1;
			this.lblDescription.Text = "Description:";
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.groupBox1);
			this.panel3.Controls.Add(this.txtOSes);
			this.panel3.Controls.Add(this.txtFormFactor);
			this.panel3.Controls.Add(this.txtLocation);
			this.panel3.Controls.Add(this.txtSystemModels);
			this.panel3.Controls.Add(this.lblNumBundlesValue);
			this.panel3.Controls.Add(this.lblNumBundles);
			this.panel3.Controls.Add(this.txtDescription);
			this.panel3.Controls.Add(this.txtRepoName);
			this.panel3.Controls.Add(this.lblUnassignedComponentValue);
			this.panel3.Controls.Add(this.lblNumComponentsValue);
			this.panel3.Controls.Add(this.lblUnassignedComponents);
			this.panel3.Controls.Add(this.lblOperatingSystems);
			this.panel3.Controls.Add(this.lblSystemModels);
			this.panel3.Controls.Add(this.lblFormFactor);
			this.panel3.Controls.Add(this.lblNumComponents);
			this.panel3.Controls.Add(this.lblLocation);
			this.panel3.Controls.Add(this.lblDescription);
			this.panel3.Controls.Add(this.lblName);
			this.panel3.Dock = DockStyle.Fill;
			this.panel3.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.panel3.Location = new Point(0, 44);
			this.panel3.Name = "panel3";
			this.panel3.Size = new Size(674, 475);
			this.panel3.TabIndex = 31;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.btnClose);
			this.groupBox1.Controls.Add(this.btnCompareRepos);
			this.groupBox1.Controls.Add(this.btnApplyChanges);
			this.groupBox1.Location = new Point(-12, 427);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(719, 53);
			this.groupBox1.TabIndex = 27;
			this.groupBox1.TabStop = false;
			// 
			// label2
			// 
			this.label2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.label2.AutoSize = true;
			this.label2.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label2.ForeColor = SystemColors.ControlDark;
			this.label2.Location = new Point(447, 20);
			this.label2.Name = "label2";
			this.label2.Size = new Size(15, 19);
			this.label2.TabIndex = 24;
			this.label2.Text = "|";
			// 
			// btnClose
			// 
			this.btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnClose.DialogResult = DialogResult.Cancel;
			this.btnClose.Location = new Point(361, 19);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new Size(80, 23);
			this.btnClose.TabIndex = 23;
			this.btnClose.Text = "&Close";
			this.btnClose.UseVisualStyleBackColor = true;
			// 
			// btnCompareRepos
			// 
			this.btnCompareRepos.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnCompareRepos.Location = new Point(468, 19);
			this.btnCompareRepos.Name = "btnCompareRepos";
			this.btnCompareRepos.Size = new Size(100, 23);
			this.btnCompareRepos.TabIndex = 22;
			this.btnCompareRepos.Text = "Compare...";
			this.btnCompareRepos.UseVisualStyleBackColor = true;
			this.btnCompareRepos.Click += new EventHandler(this.btnCompareRepos_Click);
			// 
			// btnApplyChanges
			// 
			this.btnApplyChanges.Enabled = false;
			this.btnApplyChanges.Location = new Point(574, 19);
			this.btnApplyChanges.Name = "btnApplyChanges";
			this.btnApplyChanges.Size = new Size(100, 23);
			this.btnApplyChanges.TabIndex = 21;
			this.btnApplyChanges.Text = "Apply Changes";
			this.btnApplyChanges.UseVisualStyleBackColor = true;
			this.btnApplyChanges.Click += new EventHandler(this.btnApplyChanges_Click);
			// 
			// txtOSes
			// 
			this.txtOSes.BackColor = SystemColors.ButtonFace;
			this.txtOSes.BorderStyle = BorderStyle.None;
			this.txtOSes.Font = new Font("Arial", 9F);
			this.txtOSes.Location = new Point(270, 362);
			this.txtOSes.Name = "txtOSes";
			this.txtOSes.ReadOnly = true;
			this.txtOSes.ScrollBars = ScrollBars.Both;
			this.txtOSes.Size = new Size(336, 14);
			this.txtOSes.TabIndex = 26;
			// 
			// txtFormFactor
			// 
			this.txtFormFactor.BorderStyle = BorderStyle.None;
			this.txtFormFactor.Font = new Font("Arial", 9F);
			this.txtFormFactor.Location = new Point(268, 260);
			this.txtFormFactor.Name = "txtFormFactor";
			this.txtFormFactor.ReadOnly = true;
			this.txtFormFactor.Size = new Size(336, 14);
			this.txtFormFactor.TabIndex = 25;
			// 
			// txtLocation
			// 
			this.txtLocation.BorderStyle = BorderStyle.None;
			this.txtLocation.Font = new Font("Arial", 9F);
			this.txtLocation.Location = new Point(270, 149);
			this.txtLocation.Multiline = true;
			this.txtLocation.Name = "txtLocation";
			this.txtLocation.ReadOnly = true;
			this.txtLocation.Size = new Size(336, 35);
			this.txtLocation.TabIndex = 24;
			// 
			// txtSystemModels
			// 
			this.txtSystemModels.BackColor = SystemColors.ButtonFace;
			this.txtSystemModels.BorderStyle = BorderStyle.None;
			this.txtSystemModels.Font = new Font("Arial", 9F);
			this.txtSystemModels.Location = new Point(270, 289);
			this.txtSystemModels.Multiline = true;
			this.txtSystemModels.Name = "txtSystemModels";
			this.txtSystemModels.ReadOnly = true;
			this.txtSystemModels.ScrollBars = ScrollBars.Both;
			this.txtSystemModels.Size = new Size(336, 57);
			this.txtSystemModels.TabIndex = 23;
			// 
			// lblNumBundlesValue
			// 
			this.lblNumBundlesValue.AutoSize = true;
			this.lblNumBundlesValue.Font = new Font("Arial", 9F);
			this.lblNumBundlesValue.Location = new Point(270, 200);
			this.lblNumBundlesValue.Name = "lblNumBundlesValue";
			this.lblNumBundlesValue.Size = new Size(92, 15);
			this.lblNumBundlesValue.TabIndex = 22;
			this.lblNumBundlesValue.Text = "[ Num Bundles]";
			// 
			// lblNumBundles
			// 
			this.lblNumBundles.AutoSize = true;
			this.lblNumBundles.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblNumBundles.Location = new Point(112, 200);
			this.lblNumBundles.Name = "lblNumBundles";
			this.lblNumBundles.Size = new Size(118, 15);
			this.lblNumBundles.TabIndex = 21;
			this.lblNumBundles.Text = "Number of Bundles:";
			// 
			// lblName
			// 
			this.lblName.AutoSize = true;
			this.lblName.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblName.Location = new Point(187, 19);
			this.lblName.Name = "lblName";
			this.lblName.Size = new Size(43, 15);
			this.lblName.TabIndex = 0;
			this.lblName.Text = "Name:";
			// 
			// frmRepositorySummary
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(674, 519);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmRepositorySummary";
			this.Text = "Repository Details";
			this.Load += new EventHandler(this.frmRepositorySummary_Load);
			this.FormClosing += new FormClosingEventHandler(this.frmRepositorySummary_FormClosing);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}

		private Label lblRepositorySummaryTitle;
		private Panel panel1;
		private TextBox txtDescription;
		private TextBox txtRepoName;
		private Label lblUnassignedComponentValue;
		private Label lblNumComponentsValue;
		private Label lblUnassignedComponents;
		private Label lblOperatingSystems;
		private Label lblSystemModels;
		private Label lblFormFactor;
		private Label lblNumComponents;
		private Label lblLocation;
		private Label lblDescription;
		private Panel panel3;
		private TextBox txtOSes;
		private TextBox txtFormFactor;
		private TextBox txtLocation;
		private TextBox txtSystemModels;
		private Label lblNumBundlesValue;
		private Label lblNumBundles;
		private Label lblName;
		private GroupBox groupBox1;
		private Button btnClose;
		private Button btnCompareRepos;
		private Button btnApplyChanges;
		private Label label2;
	}
}
