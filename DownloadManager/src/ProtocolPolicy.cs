using System;
using System.Collections.Generic;

namespace DownloadManager
{
    public class ProtocolPolicy
    {
        private List<Protocol> m_lstProtocols;
        private int m_iRetryCount;
        private int m_iDelay;	/* delays in milli seconds */

        /// <summary>
        /// Default Constructor for the protocol policy, covers all protocols
        /// and assumes default retry count and delay between retries
        /// </summary>
        public ProtocolPolicy()
        {
            m_lstProtocols = new List<Protocol>();

            foreach (Protocol protocol in Enum.GetValues(typeof(Protocol)))
            {
                m_lstProtocols.Add(protocol);
            }

            m_iRetryCount = Defaults.DEFAULT_RETRY_COUNT;
            //Multiply by 1000 because it should be in millisecs
            m_iDelay = Defaults.DEFAULT_RETRY_DELAY * 1000;
        }

        /// <summary>
        /// Constructor for Protocol policy, one protocol and Retry count for a 
        /// download/copy operation
        /// </summary>
        /// <param name="protocol">Protocol for Download/Copy operation</param>
        /// <param name="iRetrycount">Retry Attempt Count for Download/Copy operation</param>
        public ProtocolPolicy(Protocol protocol, int iRetrycount)
        {
            m_lstProtocols = new List<Protocol>();
            m_lstProtocols.Add(protocol);
            m_iRetryCount = iRetrycount;

            //Multiply by 1000 because it should be in millisecs
            m_iDelay = Defaults.DEFAULT_RETRY_DELAY * 1000;
        }

        /// <summary>
        /// Constructor for Protocol policy, multiple protocol and Retry count for a 
        /// download/copy operation
        /// </summary>
        /// <param name="arrProtocols">Protpcol List for download/copy operation</param>
        /// <param name="iRetrycount">Retry Attempt Count for Download/Copy operation</param>
        public ProtocolPolicy(Protocol[] arrProtocols, int iRetrycount)
        {
            m_lstProtocols = new List<Protocol>();

            if (arrProtocols != null)
            {
                foreach (Protocol protocol in arrProtocols)
                {
                    m_lstProtocols.Add(protocol);
                }
            }
            else
            {
                foreach (Protocol protocol in Enum.GetValues(typeof(Protocol)))
                {
                    m_lstProtocols.Add(protocol);
                }
            }

            if (iRetrycount > 0)
            {
                m_iRetryCount = iRetrycount;
            }
            else
            {
                m_iRetryCount = Defaults.DEFAULT_RETRY_COUNT;
            }

            //Multiply by 1000 because it should be in millisecs
            m_iDelay = Defaults.DEFAULT_RETRY_DELAY * 1000;
        }

        public Protocol[] Protocols
        {
            get
            {
                Protocol[] arrProtocols = new Protocol[m_lstProtocols.Count];
                m_lstProtocols.CopyTo(arrProtocols);

                return arrProtocols;
            }

            set
            {
                if (value != null)
                {
                    m_lstProtocols.Clear();

                    Protocol[] arrProtocols = value;

                    if (arrProtocols.Length > 0)
                    {
                        foreach (Protocol protocol in arrProtocols)
                        {
                            m_lstProtocols.Add(protocol);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets/Sets the Retry Count for the download/copy operation
        /// </summary>
        public int RetryCount
        {
            get { return m_iRetryCount; }
            set { m_iRetryCount = value; }
        }

        /// <summary>
        /// Gets/Sets the Delay in seconds between retries of the download/copy operation
        /// </summary>
        public int Delay
        {
            get { return m_iDelay / 1000; }

            //Multiply by 1000 because it should be in millisecs
            set { m_iDelay = value * 1000; }
        }

        /// <summary>
        /// Method to Add a Protocol to the Protocol Policy protocols list
        /// </summary>
        /// <param name="protocol">Protocol to be added for download/copy operation</param>
        public void AddProtocol(Protocol protocol)
        {
            m_lstProtocols.Add(protocol);
        }

        /// <summary>
        /// Method to Insert Protocol at a specified position in the protocol policy list
        /// </summary>
        /// <param name="index">Position/index where Protocol need to be inserted</param>
        /// <param name="protocol">Protocol to be added at specified position</param>
        public void InsertProtocol(Int32 index, Protocol protocol)
        {
            if ((index >= 0) && (index <= m_lstProtocols.Count))
            {
                m_lstProtocols.Insert(index, protocol);
            }
        }

        /// <summary>
        /// Method to Remove protocol at arrangement in the preference list
        /// </summary>
        /// <param name="index"></param>
        public void RemoveProtocol(Int32 index)
        {
            if ((index >= 0) && (index < m_lstProtocols.Count))
            {
                m_lstProtocols.RemoveAt(index);
            }
        }

        /// <summary>
        /// Method to Remove Protocol from Policy
        /// </summary>
        /// <param name="protocol">Specified protocl which is to be removed</param>
        public void RemoveProtocol(Protocol protocol)
        {
            m_lstProtocols.Remove(protocol);
        }

        /// <summary>
        /// Method to Clear the complete Protocol Policy
        /// </summary>
        public void ClearPolicy()
        {
            m_lstProtocols.Clear();
        }
    }
}
