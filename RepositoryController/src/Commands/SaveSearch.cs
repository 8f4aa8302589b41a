/*
 * Writes a search's name and criteria to an XML file in the layout LoadSearch reads back: a
 * RepositoryFilter root carrying the Name attribute, with one FilterCriteria child per criteria
 * entry.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Xml;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using Utilities;

namespace RepositoryController.Commands
{
    internal class SaveSearch : ICommand
    {
        private readonly String m_strURI;
        private readonly ISearch m_search;

        public SaveSearch
        (
            string strURI,
            ISearch search
        )
        {
            m_strURI = strURI;
            m_search = search;
        }

        #region ICommand Members

        public IStatus Execute()
        {
            SerializeSearch(m_strURI, m_search);    
            // Success is returned in every case that reaches this line; an exception from writing
            // the file propagates to the caller instead of becoming a failure status.
            return new global::RepositoryController.Objects.CommandStatus(Interfaces.Applications.Objects.eStatus.Success);
        }

        #endregion

        private static void SerializeSearch(string strURI, ISearch search)
        {
            Dictionary<Interfaces.Applications.Objects.eSearchCriteria, String> filterCriteria = search.Criteria;

            XmlDocument xmlDoc = XmlUtilites.GenerateEmptyUTF8XmlDocument();
            XmlElement repositoryFilter = xmlDoc.CreateElement("RepositoryFilter");
            repositoryFilter.SetAttribute("Name", search.Name);

            foreach (var kvp in search.Criteria)
            {
                XmlElement xmlFilterCriteria = xmlDoc.CreateElement("FilterCriteria");
                // The enum member name is stored, which LoadSearch turns back into the enum with a
                // case-insensitive parse.
                xmlFilterCriteria.SetAttribute("CriteriaType", kvp.Key.ToString());
                xmlFilterCriteria.InnerText = kvp.Value;
                repositoryFilter.AppendChild(xmlFilterCriteria);
            }

            xmlDoc.AppendChild(repositoryFilter);
            // Save replaces any existing file at the path.
            xmlDoc.Save(strURI);
        }
    }
}
