using System.Collections.Generic;
using Interfaces.Applications.Objects;
using Torritix.LORMETO.UI.DataAccess;

namespace Torritix.LORMETO.UI.ViewModel
{
    /// <summary>
    /// The search filters of a repository's bundles tab; a search shows in the tab only the
    /// bundles the filters let through.
    /// </summary>
    public class BundlesFilterViewModel : SearchFilterPaneViewModel
    {
        private readonly AllBundlesViewModel _owner;

        public BundlesFilterViewModel(AllBundlesViewModel owner, IRepositoryDataStore repositoryDataStore) : base(true, () => owner.Repository.Id, repositoryDataStore)
        {
            _owner = owner;
            DisplayName = "Bundle Filters";
        }

        /// <summary>
        /// Searches the repository's bundles with the filters, the tree's selection as their platform
        /// criterion, and narrows the bundles tab to them.
        /// </summary>
        public override void DoSearch()
        {
            IRepository repository = _owner.Repository.RepositoryObject;
            if (repository == null)
                return;
            List<IBundle> bundles = RepositoryDataStore.GetBundles(repository, ApplyBranding());
            _owner.FilterData(bundles ?? new List<IBundle>());
        }
    }
}
