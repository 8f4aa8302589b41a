namespace ControlLibrary.Controls.Dialog
{
    /// <summary>
    /// Which dialog areas are shown: header and footer, only the header, or neither.
    /// </summary>
    public enum DialogTypes
    {
        Normal,
        NoFooter,
        NoHeaderOrFooter
    }
}
