using System;

namespace RMDataServiceLibrary.DataServiceAPI
{
  /// <summary>
  /// Flag values are powers of two so they can be combined. For example, Readonly | Source = 3, and
  /// Source | Client = 6.
  /// </summary>
  [Flags]
  public enum RepoCode
  {
    None = 0,
    Readonly = 1,
    Source = 2,
    Client = 4
  }
}
