namespace ControlLibrary.Commands
{
    using System.Windows.Input;

    /// <summary>
    /// Routed commands of the caption buttons; Torritix_Window binds their handlers.
    /// </summary>
    public static class WindowCommands
    {
        public static readonly RoutedUICommand CloseCommand = new RoutedUICommand("Close", "Close", typeof(WindowCommands));
        public static readonly RoutedUICommand MinimizeCommand = new RoutedUICommand("Minimize", "Minimize", typeof(WindowCommands));
        public static readonly RoutedUICommand MaximizeCommand = new RoutedUICommand("Maximize", "Maximize", typeof(WindowCommands));
        public static readonly RoutedUICommand HelpCommand = new RoutedUICommand("Help", "Help", typeof(WindowCommands));
    }
}
