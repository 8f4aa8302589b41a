using System;

namespace JobManager.JobService
{
    /// <summary>
    /// The full repository export prepared before it is queued: the job's id and the catalog the
    /// preprocessing wrote.
    /// </summary>
    public class ExportRepositoryJob
    {
        public Guid JobID { get; set; }
        public string CatalogXml { get; set; }
    }
}
