using System.Windows.Forms;

namespace RepositoryManager.Controls
{
    /// <summary>
    /// Content page named "Summary" that frmRepositoryManager can place in its content panel.
    /// </summary>
    public class ctrlRepositorySummary : UserControl
    {
    }
}
