using System.Collections.Generic;
using Interfaces.Applications.Objects;
using Torritix.LORMETO.UI.DataAccess;

namespace Torritix.LORMETO.UI.ViewModel
{
    /// <summary>
    /// The search filters of a repository's components tab; a search shows in the tab only the
    /// components the filters let through, of the bundles chosen when there are some.
    /// </summary>
    public class ComponentsFilterViewModel : SearchFilterPaneViewModel
    {
        private readonly AllComponentsViewModel _owner;
        private List<IBundle> _bundles;
        private bool _onlyUnassigned;

        public ComponentsFilterViewModel(AllComponentsViewModel owner, IRepositoryDataStore repositoryDataStore) : base(false, () => owner.Repository.Id, repositoryDataStore)
        {
            _owner = owner;
            DisplayName = "Component Filters";
        }

        /// <summary>
        /// Searches again with the bundles last chosen.
        /// </summary>
        public override void DoSearch()
        {
            DoComponentSearch(_bundles, _onlyUnassigned);
        }

        /// <summary>
        /// Searches the components of the given bundles (all of the repository when null), or only
        /// those in no bundle, with the tree's selection as the platform criterion, and narrows the
        /// components tab to them.
        /// </summary>
        public void DoComponentSearch(List<IBundle> bundles, bool onlyUnassigned)
        {
            _bundles = bundles;
            _onlyUnassigned = onlyUnassigned;
            IRepository repository = _owner.Repository.RepositoryObject;
            if (repository == null && bundles == null)
                return;
            List<IComponent> components = RepositoryDataStore.GetComponents(repository, ApplyBranding(), bundles, onlyUnassigned);
            _owner.FilterData(components ?? new List<IComponent>());
        }
    }
}
