/*
 * Keeps two parallel pairs of filter state, each a SearchFilters with a SerializedFilter, and
 * exposes whichever pair is active through Filters and SelectedFilter. The static constructor
 * makes the first pair active and subscribes to the bundles and components tab clicks, each of
 * which swaps to the other pair and then raises OnAltToggleFilters. The setters write the new
 * object into the active pair's slot, so each pair keeps its own state across later toggles.
 */
using RepositoryManager.Utilities.Filters;

namespace RepositoryManager.Utilities
{
    //===========================================================================
    //Utility class to hold the filters. This is a centralized structure to hold
    //the state of the user at any point of time. There are two parellel structures:
    //1. m_Filters -> SearchFilters
    //2. m_SelectedFilter -> SerializedFilter
    //===========================================================================
    public static class CurrentFilters
    {
        /// <summary>
        /// Always refers to the same object as _filters1 or _filters2, and AssignFilter and the
        /// toggles use reference equality against those slots to tell which pair is active.
        /// </summary>
        private static SearchFilters m_Filters;
        private static SerializedFilter m_selectedFilter;

        private static SearchFilters _filters1     = new SearchFilters();
        private static SerializedFilter _selectedFilter1 = new SerializedFilter();

        /// <summary>
        /// The second pair becomes active on the first tab click after the class is initialised.
        /// </summary>
        private static SearchFilters _filters2     = new SearchFilters();
        private static SerializedFilter _selectedFilter2 = new SerializedFilter();


        /// <summary>
        /// Raised after every swap, with true from the bundles tab handler and false from the
        /// components tab handler.
        /// </summary>
        public static event ButtonToggleClickDelegate OnAltToggleFilters;

        /// <summary>
        /// Runs on first use of the class, so tab clicks before any access to CurrentFilters do not
        /// swap pairs.
        /// </summary>
        static CurrentFilters()
        {
            SharedEvents.OnBundlesTabClick += new ButtonClickDelegate(ToggleActiveFilter);
            SharedEvents.OnComponentsTabClick += new ButtonClickDelegate(ToggleAltActiveFilter);

            m_Filters = _filters1;
            m_selectedFilter = _selectedFilter1;
        }

        /// <summary>
        /// A null value is replaced by an empty SearchFilters, so Filters never returns null.
        /// </summary>
        private static void AssignFilter(SearchFilters filter)
        {
            if (filter == null)
            {
                filter = new SearchFilters();
            }
            // The slot test must run before m_Filters is reassigned, because the test compares the
            // old active object with the slots.
            if (m_Filters == _filters1)
            {
                _filters1 = filter;
            } else
            {
                _filters2 = filter;
            }
            m_Filters = filter;
        }

        /// <summary>
        /// Same steps as AssignFilter, but the slot is chosen by comparing m_selectedFilter rather
        /// than m_Filters.
        /// </summary>
        private static void AssignSerializedFilter(SerializedFilter filter)
        {
            if (filter == null)
            {
                filter = new SerializedFilter();
            }

            if (m_selectedFilter == _selectedFilter1)
            {
                _selectedFilter1 = filter;
            }
            else
            {
                _selectedFilter2 = filter;
            }

            m_selectedFilter = filter;
        }

        public static SearchFilters Filters
        {
            get { return m_Filters; }
            set { AssignFilter(value); }
        }

        public static SerializedFilter SelectedFilter
        {
            get { return m_selectedFilter; }
            set { AssignSerializedFilter(value); }
        }

        /// <summary>
        /// Swaps regardless of the current pair, so each click flips it: starting on pair 1, a
        /// bundles click activates pair 2 and a following components click activates pair 1 again.
        /// </summary>
        private static void ToggleActiveFilter()
        {
            if (m_Filters == _filters1)
            {
                m_Filters = _filters2;
                m_selectedFilter = _selectedFilter2;
            }
            else
            {
                m_Filters = _filters1;
                m_selectedFilter = _selectedFilter1;
            }

            if (OnAltToggleFilters != null)
                OnAltToggleFilters(true);
        }

        /// <summary>
        /// Same swap as ToggleActiveFilter, but it raises the event with false.
        /// </summary>
        private static void ToggleAltActiveFilter()
        {
            if (m_Filters == _filters1)
            {
                m_Filters = _filters2;
                m_selectedFilter = _selectedFilter2;
            }
            else
            {
                m_Filters = _filters1;
                m_selectedFilter = _selectedFilter1;
            }

            if (OnAltToggleFilters != null)
                OnAltToggleFilters(false);
        }
    }

    
}
