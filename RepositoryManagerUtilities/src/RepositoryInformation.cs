/*
 * RepositoryInformation builds a summary of one repository: its name and location, how many
 * components and bundles it holds, the devices those components target, the system models, form
 * factors and brands behind them, which OS categories appear, its dates, and whether any component
 * sits in no bundle. RefreshRepositoryInfo must be called before the properties mean anything,
 * since until then they hold the constructor's empty defaults. It reads components first, and the
 * devices, systems, brands and unassigned check are all derived from that list. The file also
 * declares the toolbar reset delegate and the enums for the UI's action buttons, tree selection,
 * diff report options, download modes and OS types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities.Filters;
using RollingLog;
using RMDataServiceLibrary.DataServiceAPI;
using RMDataServiceLibrary.DataServiceAPIDataObjects;
using RMDataServiceLibrary.RMDatabase.Read;
using Utilities.BRIVOVO;

namespace RepositoryManager.Utilities
{
    public class RepositoryInformation
    {
        private int m_iNumBundles;
        private int m_iNumComponents;
        private string m_strName;
        private string m_strLocation;
        private string m_strFormFactor;
        private string m_strLineOfBusiness;
        private string m_strSystemModel;
        private string m_strOSes;
        private bool m_bUnAssignedComponents;
        private List<IComponent> m_lstComponents;
        private List<IDevice> m_lstDevices;
        private IRepository m_repository;

        public RepositoryInformation()
        {
            m_iNumBundles = 0;
            m_iNumComponents = 0;
            m_strName = "";
            m_strLocation = "";
            m_strFormFactor = "";
            m_strLineOfBusiness = "";
            m_strSystemModel = "";
            m_strOSes = "";
            // Defaults to true, so a never-refreshed instance reports that unassigned components
            // exist.
            m_bUnAssignedComponents = true;

            m_lstComponents = new List<IComponent>();
            m_lstDevices = new List<IDevice>();
        }
		
		public bool RefreshRepositoryInfo(IRepository repository, ref string strError)
		{
            if (repository == null)
            {
                strError = "Repository is not valid";
                return false;
            }

            // Runs before the null-free work below; if the ID is not a Guid or the service call
            // throws, the dates keep their previous values.
            GetDatesInfo(repository);

		    List<IBundle> lstBundles = new List<IBundle>(); 
		    SearchFilters searchFilters = new SearchFilters();
		    m_strName = repository.Name;
            m_strLocation = repository.Location;
            m_repository = repository;

            //Get all components in the repository
            if (!ComponentOperations.GetComponentsForRepository("", repository, ref m_lstComponents, ref strError))
            {
                // Name, location and repository were already replaced above, so a failed refresh
                // leaves the object partly updated with the new repository and stale counts.
                return false;
            }
            m_iNumComponents = m_lstComponents.Count;

            //************Get all devices stored into m_lstDevices***************
			if (!ComponentOperations.GetDevicesForComponents(m_lstComponents, ref m_lstDevices, ref strError))
			{
				return false;
			}
			
			//Get bundles for the repository			
		    if (!BundleOperations.GetBundlesForRepository(searchFilters, repository, ref lstBundles, ref strError))
		    {
				return false;
			}
		    m_iNumBundles = lstBundles.Count;
				
            //Get systems for the bundles
		    var systems = new List<IPlatform>();
            // With no bundles, systems are looked up from the components instead. For example, a
            // repository holding only loose components still gets models and form factors.
            if (m_iNumBundles == 0)
            {
                if (!ComponentOperations.GetSystemsForComponents(m_lstComponents, ref systems, ref strError))
                {
	            	return false;
                }
            }
            else
            {
                if (!BundleOperations.GetSystemsForBundles(lstBundles, ref systems, ref strError))
                {
                    return false;
                }
            }
				
            m_strSystemModel = "";
            m_strFormFactor = "";
            var lstChecked = new List<string>();
            // Models are not deduplicated but form factors are. For example, two laptops "A X" and
            // "A Y" give "A X, A Y, " and "Laptop/" before cleanup.
            foreach (IPlatform logicalSystem in systems)
            {
                //strSystemModels takes the form "Brand1 Model1, Brand2 Model2, ..."
                m_strSystemModel += String.Format("{0} {1}, ", logicalSystem.BrandName, logicalSystem.ModelName);

                //strFormFactors takes the form "FormFactor1/FormFactor2/FormFactor3..."
            	if (!lstChecked.Contains(logicalSystem.FormFactor))
            	{
					m_strFormFactor += logicalSystem.FormFactor + "/";
					lstChecked.Add(logicalSystem.FormFactor);
            	}
            }

            //Cleanup some formatting
            if (m_strSystemModel != "" && m_strSystemModel[m_strSystemModel.Length - 2] == ',')
            {
                // Each model entry ends in ", ", so the comma sits two characters from the end and
                // both characters are cut: "A X, A Y, " becomes "A X, A Y".
                m_strSystemModel = m_strSystemModel.Remove(m_strSystemModel.Length - 2, 2);
            }
            if (m_strFormFactor != "" && m_strFormFactor[m_strFormFactor.Length - 1] == '/')
            {
                m_strFormFactor = m_strFormFactor.Remove(m_strFormFactor.Length - 1, 1);
            }

			//Get LOBs in bundles
			m_strLineOfBusiness = GetLineOfBusiness();

            // Get the list of OSes
            m_strOSes = "";
            var lstWinComps = new List<IComponent>();
            var lstLinuxComps = new List<IComponent>();
            // A failed query here does not fail the refresh; the category is just left out and the
            // list stays empty, which also feeds the "Other" subtraction below.
            if (ComponentOperations.GetComponentsForRepository(BRIVOVOComponents.EnterpriseWindows, m_repository, ref lstWinComps, ref strError))
            {
                if (lstWinComps.Count > 0)
                {
                    m_strOSes += "Windows, ";
                }
            }
            if (ComponentOperations.GetComponentsForRepository(BRIVOVOComponents.EnterpriseLinux, m_repository, ref lstLinuxComps, ref strError))
            {
                if (lstLinuxComps.Count > 0)
                {
                    m_strOSes += "Linux, ";
                }
            }
            // "Other" is found by subtraction. For example, 10 components with 4 Windows and 3
            // Linux leave 3, so "Other" is added.
            if ((m_iNumComponents - lstWinComps.Count - lstLinuxComps.Count) > 0)
            {
                m_strOSes += "Other, ";
            }
            // Trim drops the trailing space so the last character is the comma: "Windows, Linux, "
            // becomes "Windows, Linux," and then "Windows, Linux".
            m_strOSes = m_strOSes.Trim();
            
            // Cleanup some formatting
            if (m_strOSes != "" && m_strOSes[m_strOSes.Length - 1] == ',')
            {
                m_strOSes = m_strOSes.Remove(m_strOSes.Length - 1, 1);
            }
            
            // Check for any unassigned components
		    var readBundle = new ReadDbBundle();
		    var lstAllComponents = m_lstComponents.Select(c => c.ID).ToList();
		    // Returns the IDs of components that belong to some bundle; those are removed from the
		    // full ID list and any that remain are unassigned.
		    var lstComponents = readBundle.ReadComponentBundleComponentIdList(lstAllComponents);
		    if (lstComponents != null && lstComponents.Count > 0)
		    {
		        // For example, IDs {a, b, c} with bundled {a, c} leave {b}, so the flag is true. A
		        // null or empty result marks every component unassigned, and a repository with no
		        // components gives false.
		        lstAllComponents.RemoveAll(lstComponents.Contains);
		    }
		    m_bUnAssignedComponents = lstAllComponents.Count > 0;

            return true;
        }

	    /// <summary>
	    /// Set only by GetDatesInfo; on a fresh instance the non-nullable dates stay
	    /// DateTime.MinValue and the nullable ones null.
	    /// </summary>
	    public DateTime CreationDate{ get; private set; }
	    public DateTime ModifiedDate{ get; private set; }
	    public DateTime? ImportDate{ get; private set; }
        public DateTime? PublishDate { get; private set; }

	    public int NumBundles
	    {
		    get { return m_iNumBundles; }
	    }
	    
	    public int NumComponents
	    {
		    get { return m_iNumComponents; }
	    }
	    
	    public string Name
	    {
		    get { return m_strName; }
	    }
	    
	    public string Location
	    {
		    get { return m_strLocation; }
	    }
	    
	    public string FormFactor
	    {
		    get { return m_strFormFactor; }
	    }
	    
	    public string SystemModels
	    {
		    get { return m_strSystemModel; }
	    }

        public string OperatingSystems
        {
            get { return m_strOSes; }
        }

        public bool UnAssignedComponents
        {
            get { return m_bUnAssignedComponents; }
        }

	    /// <summary>
	    /// Returns the internal list itself, so changes made by a caller show up in this object.
	    /// </summary>
	    public List<IComponent> Components
	    {
		    get { return m_lstComponents; }
	    }

		public string LineOfBusiness
		{
			get { return m_strLineOfBusiness; } 
		}
		
		public List<IDevice> Devices
		{
			get { return m_lstDevices; }
		}

	    public IRepository Repository
	    {
		    get { return m_repository; }
	    }
		
		/// <summary>
		/// Looks up systems from the components regardless of bundles and joins distinct brand
		/// names with "/"; brands A, B, A give "A/B". On failure it returns "" and the error
		/// message is discarded.
		/// </summary>
		private string GetLineOfBusiness()
		{
			string strLOBS = "";
			var systems = new List<IPlatform>();
			string strErrorMsg = null;
			if(!ComponentOperations.GetSystemsForComponents(m_lstComponents, ref systems, ref strErrorMsg))
			{
				return "";
			}
			var lstChecked = new List<string>();
			foreach (IPlatform logicaSystem in systems)
			{
            	if (!lstChecked.Contains(logicaSystem.BrandName))
            	{
                	strLOBS += logicaSystem.BrandName + "/";
					lstChecked.Add(logicaSystem.BrandName);
            	}
            }
			// Remove the last slash
            if (strLOBS != "" && strLOBS[strLOBS.Length - 1] == '/')
            {
                strLOBS = strLOBS.Remove(strLOBS.Length - 1, 1);
            }
			return strLOBS;
		}

        private void GetDatesInfo(IRepository repository)
        {
            Guid repositoryId;
            if (repository == null || !Guid.TryParse(repository.ID, out repositoryId))
            {
                return;
            }

            try
            {
                RepositoryApiData rApiData = DataServiceApi.Instance.GetRepository(repositoryId);
                CreationDate = rApiData.CreationDate;
                ModifiedDate = rApiData.ModifiedDate;
                ImportDate = rApiData.ImportDate;
                PublishDate = rApiData.PublishDate;
            }
            catch (Exception ex)
            {
                // The exception is only logged, so RefreshRepositoryInfo carries on without dates.
                RollingTrace.TraceError(ex.Message + "\nStack trace:\n" + ex.StackTrace);
            }
        }
    }

    #region Delegates Defination

    // Reset toolbar delegate.
    public delegate void ResetToolBarDelegate();

    #endregion Delegates Defination

    #region Enum

    // Top button action definitions.
    public enum eActionButtons
    {
        /// <summary>
        /// Each value is a distinct power of two, so buttons can be combined bitwise, e.g. Add |
        /// Export is 18.
        /// </summary>
        Add = 2,
        Remove = 4,
        Clone = 8,
        Export = 16,
        Properties = 32,
        Compare = 64,
        Download = 128,
        BundleComp = 256,
    }

    // Treeview Defination.
    public enum eCurrentSelection
    {
        AllComponents = 0,
        UnAssignedComponents,
        /// <summary>
        /// These aliases share values with the names above, so ALL equals AllComponents (0) and
        /// UNASSIGNED equals 1.
        /// </summary>
        ALL = AllComponents,
        UNASSIGNED = UnAssignedComponents
    }

    public enum eDiffReportOptions
    {
        /// <summary>
        /// Bit values that can be combined, e.g. NewerVersions | ChangedFiles is 3.
        /// </summary>
        NewerVersions = 0x01,
        ChangedFiles = 0x02,
        AddedUpdates = 0x04,
        RemovedUpdates = 0x08,

    }

    public enum eDownloadOptions
    {
        SaveRepository,
        ExportDeploymentPack,
        DownloadComponent,
        // The names the WinForms program passes to frmDownload.
        Download = SaveRepository,
        /// <summary>
        /// Export and FormDeploy both equal ExportDeploymentPack (1), so code comparing against
        /// either matches the same mode.
        /// </summary>
        Export = ExportDeploymentPack,
        FormDeploy = ExportDeploymentPack,
        DownloadFiles = DownloadComponent
    }

    public enum OSType
    {
        Windows = 0,
        Linux = 1,
        /// <summary>
        /// None, NoOS and All share the value 2, so they compare equal and cannot be told apart at
        /// run time.
        /// </summary>
        None = 2,
        // The "Any" choice of the bundle wizards: no particular OS, so all of them.
        NoOS = None,
        All = None
    }
    #endregion Enum
}
