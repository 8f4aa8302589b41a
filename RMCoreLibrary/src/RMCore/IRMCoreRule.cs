namespace RMCoreLibrary.RMCore
{
    /// <summary>
    /// A rule in a singly linked chain; each rule holds the next one through NextRule, and a null
    /// NextRule ends the chain.
    /// </summary>
    public interface IRmCoreRule
    {
        /// <summary>
        /// Execute the rule
        /// </summary>
        /// <returns>True if nothing goes wrong, else false</returns>
        bool Execute();

        /// <summary>
        /// Next rule to execute
        /// </summary>
        IRmCoreRule NextRule { get; set; }
    }
}
