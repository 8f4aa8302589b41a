namespace Torritix.LORMETO.UI.ViewModel
{
    /// <summary>
    /// Delegate hooked up to checked events of the WorkspaceTreeView
    /// </summary>
    public delegate void CheckboxCheckedFunc();
}
