namespace RepositoryController
{
    /// <summary>
    /// Messages the controller returns.
    /// </summary>
    internal static class Strings
    {
        public const string ProblemCreatingNewBundle = "There was a problem creating the new bundle.";
    }
}
