/*
 * Holds one sub-component entry with a Guid id plus a separate text id, a version and a name. The
 * three strings start empty and the Guid id keeps its default until set.
 */
using System;

namespace RMDataServiceLibrary.RMDataStructure
{
  public class SubComponentCoreModel
  {
    private Guid id;
    private string subComponentId;
    private string version;
    private string name;

    public SubComponentCoreModel()
    {
      subComponentId = string.Empty;
      version = string.Empty;
      name = string.Empty;
    }

    public Guid Id
    {
      get { return id; }
      set { id = value; }
    }

    public string SubComponentId
    {
      get { return subComponentId; }
      set { subComponentId = value; }
    }

    /// <summary>
    /// String and string name the same type, so this property behaves exactly like the others.
    /// </summary>
    public String Version
    {
      get { return version; }
      set { version = value; }
    }

    public string Name
    {
      get { return name; }
      set { name = value; }
    }

  }
}
