/*
 * Exports the drivers of the given bundles to an output target through an ImportExportReceiver.
 * The constructor creates the result list and hands it to the caller through ref. Execute passes
 * that same list to the receiver by ref, with null as the last argument.
 */
using System.Collections.Generic;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Receivers;

namespace RepositoryController.Commands
{
    #region Export Drivers To Folder

    internal class ExportDrivers : ICommand
    {
        private List<IBundle> m_lstBundles;
        private List<IComponent> m_lstResults;
        private string m_strOutTarget;

        private ImportExportReceiver importExportReceiver;

        public ExportDrivers(string strOutTarget, List<IBundle> lstBundles, ref List<IComponent> lstResults)
        {
            importExportReceiver = new ImportExportReceiver();
            m_lstBundles = lstBundles;
            m_strOutTarget = strOutTarget;
            m_lstResults = new List<IComponent>();
            lstResults = m_lstResults;
        }

        public IStatus Execute()
        {
            return importExportReceiver.ExportDriversExec(m_strOutTarget, m_lstBundles, ref m_lstResults, null);            
        }
    }

    #endregion
}
