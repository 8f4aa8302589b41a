/*
 * Holds the descriptive header of one repository: its identity, text fields, dates, type code and
 * three lists of ids for the bundles, components and inventory components it refers to. The
 * constructor sets every string to empty text and creates the three lists, so none of them starts
 * out null. The DateTime fields stay DateTime.MinValue until set, while the import and publish
 * dates are nullable and start as null.
 */
using System;
using System.Collections.Generic;

namespace RMDataServiceLibrary.RMDataStructure
{
  public class RepoHeaderCoreModel
  {
    private Guid id;
    private string name;
    private string description;
    private string baseLocation;
    private string releaseId;
    private string repoType;
    /// <summary>
    /// Stored as a plain int with no range check; any value set through RepoCode is kept as given.
    /// </summary>
    private int repoCode;
    private string location;
    private DateTime creationDate;
    private DateTime modifiedDate;

    /// <summary>
    /// These lists are readonly and their properties have no setter, so callers fill or clear them
    /// in place and the same instances live as long as the header.
    /// </summary>
    private readonly List<Guid> bundleIds;
    private readonly List<Guid> componentIds;
    private readonly List<Guid> invComponentIds;

    public RepoHeaderCoreModel()
    {
      name = string.Empty;
      description = string.Empty;
      baseLocation = string.Empty;
      repoType = string.Empty;
      releaseId = string.Empty;
      location = string.Empty;
      bundleIds = new List<Guid>();
      componentIds = new List<Guid>();
      invComponentIds = new List<Guid>();
    }

    public Guid Id
    {
      get { return id; }
      set { id = value; }
    }

    public string Name
    {
      get { return name; }
      set { name = value; }
    }

    public string Description
    {
      get { return description; }
      set { description = value; }
    }

    public string BaseLocation
    {
      get { return baseLocation; }
      set { baseLocation = value; }
    }

    public string ReleaseId
    {
      get { return releaseId; }
      set { releaseId = value; }
    }

    public DateTime CreationDate
    {
      get { return creationDate; }
      set { creationDate = value; }
    }

    public List<Guid> BundleIds
    {
      get { return bundleIds; }
    }

    public List<Guid> ComponentIds
    {
      get { return componentIds; }
    }

    public List<Guid> InvComponentIds
    {
      get { return invComponentIds; }
    }

    public DateTime ModifiedDate
    {
      get { return modifiedDate; }
      set { modifiedDate = value; }
    }

    /// <summary>
    /// Unlike CreationDate and ModifiedDate, these can be null, so "not yet imported or published"
    /// can be told apart from a real date.
    /// </summary>
    public Nullable<DateTime> ImportDate { get; set; }
    public Nullable<DateTime> PublishDate { get; set; }

    public string RepoType
    {
      get { return repoType; }
      set { repoType = value; }
    }

    public int RepoCode
    {
      get { return repoCode; }
      set { repoCode = value; }
    }

    public string Location
    {
      get { return location; }
      // A null value is stored as empty text, so Location never returns null. The other string
      // setters store null as given.
      set
      {
        if (value == null)
        {
          location = string.Empty;
          return;
        }

        location = value;
      }
    }
  }
}
