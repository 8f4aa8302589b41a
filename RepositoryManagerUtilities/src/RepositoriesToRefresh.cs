/*
 * Keeps the set of repository names marked as needing a refresh. AddRepository skips names already
 * present, DoRefresh tests whether a name is in the set, and entries leave only through
 * RemoveRepository. RepositoryIdName pairs a repository name with its Guid.
 */
using System;
using System.Collections.Generic;
using Interfaces.Applications.Objects;

namespace RepositoryManager.Utilities
{
    //utility classes to handle the repository refresh
    public static class RepositoriesToRefresh
    {
        /// <summary>
        /// Each lookup scans the list, and names compare case-sensitively.
        /// </summary>
        static List<string> m_lstChangedRepositories = new List<string>();

        /// <summary>
        /// The name comes from Utility.GetRepositoryName, so the overloads that take a string must
        /// be given the same form of name to match.
        /// </summary>
        public static void AddRepository(IRepository repository)
        {
            string strName = Utility.GetRepositoryName(repository);
            if (!m_lstChangedRepositories.Contains(strName))
                m_lstChangedRepositories.Add(strName);
        }

        public static void RemoveRepository(IRepository repository)
        {
            string strName = Utility.GetRepositoryName(repository);

            m_lstChangedRepositories.Remove(strName);  //Remove returns false if the key does not exist
        }

        public static void RemoveRepository(string strName)
        {
            m_lstChangedRepositories.Remove(strName);  //Remove returns false if the key does not exist
        }

        /// <summary>
        /// Returns true only for names added and not yet removed.
        /// </summary>
        public static bool DoRefresh(IRepository repository)
        {
            string strName = Utility.GetRepositoryName(repository);
            return m_lstChangedRepositories.Contains(strName);
        }

        public static bool DoRefresh(string strName)
        {
            return m_lstChangedRepositories.Contains(strName);
        }
    }

    /// <summary>
    /// A plain name and Guid pair, used for the RepositoriesInDatabase lists in ImportData and
    /// ExportData.
    /// </summary>
    public class RepositoryIdName
    {
        public string Name { get; set; }
        public Guid Id { get; set; }
    }
}
