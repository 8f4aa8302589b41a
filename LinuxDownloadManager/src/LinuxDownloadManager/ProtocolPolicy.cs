using System;
using System.Collections.Generic;

namespace LinuxDownloadManager
{
	/// <summary>
	/// An ordered list of allowed protocols, plus a retry count and a delay. The delay is stored in
	/// milliseconds.
	/// </summary>
	public class ProtocolPolicy
	{
		#region Private Members
		private List<Protocol> m_lstProtocols;
		private int m_iRetryCount;
		private int m_iDelay;
		#endregion

		#region Consructors
		/// <summary>
		///  Default constructor.
		/// </summary>
		public ProtocolPolicy()
		{
			m_lstProtocols = new List<Protocol>();
			// Enum.GetValues lists values in numeric order, so the default list is UNC_FILE, FTP,
			// HTTP.
			foreach (int p in Enum.GetValues(typeof(Protocol)))
			{
				m_lstProtocols.Add((Protocol)p);
			}
			
			m_iRetryCount = Defaults.DEFAULT_RETRY_COUNT;
			m_iDelay = Defaults.DEFAULT_RETRY_DELAY * 1000;
		}

		public ProtocolPolicy(Protocol protocol, int iRetrycount)
		{
            m_lstProtocols = new List<Protocol>();
			m_lstProtocols.Add(protocol);
			// Unlike the array constructor, this one keeps a zero or negative count as given.
			m_iRetryCount = iRetrycount;
			m_iDelay = Defaults.DEFAULT_RETRY_DELAY * 1000;
		}

		/// <summary>
		/// If the protocol array is null then all the protocols are added
		/// to the policy.
		/// If the retry count is less than or equal to zero, then the default
		/// retry count is used.
		/// </summary>
		/// <param name="arrProtocols"></param>
		/// <param name="iRetrycount"></param>
		public ProtocolPolicy(Protocol[] arrProtocols, int iRetrycount)
		{
			m_lstProtocols = new List<Protocol>();
			if (arrProtocols != null)
			{
				foreach (Protocol p in arrProtocols)
				{
					m_lstProtocols.Add(p);
				}
			}
			else
			{
				foreach (int p in Enum.GetValues(typeof(Protocol)))
				{
					m_lstProtocols.Add((Protocol)p);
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

			m_iDelay = Defaults.DEFAULT_RETRY_DELAY * 1000;
		}
		#endregion
		
		#region Public Properties
		/// <summary>
		/// Protocol list property
		/// </summary>
		public Protocol[] Protocols
		{
			get
			{ 
				// Returns a copy, so changing the array doesn't change the policy.
				Protocol[] protocols = new Protocol[m_lstProtocols.Count];
				m_lstProtocols.CopyTo(protocols);
				return protocols;
			}
			set
			{
                // Null is ignored and an empty array clears the list. Duplicates are kept.
                if (value != null)
                {
                    m_lstProtocols.Clear();
                    Protocol[] protocols = value;
                    if (protocols.Length > 0)
                    {
                        foreach (Protocol p in protocols)
					    {
						    m_lstProtocols.Add(p);
                        }
					}
				}
			}
		}

		/// <summary>
		/// Retry countproperty
		/// </summary>
		public int RetryCount
		{
			get
			{
				return m_iRetryCount;
			}
			set
			{
				// Unlike the array constructor, the setter stores zero or negative values
				// unchanged.
				m_iRetryCount = value;
			}
		}

		/// <summary>
		/// Delay property
		/// </summary>
		public int Delay
		{
			get
			{
				// Exposed in seconds. The setters always store multiples of 1000, so the division
				// loses nothing.
				return m_iDelay/1000;
			}
			set
			{
				// Setting 5 stores 5000. Values above 2147483 overflow the int.
				m_iDelay = value * 1000;
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// This api adds protocol in the policy.
		/// </summary>
		/// <param name="protocol"></param>
		public void AddProtocol(Protocol protocol)
		{
			m_lstProtocols.Add(protocol);
		}

		/// <summary>
		/// This api insert protocol in the policy at the specified position.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="protocol"></param>
		public void InsertProtocol(int index, Protocol protocol)
		{
			// An index equal to Count appends. Any index outside 0..Count is ignored silently.
			if (index >= 0 && index <= m_lstProtocols.Count)
			{
				m_lstProtocols.Insert(index, protocol);
			}
		}

		/// <summary>
		/// This api removes protocol from the specified position.
		/// </summary>
		/// <param name="index"></param>
		public void RemoveProtocol(int index)
		{
			if (index >= 0 && index < m_lstProtocols.Count)
			{
				m_lstProtocols.RemoveAt(index);
			}
		}

		/// <summary>
		/// This api removes protocol from the policy.
		/// </summary>
		/// <param name="protocol"></param>
		public void RemoveProtocol(Protocol protocol)
		{
			// Removes only the first matching entry.
			m_lstProtocols.Remove(protocol);
		}

		/// <summary>
		/// This api clears all the policy.
		/// </summary>
		public void ClearPolicy()
		{
			// Leaves the retry count and delay as they are.
			m_lstProtocols.Clear();
		}
		#endregion
	}
}
