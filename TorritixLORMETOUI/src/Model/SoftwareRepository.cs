/*
 * Plain data holder for a repository and its bundle and component counts, with no logic of its
 * own.
 */
using System;
using RMDataServiceLibrary.DataServiceAPI;

namespace Torritix.LORMETO.UI.Model
{
    /// <summary>
    /// A repository as the repository views list it, filled from the data service.
    /// </summary>
    public class SoftwareRepository
    {
        public Guid Id { get; set; }
        public int Index { get; set; }
        public string ReleaseId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Author { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime ModifiedDate { get; set; }
        /// <summary>
        /// ImportDate and PublishDate are nullable, so a repository may have neither, unlike the
        /// created and modified dates.
        /// </summary>
        public DateTime? ImportDate { get; set; }
        public DateTime? PublishDate { get; set; }
        public RepoCode Code { get; set; }
        public string BaseLocation { get; set; }
        public string Location { get; set; }
        public int NumOfBundles { get; set; }
        public int NumOfComponents { get; set; }
    }
}
