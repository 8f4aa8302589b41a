using System;
using System.Collections.Generic;
using System.Threading;

namespace JobManager.JobService
{
    /// <summary>
    /// The kinds of job; the value is stored as the job's type id.
    /// </summary>
    internal enum JobKind
    {
        ExportRepository = 1,
        ExportSUU,
        ExportBootableIso,
        ExportLWDP,
        ExportRawDriverPack,
        DownloadComponents,
        DownloadPlugin,
        DownloadSupportFiles,
        ExportSupportFiles
    }

    /// <summary>
    /// One run of a job: its inputs as read back from the database, and the progress, outcome
    /// and output the command doing the work reports.
    /// </summary>
    internal sealed class JobWork
    {
        public Guid JobId;
        public JobKind Kind;
        public Guid RepositoryId;
        public string CatalogXml;
        public string ReadMe;
        public Dictionary<string, string> Params = new Dictionary<string, string>();
        /// <summary>
        /// File id to the file's location: an update file record, or the path or link itself when
        /// there is no record.
        /// </summary>
        public Dictionary<Guid, string> Files = new Dictionary<Guid, string>();
        public CancellationToken Token;

        public string RollingText = string.Empty;
        public int Progress;
        public bool Succeeded;
        public string Error = string.Empty;
        public string Result = string.Empty;
        public bool HasWarnings;
        /// <summary>
        /// File name to its certificate text, for files whose certificate is not trusted.
        /// </summary>
        public Dictionary<string, string> CertWarnings = new Dictionary<string, string>();
        /// <summary>
        /// File id to the copy the job wrote.
        /// </summary>
        public Dictionary<Guid, string> Outputs = new Dictionary<Guid, string>();

        public string Param(string name)
        {
            string value;
            return Params.TryGetValue(name, out value) ? value : string.Empty;
        }

        public bool Flag(string name)
        {
            bool value;
            return bool.TryParse(Param(name), out value) && value;
        }
    }
}
