/*
 * Holds one snapshot of repository content (bundles, components, the selected bundles and
 * components, their selected ids, and two all-selected flags) for code that passes this object
 * around. Each list is made once in the constructor. Setters copy new contents into the existing
 * list, and getters return that same live list. The class does not link the flags, the selected
 * objects and the selected ids, so callers must keep them consistent.
 */
using System.Collections.Generic;
using Interfaces.Applications.Objects;

namespace RepositoryManager.Utilities
{
    /// <summary>
    ///  Repository Context data Captures bundles, components and selected objects in the repository
    /// </summary>
    public class RepositoryContextData
    {
        private List<IBundle> m_lstBundles;
              
        private List<IComponent> m_lstComponents;       
       
        private List<IComponent> m_lstSelectedComponents;
        
        private List<IBundle> m_lstSelectedBundles;
        
        /// <summary>
        /// Selected ids are stored apart from SelectedBundles. Setting one does not update the
        /// other, so the two may list different bundles.
        /// </summary>
        private List<string> m_lstSelectedBundleIds;
        
        private List<string> m_lstSelectedComponentIds;

        /// <summary>
        /// Starts false with the object. It is only a stored value and is never worked out from the
        /// bundle lists.
        /// </summary>
        private bool m_bAllBundlesSelected;

        private bool m_bAllComponentsSelected;

        /// <summary>
        /// Lists are created here and never replaced, so references returned by the getters stay
        /// valid after later sets.
        /// </summary>
        public RepositoryContextData()
        {
            m_lstBundles = new List<IBundle>();
            m_lstComponents = new List<IComponent>();
            m_lstSelectedBundleIds = new List<string>();
            m_lstSelectedBundles = new List<IBundle>();
            m_lstSelectedComponentIds = new List<string>();
            m_lstSelectedComponents = new List<IComponent>();
        }

        public List<IBundle> Bundles
        {
            get
            {
                return m_lstBundles;
            }
            set
            {
                // A null assignment is ignored and the current contents are kept. A non-null list
                // is copied in, so the caller's list and this one stay separate after the set.
                if (value != null)
                {
                    // The incoming items are copied to a temporary list before Clear. Without that
                    // step, assigning a list to itself would lose everything. For example, with
                    // three bundles, data.Bundles = data.Bundles copies 3 items, clears the field,
                    // then adds the same 3 back.
                    List<IBundle> lstBudles = new List<IBundle>(value);
                    m_lstBundles.Clear();
                    m_lstBundles.AddRange(lstBudles);
                }
            }
        }

        public List<IComponent> Components
        {
            get
            {
                // The getter hands out the internal list itself, so callers that change it change
                // this object's state.
                return m_lstComponents;
            }
            set
            {
                if (value != null)
                {
                    // This uses the same copy-before-clear order as Bundles, so assigning
                    // Components to itself keeps its contents.
                    List<IComponent> lstBudles = new List<IComponent>(value);
                    m_lstComponents.Clear();
                    m_lstComponents.AddRange(lstBudles);
                }
            }
        }

        public List<IComponent> SelectedComponents
        {
            get
            {
                return m_lstSelectedComponents;
            }
            set
            {
                if (value != null)
                {
                    List<IComponent> lstBudles = new List<IComponent>(value);
                    m_lstSelectedComponents.Clear();
                    m_lstSelectedComponents.AddRange(lstBudles);
                }
            }
        }

        public List<IBundle> SelectedBundles
        {
            get
            {
                return m_lstSelectedBundles;
            }
            set
            {
                if (value != null)
                {
                    List<IBundle> lstBudles = new List<IBundle>(value);
                    m_lstSelectedBundles.Clear();
                    m_lstSelectedBundles.AddRange(lstBudles);
                }
            }
        }

        public List<string> SelectedBundleIds
        {
            get
            {
                return m_lstSelectedBundleIds;
            }
            set
            {
                if (value != null)
                {
                    // Ids are copied as given. Duplicates and empty strings are kept, and nothing
                    // checks them against the bundle lists.
                    List<string> lstBudles = new List<string>(value);
                    m_lstSelectedBundleIds.Clear();
                    m_lstSelectedBundleIds.AddRange(lstBudles);
                }
            }
        }

        public List<string> SelectedComponentIds
        {
            get
            {
                return m_lstSelectedComponentIds;
            }
            set
            {
                if (value != null)
                {
                    List<string> lstBudles = new List<string>(value);
                    m_lstSelectedComponentIds.Clear();
                    m_lstSelectedComponentIds.AddRange(lstBudles);
                }
            }
        }

        public bool AllBundlesSelected
        {
            get
            {
                return m_bAllBundlesSelected;
            }
            set
            {
                // Setting this flag changes neither SelectedBundles nor SelectedBundleIds. Readers
                // must check the flag and the lists separately.
                m_bAllBundlesSelected = value;
            }
        }

        public bool AllComponentsSelected
        {
            get
            {
                return m_bAllComponentsSelected;
            }
            set
            {
                m_bAllComponentsSelected = value;
            }
        }
    }
}
