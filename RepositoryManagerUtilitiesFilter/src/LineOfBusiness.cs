using System;

namespace RepositoryManager.Utilities.Filters
{
    /// <summary>
    /// Class that represents the filter for the LineOfBusinsess in the search
    /// </summary>
    [Serializable]
    public class LineOfBusiness : SearchFilterBase
    {
        #region Private Variables
        /// <summary>
        /// Is OptiPex
        /// </summary>
        private bool m_bOptiplex;

        /// <summary>
        /// Is Latitude
        /// </summary>
        private bool m_bLatitude;

        /// <summary>
        /// Is Precision
        /// </summary>
        private bool m_bPrecision;
        #endregion Private Variables

        #region Constructors
        /// <summary>
        /// Empty constructor
        /// </summary>
        public LineOfBusiness()
            : base()
        {
            // All three flags start false, so a new instance renders as an empty string.
            m_bOptiplex = false;
            m_bLatitude = false;
            m_bPrecision = false;
            SearchCriteria = Interfaces.Applications.Objects.eSearchCriteria.LineOfBusiness;
        }

        /// <summary>
        /// Constructor that specifies all values
        /// </summary>
        /// <param name="mBOptiplex">Optiplex bool</param>
        /// <param name="mBLatitude">Latitude bool</param>
        /// <param name="mBPrecision">Precision bool</param>
        public LineOfBusiness(bool mBOptiplex, bool mBLatitude, bool mBPrecision)
            : base()
        {
            // Flags are independent. Any combination can be set, and each set flag adds its own
            // term.
            m_bOptiplex = mBOptiplex;
            m_bLatitude = mBLatitude;
            m_bPrecision = mBPrecision;
            SearchCriteria = Interfaces.Applications.Objects.eSearchCriteria.LineOfBusiness;
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Property for OptiPlex
        /// </summary>
        public bool Optiplex
        {
            get { return m_bOptiplex; }
            set { m_bOptiplex = value; }
        }

        /// <summary>
        /// Property for Latitude
        /// </summary>
        public bool Latitude
        {
            get { return m_bLatitude; }
            set { m_bLatitude = value; }
        }

        /// <summary>
        /// Property for Precision
        /// </summary>
        public bool Precision
        {
            get { return m_bPrecision; }
            set { m_bPrecision = value; }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Return this object as a string
        /// </summary>
        /// <returns>This object as a string</returns>
        public override string ToString()
        {
            // Terms are added in the order optiplex, latitude, precision. For example, Optiplex
            // and Precision give "optiplex|precision".
            string str = "";
            if (Optiplex)
            {
                str += "optiplex" + "|";
            }

            if (Latitude)
            {
                str += "latitude" + "|";
            }

            if (Precision)
            {
                str += "precision" + "|";
            }

            // Removes the trailing pipe.
            return CompactString(str, "|");
        }
        #endregion Methods
    }
}
