using RepositoryManager.Utilities;

namespace RepositoryManager.Controls
{
    /// <summary>
    /// Bundle action bits handed to SharedEvents.EnableBundlesButtons. The actions eActionButtons
    /// also knows keep its values; Move (to another loaded repository) takes the next free bit.
    /// </summary>
    internal enum EditMaskBundles
    {
        Add = eActionButtons.Add,
        Remove = eActionButtons.Remove,
        Clone = eActionButtons.Clone,
        Properties = eActionButtons.Properties,
        Export = eActionButtons.Export,
        Move = 512
    }
}
