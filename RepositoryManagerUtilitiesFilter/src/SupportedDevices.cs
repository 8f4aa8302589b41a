using System;
using System.Collections.Generic;

namespace RepositoryManager.Utilities.Filters
{
    /// <summary>
    /// Picks one device category, with All checked first, or renders the selected device codes if
    /// there are any.
    /// </summary>
    [Serializable]
    public class SupportedDevices : SearchFilterBase
    {
        #region Private Variables
        /// <summary>
        /// Show all
        /// </summary>
        private bool m_bAll;

        /// <summary>
        /// Bool for PERC
        /// </summary>
        private bool m_bPERC;

        /// <summary>
        /// Bool for Hard Disk
        /// </summary>
        private bool m_bHardDisk;

        /// <summary>
        /// Bool for NIC
        /// </summary>
        private bool m_bNIC;

        /// <summary>
        /// Bool for video
        /// </summary>
        private bool m_bVideo;

        /// <summary>
        /// Bool for audio
        /// </summary>
        private bool m_bAudio;

        /// <summary>
        /// Bool for chipset
        /// </summary>
        private bool m_bChipset;

        /// <summary>
        /// List of selected devices name
        /// </summary>
        private List<string> m_lstSelectedDevices;

        #endregion Private Variables

        #region Constructors
        /// <summary>
        /// Empty constructor that sets to all
        /// </summary>
        public SupportedDevices()
        {
            // The remaining flags keep their default of false. This constructor also sets All.
            SearchCriteria = Interfaces.Applications.Objects.eSearchCriteria.SupportedDevices;
            m_bAll = true;
            m_bPERC = false;
            m_bHardDisk = false;
            m_lstSelectedDevices = new List<string>();
        }

        /// <summary>
        /// Constructor that specifies option
        /// </summary>
        /// <param name="bAll">Bool for all</param>
        /// <param name="bPERC">Bool for PERC</param>
        /// <param name="bHardDisk">Bool for Hard disk</param>
        /// <param name="bNIC">Bool for show NIC</param>
        /// <param name="mBVideo">Bool for show video</param>
        /// <param name="mBAudio">Bool for show audio</param>
        /// <param name="mBChipset">Bool for show chipset</param>
        /// <param name="lstSelectedDevices">List of selected names</param>
        public SupportedDevices(bool bAll, bool bPERC, bool bHardDisk, bool bNIC, bool mBVideo, bool mBAudio, bool mBChipset, List<string> lstSelectedDevices)
        {
            SearchCriteria = Interfaces.Applications.Objects.eSearchCriteria.SupportedDevices;
            this.m_bAll = bAll;
            this.m_bPERC = bPERC;
            this.m_bHardDisk = bHardDisk;
            this.m_bNIC = bNIC;
            this.m_bVideo = mBVideo;
            this.m_bAudio = mBAudio;
            this.m_bChipset = mBChipset;
            // The list is copied, and null becomes an empty list.
            if (lstSelectedDevices != null)
            {
                m_lstSelectedDevices = new List<string>();
                m_lstSelectedDevices.AddRange(lstSelectedDevices);
            }
            else
                m_lstSelectedDevices = new List<string>();
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Property for All of the supported devices
        /// </summary>
        public bool AllDevices
        {
            // This setter does not clear the category flags. Since All is checked first in
            // ToString, it overrides every category.
            get { return m_bAll; }
            set { m_bAll = value; }
        }

        /// <summary>
        /// Property for the PERC controller
        /// </summary>
        public bool PERC
        {
            get { return m_bPERC; }
            set { m_bPERC = value; }
        }

        /// <summary>
        /// Property for Hard disk
        /// </summary>
        public bool HardDisk
        {
            get { return m_bHardDisk; }
            set { m_bHardDisk = value; }
        }

        /// <summary>
        /// Property for NIC
        /// </summary>
        public bool NIC
        {
            get { return m_bNIC; }
            set { m_bNIC = value; }
        }

        public bool Video
        {
            get { return m_bVideo; }
            set { m_bVideo = value; }
        }

        public bool Audio
        {
            get { return m_bAudio; }
            set { m_bAudio = value; }
        }

        public bool Chipset
        {
            get { return m_bChipset; }
            set { m_bChipset = value; }
        }
        /// <summary>
        /// List of selected components
        /// </summary>
        public List<string> SelectedDevices
        {
            get { return m_lstSelectedDevices; }
            set { m_lstSelectedDevices = value; }
        }
        #endregion Properties
        
        #region Methods
        /// <summary>
        /// Overriden To string
        /// </summary>
        /// <returns>This object as a string</returns>
        public override string ToString()
        {
            string str = "";
            string strDeviceNames = "";
            strDeviceNames = GetDeviceNamesString();

            // The checks run in the order All, PERC, NIC, HardDisk, Audio, Chipset, Video, so only
            // the first true flag counts. Any selected codes take precedence over the category's
            // fixed codes.
            if (m_bAll)
            {
                //if dealing with all devices and there are no selected items, send all
                if (!string.IsNullOrEmpty(strDeviceNames))
                {
                    str += GetDeviceNamesString();
                }
                else
                {
                    // All with no selected devices renders as an empty string.
                    str = "";
                }
            }
            else if (m_bPERC)
            {
                //if the selected filter is raid or storage, and there are no selected items, send PERC controllers
                if (!string.IsNullOrEmpty(strDeviceNames))
                {
                    str += GetDeviceNamesString();
                }
                else
                {
                    // These fixed codes are used when PERC is set and no devices are selected.
                    str += "SF|SG";
                }
            }
            else if (m_bNIC)
            {
                //if selected filter is network adapter, and there are no selected network adapters, send all

                // if there are selected net adapters, send the selected values
                if (!string.IsNullOrEmpty(strDeviceNames))
                {
                    str += GetDeviceNamesString();
                }
                else
                {
                    str += "NI";
                }
            }
            else if (m_bHardDisk)
            {
                //if selected filter is storage and harddisk, and if there are no selected items, send out pre-set filters
                // if there are selcted controllers, send the selected controllers

                if (!string.IsNullOrEmpty(strDeviceNames))
                {
                    str += GetDeviceNamesString();
                }
                else
                {
                    str += "SA|AS";
                }
            }
            else if (m_bAudio)
            {
                if (!string.IsNullOrEmpty(strDeviceNames))
                {
                    str += GetDeviceNamesString();
                }
                else
                {
                    str += "AU";
                }
            }
            else if (m_bChipset)
            {
                if (!string.IsNullOrEmpty(strDeviceNames))
                {
                    str += GetDeviceNamesString();
                }
                else
                {
                    str += "CS";
                }
            }
            else if (m_bVideo)
            {
                if (!string.IsNullOrEmpty(strDeviceNames))
                {
                    str += GetDeviceNamesString();
                }
                else
                {
                    str += "VI";
                }
            }

            // When no flag is set, the result is empty even if devices are selected.
            return str;
        }

        /// <summary>
        /// Method that takes the selected components codenames from the storage controllers, harddisk and Network adapters list and
        /// is the input to the dataserver
        /// </summary>
        /// <returns>The selected codenames separated by "|"</returns>
        private string GetDeviceNamesString()
        {
            string strDeviceNames = "";
            foreach (string str in SelectedDevices)
            {
                strDeviceNames += str + "|";
            }
            // Only trailing pipes are stripped. For example, ["SF","NI"] gives "SF|NI".
            while (strDeviceNames.EndsWith("|"))
            {
                strDeviceNames = strDeviceNames.Remove(strDeviceNames.Length - 1);
            }

            return strDeviceNames;
        }
        #endregion Methods
    }
}
