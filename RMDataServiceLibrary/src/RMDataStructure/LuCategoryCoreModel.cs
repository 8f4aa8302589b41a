/*
 * Id, code and name for a category; the empty constructor leaves both strings null.
 */
using System;

namespace RMDataServiceLibrary.RMDataStructure
{
  public class LuCategoryCoreModel
  {
    public Guid Id { get; set; }
    public string Code { get; set; }
    public string Name { get; set; }

    public LuCategoryCoreModel()
    {
    }
  }
}
