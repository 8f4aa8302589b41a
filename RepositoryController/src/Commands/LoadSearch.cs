/*
 * Reads a saved search filter from an XML file into the search object that the constructor creates
 * and hands back through the ref parameter, so the caller's object is filled in only when Execute
 * runs. The file must have a root RepositoryFilter element with a Name attribute and
 * FilterCriteria children, the same layout SaveSearch writes.
 */
using System;
using System.IO;
using System.Xml;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;

namespace RepositoryController.Commands
{
    internal class LoadSearch : ICommand
    {
        private readonly string m_strURI;
        private ISearch m_search;

        public LoadSearch
        (
            string strURI,
            ref ISearch search
        )
        {
            m_strURI = strURI;

            //Setup the ref parameter.
            search = new SearchObject();
            m_search = search;
        }

        #region ICommand Members

        public IStatus Execute()
        {
            if (!File.Exists(m_strURI))
                return new CommandStatus(Interfaces.Applications.Objects.eStatus.Failure, "File Not Found");

            try
            {
                var xmlDoc = new XmlDocument();
                // With no resolver, loading does not fetch external DTDs or entities that the file
                // refers to.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(m_strURI);

                XmlNodeList nlRepositoryFilters = xmlDoc.SelectNodes("./RepositoryFilter");
                // If the root element is not RepositoryFilter this is null, and the exception on
                // the next line ends in the format failure below.
                XmlNode nodeRepositoryFilter = nlRepositoryFilters[0];

                // Store the Filter Name in the Object
                m_search.Name = nodeRepositoryFilter.Attributes["Name"].Value;

                XmlNodeList nlFilterCriteria = nodeRepositoryFilter.SelectNodes("FilterCriteria");
                foreach (XmlNode node in nlFilterCriteria)
                {
                    // A missing CriteriaType attribute throws here, outside the inner try, so it
                    // fails the whole load rather than skipping the entry.
                    String strCriteriaType = node.Attributes["CriteriaType"].Value;
                    String strValue = node.InnerText;

                    try
                    {
                        // The parse ignores case, and a repeated criteria type overwrites the
                        // earlier value, so the last one wins; names that don't parse are dropped
                        // by the empty catch.
                        var eSearchType = (eSearchCriteria)Enum.Parse(typeof(eSearchCriteria), strCriteriaType, true);
                        m_search.Criteria[eSearchType] = strValue;

                    }
                    catch (Exception)
                    {}
                }
            }
            catch (Exception)
            {
                return new CommandStatus(Interfaces.Applications.Objects.eStatus.Failure, "File not properly Formatted");
            }

            return new CommandStatus(Interfaces.Applications.Objects.eStatus.Success);
        }
        #endregion
    }
}
