/*
 * Holds one language entry: an id, a code and a display name. Both strings start empty rather than
 * null, and the id stays the default Guid until set.
 */
using System;

namespace RMDataServiceLibrary.RMDataStructure
{
  public class LanguageCoreModel
  {
    private Guid id;
    private string langCode;
    private string languageName;

    public Guid Id
    {
      get { return id; }
      set { id = value; }
    }

    public string LangCode
    {
      get { return langCode; }
      set { langCode = value; }
    }

    public string LanguageName
    {
      get { return languageName; }
      set { languageName = value; }
    }

    public LanguageCoreModel()
    {
      langCode = string.Empty;
      languageName = string.Empty;
    }
  }
}
