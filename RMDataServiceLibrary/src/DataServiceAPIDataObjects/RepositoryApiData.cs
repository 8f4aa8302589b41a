/*
 * Holds repository data for the API layer: identity, names, dates, release id, RepoCode flags and
 * location, plus id lists for its components, bundles and inventory components.
 */
using System;
using System.Collections.Generic;
using RMDataServiceLibrary.DataServiceAPI;

namespace RMDataServiceLibrary.DataServiceAPIDataObjects
{
    public class RepositoryApiData
    {
        #region Collections
        /// <summary>
        /// componentIds and bundleIds start as null and stay null until a caller assigns them.
        /// </summary>
        private List<Guid> componentIds;
        private List<Guid> bundleIds;
        #endregion

        #region Ctor
        public RepositoryApiData()
        {
            // Only InvComponentIds starts as an empty list, so it can be added to at once.
            InvComponentIds = new List<Guid>();
        }
        #endregion

        #region Scalar Properties
        private Guid id;

        public Guid Id
        {
            get { return id; }
            set { id = value; }
        }

        public String Name { get; set; }
        public String Baselocation { get; set; }
        public String Description { get;set; }
        public DateTime CreationDate { get; set; }
        public DateTime ModifiedDate { get; set; }
        /// <summary>
        /// ImportDate and PublishDate are nullable, so a missing date stays null rather than
        /// becoming DateTime.MinValue.
        /// </summary>
        public DateTime? ImportDate { get; set; }
        public DateTime? PublishDate { get;set; }
        public String ReleaseId { get; set; }
        public RepoCode RepoCode { get; set; }
        public String Location { get; set; }
        #endregion

        #region List Properties
        public List<Guid> ComponentIds
        {
            get { return componentIds; }
            set { componentIds = value; }
        }

        public List<Guid> BundleIds
        {
            get { return bundleIds; }
            set { bundleIds = value; }
        }

        public List<Guid> InvComponentIds { get; set; }

        #endregion
       
    }
}
