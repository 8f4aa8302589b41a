using System;
using System.Data;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;
using Utilities.BRIVOVO;
using Writers;

namespace RepositoryController.Commands
{
    /// <summary>
    /// ICommand to save out the repository
    /// </summary>
    public class SaveRepositoryXML : ICommand
    {
        private string m_strTarget;
        private string m_strBaseLocation;
        private Repository m_objRepository;
        public bool IsComplete = false;
        public string RollingMessage = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="SaveRepositoryXML"/> class.
        /// </summary>
        /// <param name="strTarget">The STR target absolute path to save the catalog to.</param>
        /// <param name="strBaseLocation">The STR base location base location URL to use for validating catalogs.</param>
        /// <param name="repository">The repository.</param>
        public SaveRepositoryXML(string strTarget, string strBaseLocation, IRepository repository)
        {
            m_strTarget = strTarget;
            m_strBaseLocation = strBaseLocation;
            m_objRepository = repository as Repository;
        }

        /// <summary>
        /// Executes this instance.
        /// </summary>
        /// <returns></returns>
        public IStatus Execute()
        {
            // The default InvalidParameter status remains when WriteCatalogXml returns false and
            // no exception is thrown.
            CommandStatus result = new CommandStatus(eStatus.InvalidParameter, "Exception occurred while saving repository XML");
            if (m_objRepository != null)
            {
                try
                {
                    RollingMessage = "Preparing data for saving...";
                    // Base locations are changed on a copy of the data set, so the repository in
                    // memory keeps its own values.
                    DataSet data = m_objRepository.GetDataSetCopy();

                    // Set the BaseLocation
                    RollingMessage = "Setting base location...";
                    BRIVOVOUtilities.SetBaseLocation(m_strBaseLocation, data);

                    // Save the catalog
                    RollingMessage = "Saving catalog to " + m_strTarget;
                    BRIVOVORepositoryWriter brivovoWriter = new BRIVOVORepositoryWriter(data);
                    BRIVOVORepositoryWriter.UpdateBaseLocations(data);
                    if (brivovoWriter.WriteCatalogXml(m_strTarget))
                    {
                        result = new CommandStatus(eStatus.Ok, "");
                    }
                }
                catch (Exception e)
                {
                    result = new CommandStatus(eStatus.InvalidParameter, e.Message);
                }
            }
            else
            {
                result = new CommandStatus(eStatus.InvalidParameter, "Null object reference: parameter name 'repository'");
            }
            // Set on every path, including errors, so anyone polling IsComplete sees the save has
            // ended even when it failed.
            IsComplete = true;
            return result;
        }
    }
}
