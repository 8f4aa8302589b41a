using RepositoryManager.Utilities;

namespace QuabeDor.Dialog
{
    /// <summary>
    /// Asks whether the custom bundle script of an ISO export replaces (Yes) or is appended to
    /// (No) the default bundle script; Cancel leaves the export data unchanged.
    /// </summary>
    public partial class IncludeCustomScriptForISO : DialogContentBase
    {
        private ExportData m_exportData;

        public IncludeCustomScriptForISO(ref ExportData exportData)
        {
            InitializeComponent();
            m_exportData = exportData;
        }

        public override void Complete(bool? result)
        {
            if (result.HasValue)
            {
                m_exportData.ReplaceScript = result.Value;
                m_exportData.AppendScript = !result.Value;
            }
            OnContentCompleted(result);
        }
    }
}
