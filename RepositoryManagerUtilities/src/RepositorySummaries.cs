///$Header: //depot/services/rmdev/RepositoryManager/RepositoryManagerUtilities/RepositorySummaries.cs#4 $
///$NoKeywords: $
using System.Collections.Generic;
using Interfaces.Applications.Objects;

namespace RepositoryManager.Utilities
{
    /// <summary>
    /// Caches a RepositoryInformation summary per repository, keyed by the name that
    /// Utility.GetRepositoryName produces, so the IRepository overloads and the string overloads
    /// share entries. RefreshSummary builds a fresh summary and stores it only if its refresh
    /// succeeds, so a failed refresh keeps the earlier summary. RefreshRepositorySummary is raised
    /// after every refresh attempt, successful or not. GetSummary returns null for an unknown name,
    /// but SelectedRepositorySummary uses the indexer and throws KeyNotFoundException when the
    /// selected repository has no summary. Summaries exposes the live dictionary, so callers can
    /// change the cache directly.
    /// </summary>
    public static class RepositorySummaries
    {
        public static event RefreshRepositoryInfoDelegate RefreshRepositorySummary;
        static Dictionary<string, RepositoryInformation> m_hashRepositorySummaries;

        static RepositorySummaries()
        {
            m_hashRepositorySummaries = new Dictionary<string, RepositoryInformation>();
        }

        public static void AddSummary(string strRepositoryName, RepositoryInformation info)
        {
            if (!m_hashRepositorySummaries.ContainsKey(strRepositoryName))
            {
                m_hashRepositorySummaries.Add(strRepositoryName, info);
                return;
            }

            m_hashRepositorySummaries[strRepositoryName] = info;
        }

        public static RepositoryInformation GetSummary(string strRepositoryName)
        {
            if (m_hashRepositorySummaries.ContainsKey(strRepositoryName))
            {
                return m_hashRepositorySummaries[strRepositoryName];
            }

            return null;
        }

        public static RepositoryInformation GetSummary(IRepository repository)
        {
            string strRepositoryName = Utility.GetRepositoryName(repository);

            return GetSummary(strRepositoryName);
        }

        public static RepositoryInformation SelectedRepositorySummary
        {
            get
            {
                return m_hashRepositorySummaries[LoadedRepositories.SelectedRepositoryName];
            }
        }

        public static Dictionary<string, RepositoryInformation> Summaries
        {
            get
            {
                return m_hashRepositorySummaries;
            }
        }

        public static bool FindSummary(string strRepositoryName)
        {
            return m_hashRepositorySummaries.ContainsKey(strRepositoryName);
        }

        public static void RefreshSummary(IRepository repository)
        {
            RepositoryInformation info = new RepositoryInformation();
            string strRepositoryName = Utility.GetRepositoryName(repository);
            string strError = "";
            if (info.RefreshRepositoryInfo(repository, ref strError))
            {
                AddSummary(strRepositoryName, info);
            }

            if (RefreshRepositorySummary != null)
            {
                RefreshRepositorySummary(repository);
            }
        }
    }
}
