namespace RepositoryManager.Utilities.Filters
{
    /// <summary>
    /// Filter based on Operating System.
    /// </summary>
    public enum OperatingSystemFilter
    {
        All = 0,
        Windows = 1,
        Linux = 2,
        Other = 3
    }
}
