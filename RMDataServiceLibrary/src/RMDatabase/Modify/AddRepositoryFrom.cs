using RMDataServiceLibrary.DataServiceAPI;

namespace RMDataServiceLibrary.RMDatabase.Modify
{
    /// <summary>
    /// Where the user repositories of a mode come from, by the repo code they are stored with:
    /// client mode builds them from a service tag, the other modes from system models.
    /// </summary>
    public enum AddRepositoryFrom
    {
        Models = RepoCode.None,
        ServiceTag = RepoCode.Client
    }
}
