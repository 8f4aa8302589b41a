/*
 * Sets the wizard title and enables Next on every paint, with no condition, as the page takes no
 * input.
 */
using System.Windows.Forms;
using RepositoryManager.Utilities;

namespace RepositoryManager.ExportBundlesWizard
{
	public partial class ctrlExportBundlesWelcome : UserControl
	{
		private IWizard m_parent;

		public ctrlExportBundlesWelcome(IWizard parent)
		{
			InitializeComponent();

			m_parent = parent;
		}

		// Overridden to get access to the Paint event
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			m_parent.SetTitle("Export Bundles");
			m_parent.EnableNextButton(true);
		}
	}
}
