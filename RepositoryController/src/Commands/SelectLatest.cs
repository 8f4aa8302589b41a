/*
 * Reduces a list of components or a list of bundles to their latest versions using
 * BundleValidationUtilities. Each constructor fills only one input list and its matching result
 * list, and also gives that result list back to the caller by ref. Execute runs the selection for
 * whichever input list is set, and it returns Success unless that selection throws.
 */
using System.Collections.Generic;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;
using Utilities;

namespace RepositoryController.Commands
{
    class SelectLatest : ICommand
    {
        private List<Component> m_lstComponents;
        private List<IComponent> m_lstComponentResults;

        private List<IBundle> m_lstBundles;
        private List<IBundle> m_lstBundleResults;

        public SelectLatest(List<IComponent> lstComponents, ref List<IComponent> lstResults)
        {
            lstResults = new List<IComponent>();
            m_lstComponentResults = lstResults;
            // Each IComponent is converted to Component with the delegate from
            // TypeConverter.ArbitraryCast before it is stored.
            m_lstComponents = (List<Component>)lstComponents.ConvertAll(TypeConverter.ArbitraryCast<IComponent, Component>());
        }

        public SelectLatest(List<Component> lstComponents,ref List<IComponent> lstResults)
        {
            lstResults = new List<IComponent>();
            m_lstComponentResults = lstResults;
            m_lstComponents = lstComponents;
    
        }

        public SelectLatest(List<IBundle> lstBundles, ref List<IBundle> lstResults)
        {
            lstResults = new List<IBundle>();
            m_lstBundleResults = lstResults;
            m_lstBundles = lstBundles;
        }

        public IStatus Execute()
        {
            if (m_lstComponents != null)
                BundleValidationUtilities.SelectLatestComponentVersions(m_lstComponents,ref m_lstComponentResults);
            if (m_lstBundles != null)
                BundleValidationUtilities.SelectLatestBundleVersions(m_lstBundles, ref m_lstBundleResults);

            return new CommandStatus(eStatus.Success);
        }


    }
}
