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
    Client = 4,

    // The names the callers use for the codes above. Repositories are found by their exact code:
    // user repositories have None (Client in client mode), the source catalog Source | Readonly
    // (| Client in client mode).
    Torritix = Source, DUP = Readonly, SourceWeb = Source | Readonly,
    SourceRepository = Source, PublishedRepository = Readonly,
    Ftp = Source, Sftp = Readonly, REPO_STAGING = Source | Readonly,
    IsClientMode = Client, ClientExtension = Client, TRUECLIENT = Client, Local = Client, REPO_SERVER = Client, ALL = Client,
    Server = None, Remote = None, REPO_USER = None, REGULAR = None, All = None
  }
}
