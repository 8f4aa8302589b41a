using System;

namespace RepositoryManager.Utilities.Filters
{
    /// <summary>
    /// Class that represents the filter for the Form Factor in the search
    /// </summary>
    [Serializable]
    public class FormFactor : SearchFilterBase
    {
        #region Private Variables
        /// <summary>
        /// Is Rack
        /// </summary>
        private bool m_bRack;

        /// <summary>
        /// Is Tower
        /// </summary>
        private bool m_bTower;

        /// <summary>
        /// Is Blade
        /// </summary>
        private bool m_bBlade;
        #endregion Private Variables

        #region Constructors
        /// <summary>
        /// Empty constructor
        /// </summary>
        public FormFactor()
            : base()
        {
            // These constructors never set SearchCriteria, so it keeps the enum default from the
            // base constructor.
            m_bRack = false;
            m_bTower = false;
            m_bBlade = false;
        }

        /// <summary>
        /// Constructor that specifies all variables
        /// </summary>
        /// <param name="bRack">Rack bool</param>
        /// <param name="bTower">Tower bool</param>
        /// <param name="bBlade">Blade bool</param>
        public FormFactor(bool bRack, bool bTower, bool bBlade)
            : base()
        {
            m_bRack = bRack;
            m_bTower = bTower;
            m_bBlade = bBlade;
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Property for Rack
        /// </summary>
        public bool Rack
        {
            get { return m_bRack; }
            set { m_bRack = value; }
        }

        /// <summary>
        /// Property for Tower
        /// </summary>
        public bool Tower
        {
            get { return m_bTower; }
            set { m_bTower = value; }
        }

        /// <summary>
        /// Property for Blade
        /// </summary>
        public bool Blade
        {
            get { return m_bBlade; }
            set { m_bBlade = value; }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Returns the state of this object as a string
        /// </summary>
        /// <returns>This as a string</returns>
        public override string ToString()
        {
            // Terms are added in the order rack, tower, blade. For example, Rack and Blade give
            // "rack|blade".
            string str = "";
            if (Rack)
            {
                str += "rack" + "|";
            }

            if (Tower)
            {
                str += "tower" + "|";
            }

            if (Blade)
            {
                str += "blade" + "|";
            }

            // Removes the trailing pipe. When no flags are set, the result is an empty string.
            str = CompactString(str, "|");
            return str;
        }
        #endregion Methods
    }
}
