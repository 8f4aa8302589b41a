/*
 * Lets the user pick which writable repositories receive the exported bundles, and stores the
 * picks in the shared ExportData's SelectedRepositories. The list shows ExistingRepositories
 * except those treated as read-only and the active source repository, and it is rebuilt on first
 * paint. Each selection change rewrites SelectedRepositories, and Next is enabled only while at
 * least one item is selected. Add loads a repository file on a background worker while a modal
 * wait window blocks, then rejects duplicates and read-only repositories before adding it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;

namespace RepositoryManager.ExportBundlesWizard
{
	public partial class ctrlExportBundlesSelectRepository : UserControl
	{
		private IWizard m_parent;
		private ExportData m_exportBundlesData;

		/// <summary>
		/// Kept false while InitControls restores the saved selection, so the SelectedIndexChanged
		/// events it raises don't rewrite SelectedRepositories mid-restore. With it true, selecting
		/// the first of two saved picks would clear the stored list down to that one, and the
		/// second pick would then fail the Contains check.
		/// </summary>
		bool m_bSelectedIndexChanged;
		PleaseWait waitWindow;
		IRepository m_repository;
		string m_strLoadMessage;
		string m_strRepositoryPath;
		/// <summary>
		/// Set on first paint, so the list is rebuilt only once per control instance.
		/// </summary>
		bool bDisplayed = false;

		public ctrlExportBundlesSelectRepository(IWizard parent, ref ExportData exportBundlesData)
		{
			InitializeComponent();

			m_parent = parent;

			// The parameter is ref, so a new ExportData is written back to the caller and both
			// share one instance.
			if (exportBundlesData == null)
				exportBundlesData = new ExportData();

			m_exportBundlesData = exportBundlesData;
			
			InitControls();
		}

		private void InitControls()
		{
			foreach(IRepository respository in m_exportBundlesData.ExistingRepositories)
			{
				if (!Utility.CheckRepoTreatedAsReadOnly(respository))
					AddRepositoryToList(respository);
			}

			m_bSelectedIndexChanged = false;

			for (int i=0; i < lstRepositories.Items.Count; i++)
			{
				ListItem item = (ListItem)lstRepositories.Items[i];
				if (m_exportBundlesData.SelectedRepositories.Contains((IRepository)item.Value))
				{
					lstRepositories.SelectedIndices.Add(i);
				}
			}

			m_bSelectedIndexChanged = true;
		}

		// Overridden to get access to the Paint event
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			m_parent.SetTitle("Select Repository");

			// This is the only way to update the list
			// since this window doesn't contain an Activated event
			if (!bDisplayed)
			{
				bDisplayed = true;
				lstRepositories.Items.Clear();
				InitControls();
			}

			EnableNextButton();
		}
		
		private void EnableNextButton()
		{
			if (lstRepositories.SelectedIndices.Count == 0)
			{
				m_parent.EnableNextButton(false);
				return;
			}

			m_parent.EnableNextButton(true);
		}

		private void lstRepositories_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_bSelectedIndexChanged)
			{
				m_exportBundlesData.SelectedRepositories.Clear();

				for (int i=0; i < lstRepositories.SelectedIndices.Count; i++)
				{
					ListItem item = (ListItem)lstRepositories.Items[lstRepositories.SelectedIndices[i]];
					m_exportBundlesData.SelectedRepositories.Add((IRepository)item.Value);
				}
			}

			EnableNextButton();
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			if (dlgOpenFile.ShowDialog() == DialogResult.OK)
			{
				m_strRepositoryPath = dlgOpenFile.FileName;

				waitWindow = new PleaseWait((Form)m_parent);
				// The worker loads the chosen file into m_repository or m_strLoadMessage and
				// closes waitWindow through Invoke. ShowDialog blocks until then, and its result
				// picks the branch.
				waitWorker.RunWorkerAsync(waitWindow);

				if (waitWindow.ShowDialog() == DialogResult.OK)
				{
					// Duplicates are judged by display name against the current list items only.
					if (CheckExistingRepository(Utility.GetRepositoryName(m_repository)))
					{
						MessageBox.Show("Repository is already loaded",
							"Duplicate Repository",
							MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return;
					}
					if (Utility.CheckRepoTreatedAsReadOnly(m_repository))
					{
						MessageBox.Show("Repository is Read only",
							"Read only Repository",
							MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return;
					}
					// Adding to ExistingRepositories keeps the repository when the list is
					// rebuilt.
					m_exportBundlesData.ExistingRepositories.Add(m_repository);
					AddRepositoryToList(m_repository);
				}
				else
				{
					MessageBox.Show(m_strLoadMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
			}
		}

		private void AddRepositoryToList(IRepository repository)
		{
			ListItem item = null;

			item = new ListItem(Utility.GetRepositoryName(repository), repository);
			
			// The active source repository is never offered as a target.
			if(!IsActiveRepository(repository))
				lstRepositories.Items.Add(item);
		}

		private void waitWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			bool bLoad = false;

			if (Utility.LoadRepository(dlgOpenFile.FileName, false, ref m_repository, ref m_strLoadMessage))
			{
				bLoad = true;
			}

			WaitWindowCloseDelegate closeDelegate = new WaitWindowCloseDelegate(Utility.CloseWaitWindow);
			// DoWork runs off the UI thread, so closing the wait window is marshalled back to it
			// with Invoke.
			this.Invoke(closeDelegate, new object[] { waitWindow, bLoad });
		}

		private bool CheckExistingRepository(string strName)
		{
			for (int i=0; i < lstRepositories.Items.Count; i++)
			{
				ListItem item = (ListItem)lstRepositories.Items[i];
				IRepository repo = (IRepository)item.Value;

				if (Utility.GetRepositoryName(repo) == strName)
					return true;
			}

			return false;
		}

		private bool IsActiveRepository(IRepository repository)
		{
			return m_exportBundlesData.Repository.Equals(repository);
		}
	}
}
