///$Header: //depot/services/rmdev/RepositoryManager/RepositoryManagerUtilities/RepositoryContext.cs#4 $
///$NoKeywords: $
using System;
using System.Collections.Generic;
using Interfaces.Applications.Objects;

namespace RepositoryManager.Utilities
{
    /// <summary>
    /// Keeps bundle and component lists, and which of them are selected, separately for each
    /// repository, and every member reads or writes only the entry of
    /// LoadedRepositories.SelectedRepository at the time of the call. An entry is created by the
    /// first non-null assignment to Bundles, Components, SelectedBundleIds or SelectedComponentIds.
    /// Until then, list getters return null and flag getters return false. Selected items are
    /// resolved by matching stored ids against the full lists (bundles by ID, components by
    /// FileName), and ids with no match are pruned as they are read. Callers must fill Bundles or
    /// Components before calling the lookup and select-all methods, because those iterate the lists
    /// directly.
    /// </summary>
    public static class RepositoryContext
    {
        /// <summary>
        /// Keyed by the repository object, so lookups depend on IRepository's equality and hash
        /// code, and switching the selected repository switches every property to a different
        /// entry.
        /// </summary>
        static Dictionary<IRepository, RepositoryContextData> m_lstSelections;

        static RepositoryContext()
        {
            m_lstSelections = new Dictionary<IRepository, RepositoryContextData>();
        }

        public static List<IBundle> Bundles
        {
            get
            {
                if (m_lstSelections.ContainsKey(LoadedRepositories.SelectedRepository))
                {
                    return m_lstSelections[LoadedRepositories.SelectedRepository].Bundles;
                }
                // No entry for the selected repository yet; callers that enumerate this result
                // must check for null.
                return null;
            }
            set
            {
                // A null assignment is ignored, so a list cannot be cleared by setting it to null.
                if (value != null)
                {
                    if (!m_lstSelections.ContainsKey(LoadedRepositories.SelectedRepository))
                    {
                        RepositoryContextData data = new RepositoryContextData();
                        data.Bundles = value;
                        m_lstSelections.Add(LoadedRepositories.SelectedRepository, data);
                    }
                    else
                    {
                        m_lstSelections[LoadedRepositories.SelectedRepository].Bundles = value;
                    }
                }
            }
        }

        /// <summary>
        /// Maps each stored id to its bundle, going from the last id to the first, so the result is
        /// in reverse id order. For example, ids [a, b, c] where b is no longer in Bundles gives
        /// [c, a] and leaves the ids as [a, c].
        /// </summary>
        private static List<IBundle> GetSelectedBundles()
        {
            List<IBundle> lstSelectedBundles = new List<IBundle>();

            // Walking backwards lets RemoveAt(i) shift only the indices already visited.
            for (int i = SelectedBundleIds.Count - 1; i >= 0; i--)
            {
                string strBundleId = SelectedBundleIds[i];

                IBundle bundle = GetBundle(strBundleId);
                if (bundle != null)
                {
                    lstSelectedBundles.Add(bundle);
                }
                else
                {
                    // Reading the selection therefore changes SelectedBundleIds, dropping ids
                    // whose bundle has left Bundles.
                    SelectedBundleIds.RemoveAt(i);
                }
            }
            return lstSelectedBundles;
        }

        /// <summary>
        /// Returns the bundles of the selected repository whose ID is absent from lstBundles;
        /// matching is by ID, not by reference.
        /// </summary>
        public static List<Interfaces.Applications.Objects.IBundle> GetBundlesNotInList(List<IBundle> lstBundles)
        {
            Dictionary<string, IBundle> hashBundles = new Dictionary<string,IBundle>();
            foreach (IBundle bundle in Bundles)
            {
                // Dictionary.Add throws ArgumentException if two entries in Bundles share an ID.
                hashBundles.Add(bundle.ID, bundle);
            }

            foreach (IBundle bundle in lstBundles)
            {
                if (hashBundles.ContainsKey(bundle.ID))
                {
                    hashBundles.Remove(bundle.ID);
                }
            }

            // Order follows Dictionary.Values, which is not guaranteed to match the order of
            // Bundles.
            return new List<Interfaces.Applications.Objects.IBundle>(hashBundles.Values);
        }

        /// <summary>
        /// Linear scan with ordinal string equality; returns the first match, or null when nothing
        /// matches.
        /// </summary>
        public static IBundle GetBundle(string strBundleId)
        {
            foreach (IBundle bundle in Bundles)
            {
                if (bundle.ID == strBundleId)
                {
                    return bundle;
                }
            }
            return null;
        }

        /// <summary>
        /// Goes through SelectedBundles, so it also prunes stale ids before searching.
        /// </summary>
        public static IBundle GetSelectedBundle(string strBundleId)
        {
            foreach (IBundle bundle in SelectedBundles)
            {
                if (bundle.ID == strBundleId)
                {
                    return bundle;
                }
            }
            return null;
        }

        public static List<IBundle> SelectedBundles
        {
            get
            {
                if (m_lstSelections.ContainsKey(LoadedRepositories.SelectedRepository))
                {
                    // Builds a new list on each read, so changes to the returned list do not
                    // change the stored selection.
                    return GetSelectedBundles();
                }
                return null;
            }
        }

        public static List<string> SelectedBundleIds
        {
            get
            {
                if (m_lstSelections.ContainsKey(LoadedRepositories.SelectedRepository))
                {
                    return m_lstSelections[LoadedRepositories.SelectedRepository].SelectedBundleIds;
                }
                return null;
            }
            set
            {
                if (value != null)
                {
                    if (!m_lstSelections.ContainsKey(LoadedRepositories.SelectedRepository))
                    {
                        RepositoryContextData data = new RepositoryContextData();
                        data.SelectedBundleIds = value;
                        m_lstSelections.Add(LoadedRepositories.SelectedRepository, data);
                    }
                    else
                    {
                        m_lstSelections[LoadedRepositories.SelectedRepository].SelectedBundleIds = value;
                    }
                }
            }
        }


        public static List<IComponent> Components
        {
            get
            {
                if (m_lstSelections.ContainsKey(LoadedRepositories.SelectedRepository))
                {
                    return m_lstSelections[LoadedRepositories.SelectedRepository].Components;
                }
                return null;
            }
            set
            {
                if (value != null)
                {
                    if (!m_lstSelections.ContainsKey(LoadedRepositories.SelectedRepository))
                    {
                        RepositoryContextData data = new RepositoryContextData();
                        data.Components = value;
                        m_lstSelections.Add(LoadedRepositories.SelectedRepository, data);
                    }
                    else
                    {
                        m_lstSelections[LoadedRepositories.SelectedRepository].Components = value;
                    }
                }
            }
        }

        private static List<IComponent> GetSelectedComponents()
        {
            List<IComponent> lstSelectedComponents = new List<IComponent>();

            // Same backward walk as GetSelectedBundles, so the result is in reverse id order and
            // missing components are dropped from SelectedComponentIds.
            for (int i = SelectedComponentIds.Count - 1; i >= 0; i--)
            {
                string strComponentId = SelectedComponentIds[i];

                IComponent component = GetComponent(strComponentId);
                if (component != null)
                {
                    lstSelectedComponents.Add(component);
                }
                else
                {
                    SelectedComponentIds.RemoveAt(i);
                }
            }
            return lstSelectedComponents;
        }

        /// <summary>
        /// A component's id is its FileName, both here and in SelectAllComponents.
        /// </summary>
        public static IComponent GetComponent(string strComponentId)
        {
            foreach (IComponent component in Components)
            {
                if (component.FileName == strComponentId)
                {
                    return component;
                }
            }
            return null;
        }

        public static IComponent GetSelectedComponent(string strComponentId)
        {
            foreach (IComponent component in SelectedComponents)
            {
                if (component.FileName == strComponentId)
                {
                    return component;
                }
            }
            return null;
        }

        public static List<IComponent> SelectedComponents
        {
            get
            {
                if (m_lstSelections.ContainsKey(LoadedRepositories.SelectedRepository))
                {
                    return GetSelectedComponents();
                }
                return null;
            }
        }

        public static List<string> SelectedComponentIds
        {
            get
            {
                if (m_lstSelections.ContainsKey(LoadedRepositories.SelectedRepository))
                {
                    return m_lstSelections[LoadedRepositories.SelectedRepository].SelectedComponentIds;
                }
                return null;
            }
            set
            {
                if (value != null)
                {
                    if (!m_lstSelections.ContainsKey(LoadedRepositories.SelectedRepository))
                    {
                        RepositoryContextData data = new RepositoryContextData();
                        data.SelectedComponentIds = value;
                        m_lstSelections.Add(LoadedRepositories.SelectedRepository, data);
                    }
                    else
                    {
                        m_lstSelections[LoadedRepositories.SelectedRepository].SelectedComponentIds = value;
                    }
                }
            }
        }

        /// <summary>
        /// Kept as a separate flag; SelectAllBundles does not set it.
        /// </summary>
        public static bool AllBundlesSelected
        {
            get
            {
                if (m_lstSelections.ContainsKey(LoadedRepositories.SelectedRepository))
                {
                    return m_lstSelections[LoadedRepositories.SelectedRepository].AllBundlesSelected;
                }
                return false;
            }
            set
            {
                // Without an entry for the selected repository the assignment is dropped, so the
                // getter still returns false.
                if (m_lstSelections.ContainsKey(LoadedRepositories.SelectedRepository))
                {
                    m_lstSelections[LoadedRepositories.SelectedRepository].AllBundlesSelected = value;
                }
            }
        }


        public static bool AllComponentsSelected
        {
            get
            {
                if (m_lstSelections.ContainsKey(LoadedRepositories.SelectedRepository))
                {
                    return m_lstSelections[LoadedRepositories.SelectedRepository].AllComponentsSelected;
                }
                return false;
            }
            set
            {
                // Same as AllBundlesSelected: assigning before any entry exists has no effect.
                if (m_lstSelections.ContainsKey(LoadedRepositories.SelectedRepository))
                {
                    m_lstSelections[LoadedRepositories.SelectedRepository].AllComponentsSelected = value;
                }
            }
        }

        /// <summary>
        /// Skips ids already present, so the list holds no duplicates; the Contains check is a
        /// linear scan.
        /// </summary>
        public static void AddSelectedBundleId(string strBundleId)
        {
            if (!SelectedBundleIds.Contains(strBundleId))
            {
                SelectedBundleIds.Add(strBundleId);
            }
        }

        public static void AddSelectedComponentId(string strComponentId)
        {
            if (!SelectedComponentIds.Contains(strComponentId))
            {
                SelectedComponentIds.Add(strComponentId);
            }
        }

        /// <summary>
        /// Needs both Bundles and SelectedBundleIds to be non-null for the selected repository;
        /// calling it again adds nothing new.
        /// </summary>
        public static void SelectAllBundles()
        {
            foreach (IBundle bundle in Bundles)
            {
                AddSelectedBundleId(bundle.ID);
            }
        }

        /// <summary>
        /// Adds each component's FileName, so the stored ids match what GetComponent compares
        /// against.
        /// </summary>
        public static void SelectAllComponents()
        {
            foreach (IComponent component in Components)
            {
                AddSelectedComponentId(component.FileName);
            }
        }
    }
}
