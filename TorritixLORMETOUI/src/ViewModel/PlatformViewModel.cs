/*
 * Wraps a platform, or a group known only by a name, for display, with a bundle list that starts
 * empty for callers to fill.
 */
using System.Collections.ObjectModel;
using Interfaces.Applications.Objects;
using Torritix.LORMETO.UI.Core;
using Torritix.LORMETO.UI.DataAccess;

namespace Torritix.LORMETO.UI.ViewModel
{
    /// <summary>
    /// A system model, or a named group, with the bundles offered for it.
    /// </summary>
    public class PlatformViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// The display name joins brand and model with one space, for example brand "X" and model
        /// "Y" give "X Y"; platform must not be null because its names are read.
        /// </summary>
        public PlatformViewModel(IPlatform platform, IRepositoryDataStore repositoryDataStore)
            : this(platform.BrandName + " " + platform.ModelName)
        {
            Platform = platform;
        }

        /// <summary>
        /// A group built with this constructor has a null Platform.
        /// </summary>
        public PlatformViewModel(string name)
        {
            DisplayName = name;
            AvailableBundles = new ObservableCollection<BundleViewModel>();
        }

        public IPlatform Platform { get; private set; }

        public ObservableCollection<BundleViewModel> AvailableBundles { get; private set; }
    }
}
