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
        Other = 3,
        // The names the wizards, data store and operations use for the modes above.
        None = All, WINDOWSANDLINUX = All,
        Microsoft = Windows, ShowOnlyMicrosoftOS = Windows, AtLeast = Windows, Windows32Bit = Windows,
        NonMicrosoft = Linux, ShowOnlyNonMicrosoftOS = Linux, Exclusive = Linux, Windows64Bit = Linux,
        DoNotShowOS = Other
    }
}
