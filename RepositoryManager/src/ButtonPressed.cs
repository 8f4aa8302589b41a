/*
 * Internal enumeration with five named cases: summary, bundles, components and two toolbars.
 */
namespace RepositoryManager
{
    internal enum ButtonPressed
    {
        Summary,
        Bundles,
        Components,
        BundlesToolBar,
        ComponentsToolBar
    }
}
