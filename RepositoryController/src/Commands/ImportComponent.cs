/*
 * Imports a component from an input file into a repository through an ImportExportReceiver when
 * Execute runs. The constructor copies the repository reference into a field, and the receiver
 * gets that field by ref, so any repository it assigns lands in the field.
 */
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Receivers;

namespace RepositoryController.Commands
{
    #region Import Component

    internal class ImportComponent : ICommand
    {
        private readonly string m_strInputFile;
        private IRepository m_repository;
        private readonly ImportExportReceiver importExportReceiver;

        public ImportComponent(string strInputFile, ref IRepository repository)
        {
            m_strInputFile = strInputFile;
            m_repository = repository;

            importExportReceiver = new ImportExportReceiver();
        }

        #region ICommand Members

        public IStatus Execute()
        {
            return importExportReceiver.ImportComponentExec(m_strInputFile, ref m_repository);
        }

        #endregion
    }

    #endregion
}
