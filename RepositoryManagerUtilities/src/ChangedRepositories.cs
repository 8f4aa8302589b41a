using System.Collections.Generic;
using Interfaces.Applications.Objects;

namespace RepositoryManager.Utilities
{
    //utility class to hold the repositories with unsaved changes
    public static class ChangedRepositories
    {
        /// <summary>
        /// Holds names from Utility.GetRepositoryName, the keys LoadedRepositories uses, so a
        /// repository can be cleared by its loaded name as well as by the object.
        /// </summary>
        static List<string> m_lstChangedRepositories = new List<string>();
        static readonly object m_lock = new object();

        /// <summary>
        /// Marks the repository as changed (bChanged false marks nothing); a repository already
        /// marked is listed once.
        /// </summary>
        public static void AddRepository(IRepository repository, bool bChanged = true)
        {
            string strName = Utility.GetRepositoryName(repository);
            lock (m_lock)
            {
                if (bChanged && !m_lstChangedRepositories.Contains(strName))
                    m_lstChangedRepositories.Add(strName);
            }
        }

        public static void RemoveRepository(IRepository repository)
        {
            RemoveRepository(Utility.GetRepositoryName(repository));
        }

        public static void RemoveRepository(string strName)
        {
            lock (m_lock)
            {
                m_lstChangedRepositories.Remove(strName);
            }
        }

        public static bool IsChangedRepository(IRepository repository)
        {
            string strName = Utility.GetRepositoryName(repository);
            lock (m_lock)
            {
                return m_lstChangedRepositories.Contains(strName);
            }
        }

        public static bool IsEmpty()
        {
            lock (m_lock)
            {
                return m_lstChangedRepositories.Count == 0;
            }
        }
    }
}
