/*
 * Plain data holder for one job record. The constructor fills every string with empty text, both
 * ids with the default Guid and both numeric ids with 0. The three DateTime properties are not set
 * there, so they stay DateTime.MinValue until a caller assigns them.
 */
using System;

namespace RMDataServiceLibrary.RMDataStructure
{
  public class JobCoreModel
  {
    public JobCoreModel()
    {
      Summary = string.Empty;
      JobId = new Guid();
      Repository_Id = new Guid();
      JobStatus = string.Empty;
      JobStatusId = 0;
      JobType = string.Empty;
      JobTypeId = 0;
      Name = string.Empty;
    }

    public Guid JobId { get; set; }
    public Guid Repository_Id { get; set; }
    public string JobStatus { get; set; }
    public int JobStatusId { get; set; }
    public string JobType { get; set; }
    public int JobTypeId { get; set; }
    public string Name { get; set; }
    /// <summary>
    /// Start, submitted and end times have no ordering check; any combination can be stored.
    /// </summary>
    public DateTime StartTime { get; set; }
    public DateTime SubmittedTime { get; set; }
    public string Summary { get; set; }
    public DateTime EndTime { get; set; }
  }
}
