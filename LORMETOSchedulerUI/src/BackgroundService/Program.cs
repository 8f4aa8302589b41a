namespace LORMETOSchedulerUI.BackgroundService
{
    /// <summary>
    /// The program the automatic search's scheduled task starts.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            return new AutomaticSearch().Run(args);
        }
    }
}
