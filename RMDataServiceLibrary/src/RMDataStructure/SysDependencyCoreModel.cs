/*
 * Holds one system dependency entry: a Guid id plus a component type, a text component id, a
 * version and a name. The constructor sets all four strings to empty text; the Guid keeps its
 * default value.
 */
using System;

namespace RMDataServiceLibrary.RMDataStructure
{
  public class SysDependencyCoreModel
  {
    private Guid id;
    private string componentType;
    private string componentId;
    private string version;
    private string name;

    /// <summary>
    /// The setters do no null checks, so a string can still become null after construction.
    /// </summary>
    public SysDependencyCoreModel()
    {
      componentType = string.Empty;
      componentId = string.Empty;
      version = string.Empty;
      name = string.Empty;
    }

    public Guid Id
    {
      get { return id; }
      set { id = value; }
    }

    public string ComponentType
    {
      get { return componentType; }
      set { componentType = value; }
    }

    public string ComponentId
    {
      get { return componentId; }
      set { componentId = value; }
    }

    public string Version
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
