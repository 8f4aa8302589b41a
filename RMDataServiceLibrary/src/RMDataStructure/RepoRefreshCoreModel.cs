namespace RMDataServiceLibrary.RMDataStructure
{
    using System;

    /// <summary>
    /// Describes A Repo Refresh Request Argument.
    /// </summary>
    [Serializable]
    public class RepoRefreshCoreModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RepoRefreshCoreModel"/> class. Initializes a new instance of
        ///     the <see cref="RepoRefreshCoreModel"/> class.
        ///     The constructor is called when a repo refresh class is made.
        /// </summary>
        public RepoRefreshCoreModel()
        {
            // new Guid() is Guid.Empty, so repository ids start empty until set. Repo_Type 0 is
            // the default repo type.
            this.Repository_Id = new Guid();
            this.Repo_Type = 0;
            this.Host = string.Empty;
            this.VCHost = string.Empty;
            this.SourceRepository_ID = new Guid();
            // The default is false, so a refresh fetches all device updates only when asked.
            this.GetAllDeviceUpdates = false;
            // An empty InventoryXML marks a refresh that is not for catalog generation.
            this.InventoryXML = string.Empty;
        }

        /// <summary>
        /// Gets or sets the id of the repo to refresh.
        /// </summary>
        public Guid Repository_Id { get; set; }

        /// <summary>
        /// Gets or sets the repo type (local vs remote).
        /// </summary>
        public int Repo_Type { get; set; }

        /// <summary>
        /// Gets or sets the host name / connection to database for local repos.
        /// </summary>
        public string Host { get; set; }

        /// <summary>
        /// Gets or sets the host name / connection to database for VC Repos.
        /// </summary>
        public string VCHost { get; set; }

        /// <summary>
        /// Gets or sets the source repo id for a local repo.
        /// </summary>
        public Guid SourceRepository_ID { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to get all device updates.
        /// </summary>
        public bool GetAllDeviceUpdates { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the inventory xml if the refresh is for catalog generation.
        /// </summary>
        public string InventoryXML { get; set; }
    }
}
