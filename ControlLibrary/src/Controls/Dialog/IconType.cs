namespace ControlLibrary.Controls.Dialog
{
    /// <summary>
    /// Icon a dialog shows beside its content.
    /// </summary>
    public enum IconType
    {
        None,
        Information,
        Information2,
        Info,
        Question,
        Warning,
        Failure,
        Help,
        Edit,
        Key,
        Settings,
        Advanced,
        Repository,
        Shield,
        IT_Hidden,
        Modeless
    }
}
