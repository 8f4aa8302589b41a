/*
 * Builds the export wizard's review page from the shared ExportData each time it paints. The
 * bundle list names every selected bundle and marks those that the chosen export mode leaves out
 * as skipped. The destination text comes from the first export flag found true, in a fixed
 * priority order. The custom bundle script line is shown only for plain ISO export and is hidden
 * otherwise, including at construction.
 */
using System;
using System.Windows.Forms;
using RepositoryManager.Utilities;
using Interfaces.Applications.Objects;

namespace RepositoryManager.ExportBundlesWizard
{
    public partial class ctrlExportBundlesSummary : UserControl
    {
        private IWizard m_parent;
        private ExportData m_exportBundlesData;

		public ctrlExportBundlesSummary(IWizard parent, ref ExportData exportBundlesData)
		{
			InitializeComponent();

			m_parent = parent;

			// The parameter is ref, so a new ExportData is written back to the caller and both
			// share one instance.
			if (exportBundlesData == null)
				exportBundlesData = new ExportData();

			m_exportBundlesData = exportBundlesData;

			EnableCustomScriptSummary(false);
		}

		// Overridden to get access to the Paint event
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			m_parent.SetTitle("Export Summary");

			string strBundleList = "";

			// Driver pack export keeps Windows bundles and skips Linux ones, and ISO export does
			// the reverse. Any other OS type or mode lists the bundle plainly. Driver pack is
			// tested first, so it wins if both flags are set. For example, ISO export of A (linux)
			// and B (windows) gives "A" and then "B (skipped) ".
			foreach(IBundle bundle in m_exportBundlesData.SelectedBundles)
			{
				if (m_exportBundlesData.ExportDriverPack && (bundle.OSType.ToLower() == "windows"))
				{
					strBundleList += bundle.Name + "\r\n";
				}
				else if(m_exportBundlesData.ExportDriverPack && (bundle.OSType.ToLower() == "linux"))
				{
					strBundleList += bundle.Name + " (skipped) " + "\r\n";
				}
				else if (m_exportBundlesData.ExportToISO && bundle.OSType.ToLower() == "linux")
				{
					strBundleList += bundle.Name + "\r\n";
				}
				else if (m_exportBundlesData.ExportToISO && bundle.OSType.ToLower() == "windows")
				{
					strBundleList += bundle.Name + " (skipped) " + "\r\n";
				}
				else
				{
					strBundleList += bundle.Name + "\r\n";
				}
			}

			// Rebuilt on every paint, so selection changes made on earlier pages appear when the
			// page is redrawn.
			txtSelectedBundles.Text = strBundleList;

			string strDestinationProperties = "";

			// Only the first true flag counts. If none is set, the destination text keeps its
			// previous contents.
			if (m_exportBundlesData.ExportToISO)
			{
				strDestinationProperties = "Exporting Bundles to ISO....\r\n";
				strDestinationProperties += "ISO Output Directory: " + m_exportBundlesData.OutPutFolder;
				txtDestinationProperties.Text = strDestinationProperties;
				EnableCustomScriptSummary(true);
				txtboxCustomScript.Text = m_exportBundlesData.CustomBundleScript;
			}
			else if (m_exportBundlesData.ExportToSUUISO)
			{
				strDestinationProperties = "Exporting Bundles to SUU ISO....\r\n";
				strDestinationProperties += "ISO Output Directory: " + m_exportBundlesData.OutPutFolder;
				txtDestinationProperties.Text = strDestinationProperties;
				EnableCustomScriptSummary(false);
			}
			else if (m_exportBundlesData.ExportToSUUDirectory)
			{
				strDestinationProperties = "Exporting Bundles as SUU to Directory....\r\n";
				strDestinationProperties += "SUU Output Directory: " + m_exportBundlesData.OutPutFolder;
				txtDestinationProperties.Text = strDestinationProperties;
				EnableCustomScriptSummary(false);
			}
			else if (m_exportBundlesData.ExportDriverPack)
			{
				strDestinationProperties = "Exporting Drivers....\r\n";
				strDestinationProperties += "Driver Output Directory: " + m_exportBundlesData.OutPutFolder;
				txtDestinationProperties.Text = strDestinationProperties;
				EnableCustomScriptSummary(false);
			}
			else if (m_exportBundlesData.ExportLightWeightDeploy)
			{
				strDestinationProperties = "Exporting light weight deployment scripts....\r\n";
				strDestinationProperties += "Output Directory: " + m_exportBundlesData.OutPutFolder;
				txtDestinationProperties.Text = strDestinationProperties;
				EnableCustomScriptSummary(false);
			}
			else if (m_exportBundlesData.ExportToExisting)
			{
				strDestinationProperties = "Exporting bundles to existing repository(s)....\r\n";

				foreach (IRepository repository in m_exportBundlesData.SelectedRepositories)
				{
					// One line per selected repository, by display name. An empty selection leaves
					// only the heading.
					strDestinationProperties += "Repository: "+ Utility.GetRepositoryName(repository) +"\r\n";
				}

				txtDestinationProperties.Text = strDestinationProperties;
				EnableCustomScriptSummary(false);
			}
			else if (m_exportBundlesData.ExportToNew)
			{
				strDestinationProperties = string.Format("Exporting bundles to new repository\r\nRepository Name: {0}",
					m_exportBundlesData.strNewRepositoryName);
				
				txtDestinationProperties.Text = strDestinationProperties;
				EnableCustomScriptSummary(false);
			}
		}
		/// <summary>
		/// disables or enables custom script summary
		/// </summary>
		/// <param name="bDisplay">true to show the custom script summary</param>
		private void EnableCustomScriptSummary(bool bDisplay)
		{
			this.lblCustomBundleScript.Visible = bDisplay;
			this.txtboxCustomScript.Visible = bDisplay;
		}
	}
}
