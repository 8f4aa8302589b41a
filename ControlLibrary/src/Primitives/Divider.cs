namespace ControlLibrary.Primitives
{
    using System.Windows.Controls;

    /// <summary>
    /// Horizontal line that parts a form's content from its buttons; drawn with the Separator style.
    /// </summary>
    public class Divider : Separator
    {
    }
}
