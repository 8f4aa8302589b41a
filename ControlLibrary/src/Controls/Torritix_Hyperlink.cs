namespace ControlLibrary.Controls
{
    using System.Windows.Controls;

    /// <summary>
    /// Clickable link whose Content is the link text; Click is raised when it is pressed.
    /// </summary>
    public class Torritix_Hyperlink : Button
    {
    }
}
