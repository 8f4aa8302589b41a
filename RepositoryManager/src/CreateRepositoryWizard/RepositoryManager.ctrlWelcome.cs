/*
 * Opening wizard page. On each repaint it sets the title, switches the wording and hides the
 * create/load choice in export modes, with ExportComponents tested first. It always enables Next.
 */
using System;
using System.Windows.Forms;

using RepositoryManager.Utilities;

namespace RepositoryManager.CreateRepositoryWizard
{
  public partial class ctrlWelcome : UserControl
  {
    private IWizard m_parent;
    private ImportData m_data;

    public ctrlWelcome(IWizard parent, ref ImportData repData)
    {
      InitializeComponent();
      m_data = repData;
      m_parent = parent;
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);
      m_parent.SetTitle("Create/Load Repository");

      if (m_data.ExportComponents)
      {
        rbtLoad.Visible = false;
        rbtCreateNew.Visible = false;
        lblWelcome.Text = "Welcome to the Export Components Wizard.";
        m_parent.SetTitle("Export Component(s)");
      }
      else if (m_data.ExportBundles)
      {
        rbtLoad.Visible = false;
        rbtCreateNew.Visible = false;
        lblWelcome.Text = "Welcome to the Export Bundles Wizard.";
        m_parent.SetTitle("Export Bundle(s)");
      }

      m_parent.EnableNextButton(true);
    }

    /// <summary>
    /// Create New has no handler of its own. Checking it unchecks Load, which raises this handler
    /// and sets LoadExisting back to false.
    /// </summary>
    private void rbtLoad_CheckedChanged(object sender, EventArgs e)
    {
      m_data.LoadExisting = rbtLoad.Checked;
    }
  }
}
