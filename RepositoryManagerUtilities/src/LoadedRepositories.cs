/*
 * Keeps the repositories opened in the session in a dictionary keyed by name, along with a
 * selected repository and a selected index. AddRepository adds only non-empty, unused names. It
 * can make the new repository the selection, records it in RecentRepositories, writes that list to
 * disk and then raises RepositoryAdded. The AddRepositoryAlt overloads add without the recent-list
 * update or the event. IsLoaded finds a repository by name or, when no name is given, by location,
 * and SaveSelected hands the actual save to whatever handler subscribes.
 */
using System;
using System.Collections.Generic;
using Interfaces.Applications.Objects;

namespace RepositoryManager.Utilities
{
    //===========================================================================
    //Utility class to hold the session repositories. This is a centralized structure to hold
    //the state of opened repositories at any point of time.
    //===========================================================================
    public static class LoadedRepositories
    {
        /// <summary>
        /// The default string comparer makes keys ordinal and case-sensitive, unlike the
        /// case-insensitive location match in IsLoaded.
        /// </summary>
        private static Dictionary<string, IRepository> m_hashRepositories; //holds the current loaded repositories
        /// <summary>
        /// Set by adds with the selected flag or through the property, and left unchanged by
        /// RemoveRepository.
        /// </summary>
        private static IRepository m_selectedRepository = null; //the principal repository visible on the screen

        public static event RepositoryAddedDelegate RepositoryAdded;
        public static event SaveSelectedRepositoryDelegate SaveSelectedRepository;
        /// <summary>
        /// Starts at -1 and is only stored and returned; nothing in this class reads it.
        /// </summary>
        private static int m_selectedIndex = -1;

        static LoadedRepositories()
        {
            m_hashRepositories = new Dictionary<string, IRepository>();
        }

        public static bool AddRepository(IRepository repository, bool bSelected)
        {
            string strName = Utility.GetRepositoryName(repository);
            return AddRepository(strName, repository, bSelected);
        }

        /// <summary>
        /// A null, empty or already used name returns false with no side effects, so the selection
        /// stays unchanged. The selection is set before the event, so handlers already see the new
        /// repository as selected.
        /// </summary>
        public static bool AddRepository(string strRepositoryName, IRepository repository, bool bSelected)
        {
            if (!string.IsNullOrEmpty(strRepositoryName))
            {
                if (!m_hashRepositories.ContainsKey(strRepositoryName))
                {
                    if (bSelected)
                        m_selectedRepository = repository;

                    m_hashRepositories.Add(strRepositoryName, repository);
                    RecentRepositories.AddRepository(repository);
                    // Writes the recent list to disk on every successful add.
                    RecentRepositories.Save();
                    if (RepositoryAdded != null)
                        RepositoryAdded(strRepositoryName, repository, bSelected);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Silent add: it touches neither the selection, the recent list nor the event.
        /// </summary>
        public static bool AddRepositoryAlt(IRepository repository)
        {
            string strName = Utility.GetRepositoryName(repository);
            if (!string.IsNullOrEmpty(strName))
            {
                if (!m_hashRepositories.ContainsKey(strName))
                {
                    m_hashRepositories.Add(strName, repository);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Like the overload above, but it can also make the repository the selection.
        /// </summary>
        public static bool AddRepositoryAlt(IRepository repository, bool selected)
        {
            string strName = Utility.GetRepositoryName(repository);
            if (!string.IsNullOrEmpty(strName))
            {
                if (!m_hashRepositories.ContainsKey(strName))
                {
                    if (selected)
                        m_selectedRepository = repository;
                    m_hashRepositories.Add(strName, repository);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A null repository is ignored, and the bool result is dropped, so a duplicate name is
        /// skipped without notice.
        /// </summary>
        public static void AddNewRepository(IRepository repository)
        {
            if (repository != null)
                AddRepository(repository, true);
        }

        /// <summary>
        /// The name must not be null, because Dictionary.ContainsKey throws on a null key. An
        /// unknown name yields null.
        /// </summary>
        public static IRepository GetRepository(string strRepositoryName)
        {
            if (m_hashRepositories.ContainsKey(strRepositoryName))
            {
                return m_hashRepositories[strRepositoryName];
            }
            return null;
        }

        /// <summary>
        /// Removes the repository from the session only; the recent list and the selected
        /// repository keep any reference to it.
        /// </summary>
        public static bool RemoveRepository(string strRepositoryName)
        {
            return m_hashRepositories.Remove(strRepositoryName);
        }

        /// <summary>
        /// Returns a new list, so changes to the list do not affect the dictionary, though the
        /// repository objects themselves are shared.
        /// </summary>
        public static List<IRepository> GetLoadedRepositoriesList()
        {
            List<IRepository> lstRepositories = new List<IRepository>();
            foreach (IRepository repository in m_hashRepositories.Values)
            {
                lstRepositories.Add(repository);
            }

            return lstRepositories;
        }

        /// <summary>
        /// Returns the live dictionary, so changes made through it bypass the checks, the recent
        /// list and the RepositoryAdded event.
        /// </summary>
        public static Dictionary<string, IRepository> Repositories
        {
            get { return m_hashRepositories; }
        }

        public static IRepository SelectedRepository
		{
            get { return m_selectedRepository; }
            set { m_selectedRepository = value; }
        }

        /// <summary>
        /// The name is tried first. A non-empty name that is not found returns false without any
        /// location search. Only a null or empty name falls back to a case-insensitive location
        /// match, which returns the first match in enumeration order: location "REPO.XML" finds a
        /// loaded repository at "repo.xml".
        /// </summary>
        public static bool IsLoaded(string strRepositoryName, string strRepositoryLocation, out IRepository repository)
        {
            repository = null;
            //the two names are the same then we have the repository
            if (strRepositoryName != null && m_hashRepositories.ContainsKey(strRepositoryName))
            {
                repository = m_hashRepositories[strRepositoryName];
                return true;
            }
            else
            {
                //if one of the names is empty then we check the name of the
                //repositories already loaded and find their path to see if this is a match
                if (string.IsNullOrEmpty(strRepositoryName))
                {
                    foreach(KeyValuePair<string, IRepository> pair in m_hashRepositories)
                    {
                        if (string.Compare(pair.Value.Location, strRepositoryLocation, StringComparison.InvariantCultureIgnoreCase) == 0)
                        {
                            repository = pair.Value;
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public static string SelectedRepositoryName
        {
            // Passes the selected repository to Utility.GetRepositoryName even when nothing has
            // been selected yet.
            get { return Utility.GetRepositoryName(m_selectedRepository); }
        }

        /// <summary>
        /// Returns false when there is no subscriber. Handlers report success through the ref flag,
        /// and because they all share that variable, the last handler's assignment wins.
        /// </summary>
        public static bool SaveSelected()
        {
            bool bSaved = false;

            if (SaveSelectedRepository != null)
                SaveSelectedRepository(ref bSaved);

            return bSaved;
        }

        /// <summary>
        /// Not kept in step with the dictionary or SelectedRepository; callers manage it.
        /// </summary>
        public static int SelectedIndex
        {
            get { return m_selectedIndex; }
            set { m_selectedIndex = value; }
        }
    }
}
